/*
 * Moves the assist character back and forth along x, between its start position and a point 25
 * units to the right, and pushes out every customer it touches. Each leg counts as one round.
 * After TotalRounds legs it clears AssistPriyaON and deactivates itself. OnEnable puts it back at
 * the start with the count reset. For example, TotalRounds 3 gives out, back, out, then disable.
 */
using UnityEngine;
using System.Collections;

public class meFastPriya : MonoBehaviour {

    public Vector3 Destination;
    public Vector3 Origin;
    public float speed;

    public int TotalRounds;
    int tempRounds;
	void Awake ()
	{	
		Origin = transform.position;
		Destination = new Vector3(Origin.x + 25f , Origin.y , Origin.z);
	}

	private void OnEnable()
	{
		transform.position = Origin;
		tempRounds = 0;
	}

    IEnumerator GoToDestination()
	{	transform.rotation = new Quaternion(0f, 180f, 0f, 0f);
		while (Mathf.Abs(Vector3.Distance(transform.position , Destination)) > 0f)
		{
			transform.position = Vector3.MoveTowards(transform.position , Destination , speed * Time.deltaTime );
			yield return null;
		}
		tempRounds++;

		if(tempRounds < TotalRounds)
		{
			StopCoroutine(GoToDestination());
			StartCoroutine(GoToOrigin());
		}

		else
		{
			LevelConfigure.getInstance.AssistPriyaON = false;
			this.gameObject.SetActive(false);
		}
	}

    IEnumerator GoToOrigin()
	{		transform.rotation = Quaternion.identity;
		// The return leg stops within 0.5 units of the origin rather than exactly on it.
		while (Mathf.Abs(Vector3.Distance(transform.position , Origin)) > 0.5f)
		{
			transform.position = Vector3.MoveTowards(transform.position , Origin , speed * Time.deltaTime);
			yield return null;
		}
		tempRounds++;

		if(tempRounds < TotalRounds)
		{
			StopCoroutine(GoToOrigin());
			StartCoroutine(GoToDestination());
		}

		else
		{
			LevelConfigure.getInstance.AssistPriyaON = false;
			this.gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter2D(Collider2D col)
	{
		meCustomer m_cust = col.gameObject.GetComponent<meCustomer>();
		if(m_cust != null)
		{
			m_cust.AssistPriya_MoveOut();
		}
	}

}
