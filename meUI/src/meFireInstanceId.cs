/*
 * Fetches the Firebase app instance token once analytics is enabled. Update polls until
 * meAnalyticsManager reports Firebase enabled, then requests the token a single time. The async
 * result lands in appInstanceToken, and appTokenAvailable signals that it is there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Firebase;
using Firebase.InstanceId;

public class meFireInstanceId : MonoBehaviour 
{
	#region Variables..

	static meFireInstanceId instance;

	public string appInstanceToken = string.Empty;
	public string appIDString;
	public UnityEngine.UI.Text appIDText;
	public bool appTokenAvailable=false;

	bool isInitCalled=false;
	DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

	public static meFireInstanceId Instance
	{
		get { return instance; }
	}

	#endregion

	#region Awake..

	void Awake()
	{
		// Only the first instance to wake is kept; later ones leave the static reference
		// unchanged.
		if (instance == null) 
		{
			instance = this;
		}
	}

	#endregion

	#region Start..

	public virtual void Start()
	{
	}

	#endregion


	public void GetMyAppInstanceToken()
	{
		if (meAnalyticsManager.instance.isFirebaseAnalyticsEnabled) 
		{
			FirebaseInstanceId.DefaultInstance.GetTokenAsync ().ContinueWith (task => 
				{
					// A token counts only when the task finished without being cancelled or
					// faulting; otherwise appTokenAvailable stays false and the label is cleared.
					if (!task.IsCanceled && !task.IsFaulted && task.IsCompleted) 
					{
						Debug.Log (string.Format ("App Instance Token {0}", task.Result));
						Debug.Log ("App Instance token :: correct"); 
						Debug.Log ("App Instance token :: length : "+task.Result.Length); 
						appInstanceToken = task.Result.ToString ();
						appTokenAvailable = true;
						} 
					else
					{// handle cancelled or error task
						appIDText.text = string.Empty;
						Debug.Log ("App Instance token:: null"); 
					}
				});
		} 
		else 
		{
			Debug.Log ("App Instance token : firebase dependency status unavailable..");
		}
	}




	/// <summary>
	/// Uses its parameter, which hides the appIDString field, and waits 1.5 seconds of scaled time.
	/// The prefix "App Id : " is 9 characters, so a length above 10 means the id has at least two
	/// characters.
	/// </summary>
	IEnumerator AssignAppIdText(string appIDString)
	{
		yield return new  WaitForSeconds (1.5f);

		appIDText.text = "App Id : " + appIDString;	

		if (appIDText.text.Length > 10) 
		{
			Debug.Log ("App id : Assigned"); 
		} 
		else 
		{
			Debug.Log ("App id : Not Assigned"); 
		}

		yield return null;
	}

	#region Update..

	void Update()
	{
		if (!isInitCalled) 
		{
			if (meAnalyticsManager.instance.isFirebaseAnalyticsEnabled) 
			{
				GetMyAppInstanceToken ();
				isInitCalled = true;
			}
		}
	}

	#endregion
}
