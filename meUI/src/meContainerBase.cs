using UnityEngine;

/// <summary>
/// contains the container base class
/// </summary>
public class meContainerBase : MonoBehaviour
{
    /// <summary>
    /// holds the transform properties over here
    /// </summary>
    public Transform referencePos;

    public AcceptInput input;

    // Use this for initialization
    void Start()
    { //add random delay on startup to offset the slots in attractive manner
        Invoke("AssignRandom", Random.Range(0, 0.5f));
    }

    private void AssignRandom()
    {
        Transform t = transform.Find("ref");
        if (t != null)
            referencePos = t;
    }
    
    
    /// <summary>
    /// The field is public and the property adds nothing, so either one can be used to set the held
    /// item.
    /// </summary>
    public GameObject itemHolding;

	public GameObject ItemHolding
	{
		get
		{ 
			return itemHolding;
		}
		set
		{ 
			itemHolding = value; 
		}
	}


}
