/*
 * Decides whether the game can move past the loading screen based on Android audio and location
 * permissions. On Start it checks the current grants, and holding audio plus either location
 * permission lets the loading screen continue at once. Otherwise it counts the attempt in
 * PlayerPrefs and either pauses the game behind a pop-up or, after two counted attempts, starts
 * requesting directly. ShowNextPermission walks a three-step request chain, and the callbacks set
 * flags and call CanGoToNextScene once audio and a location permission are both answered.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PermissionController : MonoBehaviour {

	public static PermissionController instance;

	/// <summary>
	/// Step counter for ShowNextPermission. It is incremented before each switch, so 1 is fine
	/// location, 2 audio and 3 coarse location, and values above 3 request nothing.
	/// </summary>
	int permissionState = 0;

	public bool isGamePaused;

	public GameObject myPopUp;

	public loadingScreen myLoadingScreen;

	/// <summary>
	/// These flags mean the permission was held at start or its request was answered; the callbacks
	/// set them on denial as well as on grant.
	/// </summary>
	bool permissionChecked_FineLocation=false;
	bool permissionChecked_CoarseLocation=false;
	bool permissionChecked_RecordAudio=false;

	string data = "Empty";
	string message_greet = "List of Permissions we need to serve a better Gaming experience:\n";
	string message_permission_list = "List of Permissions we need:\n\n-> Location to serve relevant Ads.\n-> Microphone access for better Ad Experience.";


	void Awake()
	{
		instance = this;
	}

	void Start () 
	{
		DisplayPermissionMessage ();
	}



	void OnEnable()
	{
	}

	void OnAlertCancelledEvent()
	{
		ShowNextPermission ();
		Time.timeScale=1;
	}

	public void OnAlertButtonClickedEvent()
	{
		myPopUp.SetActive (false);
		// Hides the pop-up first, then starts requesting on the following frame through the
		// coroutine.
		StartCoroutine (StartShowingPermissions ());

	}

	IEnumerator StartShowingPermissions()
	{
		yield return null;

		ShowNextPermission ();
		Time.timeScale=1;
	}


	void OnDisable()
	{
	}


	public void DisplayPermissionMessage()
	{
		if (UniAndroidPermission.IsPermitted (AndroidPermission.RECORD_AUDIO)) 
		{
			permissionChecked_RecordAudio = true;
		}
		if (UniAndroidPermission.IsPermitted (AndroidPermission.ACCESS_FINE_LOCATION)) 
		{
			permissionChecked_FineLocation = true;
		}
		if (UniAndroidPermission.IsPermitted (AndroidPermission.ACCESS_COARSE_LOCATION)) 
		{
			permissionChecked_CoarseLocation = true;
		}



	    // Audio plus either location permission is enough to continue, and this path returns
	    // without touching popupCount.
	    if(UniAndroidPermission.IsPermitted(AndroidPermission.RECORD_AUDIO)) 
		{

			if(UniAndroidPermission.IsPermitted(AndroidPermission.ACCESS_FINE_LOCATION) || UniAndroidPermission.IsPermitted(AndroidPermission.ACCESS_COARSE_LOCATION)) 
			{
				Debug.Log("Pop Up Not Displaying");
				myLoadingScreen.CanGoToNextScene ();
				myPopUp.SetActive (false);
				return;
			}
			else 
			{
				// PlayerPrefs.GetInt returns 0 for a missing key, so the first counted launch
				// stores 1.
				PlayerPrefs.SetInt ("popupCount", PlayerPrefs.GetInt ("popupCount") + 1);
				Debug.Log ("Location Permission Not Granted");
				if (UniAndroidPermission.IsPermitted (AndroidPermission.RECORD_AUDIO)) 
				{
					Debug.Log ("Audio Permission Granted");
				} 
				else 
				{
					Debug.Log ("Audio Permission Not Granted");
				}
			}
		}

		else if (UniAndroidPermission.IsPermitted (AndroidPermission.ACCESS_FINE_LOCATION) || UniAndroidPermission.IsPermitted (AndroidPermission.ACCESS_COARSE_LOCATION)) 
		{
			PlayerPrefs.SetInt ("popupCount", PlayerPrefs.GetInt ("popupCount") + 1);
			Debug.Log ("Location Permission Granted");
			if (UniAndroidPermission.IsPermitted (AndroidPermission.RECORD_AUDIO)) 
			{
				Debug.Log ("Audio Permission Granted");
			} 
			else 
			{
				Debug.Log ("Audio Permission Not Granted");
			}
		} 
		else 
		{
			PlayerPrefs.SetInt ("popupCount", PlayerPrefs.GetInt ("popupCount") + 1);
			Debug.Log ("Location Permission Not Granted");
			if (UniAndroidPermission.IsPermitted (AndroidPermission.RECORD_AUDIO)) 
			{
				Debug.Log ("Audio Permission Granted");
			} 
			else 
			{
				Debug.Log ("Audio Permission Not Granted");
			}
		}


		// Counts 1 and 2 can show the pop-up; from the third counted attempt on, requests start
		// without it.
		if (PlayerPrefs.GetInt ("popupCount") <= 2) 
		{
			if (!UniAndroidPermission.IsPermitted (AndroidPermission.RECORD_AUDIO) || !UniAndroidPermission.IsPermitted (AndroidPermission.ACCESS_COARSE_LOCATION)) 
			{
				myPopUp.SetActive (true);
				Time.timeScale=0;
			}
		} 
		else 
		{
			Debug.LogError ("Pop up count more than 2");
			ShowNextPermission ();
		}
	}


	public void ShowNextPermission()
	{
		permissionState++;
		switch (permissionState)
		{
			case 1:
				// When the permission is already granted, the recursive call moves straight to the
				// next step; for example, fine location held at step 1 leads to the audio check at
				// step 2.
				if(!UniAndroidPermission.IsPermitted(AndroidPermission.ACCESS_FINE_LOCATION))
				{
					UniAndroidPermission.RequestPremission(AndroidPermission.ACCESS_FINE_LOCATION,OnPermit_FineLocation,NotPermit_FineLocation);
				}
				else
				{
					ShowNextPermission();
				}
				break;
			case 2 :
				if(!UniAndroidPermission.IsPermitted(AndroidPermission.RECORD_AUDIO))
				{
					UniAndroidPermission.RequestPremission(AndroidPermission.RECORD_AUDIO,OnPermit,NotPermit);
				}
				else
				{
					ShowNextPermission();
				}
				break;
			case 3 :
				if(!UniAndroidPermission.IsPermitted(AndroidPermission.ACCESS_COARSE_LOCATION))
				{
					UniAndroidPermission.RequestPremission(AndroidPermission.ACCESS_COARSE_LOCATION,OnPermit_Coarse_Location,NotPermit_Coarse_Location);
				}
				else
				{
					ShowNextPermission();
				}
				break;


		}
	}


	/// <summary>
	/// Both fine-location handlers call ShowNextPermission afterwards, so answering step 1 moves
	/// the chain to step 2 whether the permission was granted or denied.
	/// </summary>
	void NotPermit_FineLocation()
	{
		Debug.LogError ("NotPermit_FineLocation");
		permissionChecked_FineLocation = true;
		if (permissionChecked_RecordAudio) 
		{
			if (permissionChecked_CoarseLocation || permissionChecked_FineLocation) 
			{
				Debug.Log ("Pop Up Not Displaying");
				myLoadingScreen.CanGoToNextScene ();
			}
		}
		ShowNextPermission ();
	}
	void OnPermit_FineLocation()
	{
		Debug.LogError ("OnPermit_FineLocation");
		permissionChecked_FineLocation = true;
		if (permissionChecked_RecordAudio) 
		{
			if (permissionChecked_CoarseLocation || permissionChecked_FineLocation) 
			{
				Debug.Log ("Pop Up Not Displaying");
				myLoadingScreen.CanGoToNextScene ();
			}
		}
		ShowNextPermission ();
	}

	/// <summary>
	/// The coarse-location handlers end the chain, because step 3 is the last case and nothing
	/// further is requested.
	/// </summary>
	void NotPermit_Coarse_Location()
	{
		Debug.LogError ("NotPermit_Coarse_Location");
		permissionChecked_CoarseLocation = true;
		if (permissionChecked_RecordAudio) 
		{
			if (permissionChecked_CoarseLocation || permissionChecked_FineLocation) 
			{
				Debug.Log ("Pop Up Not Displaying");
				myLoadingScreen.CanGoToNextScene ();
			}
		}
	}
	void OnPermit_Coarse_Location()
	{
		Debug.LogError ("OnPermit_Coarse_Location");
		permissionChecked_CoarseLocation = true;
		if (permissionChecked_RecordAudio) 
		{
			if (permissionChecked_CoarseLocation || permissionChecked_FineLocation) 
			{
				Debug.Log ("Pop Up Not Displaying");
				myLoadingScreen.CanGoToNextScene ();
			}
		}
	}


	/// <summary>
	/// The audio handlers do not call ShowNextPermission. The coarse-location step therefore runs
	/// only when audio was already granted by the time step 2 was reached.
	/// </summary>
	void NotPermit()
	{
		Debug.LogError ("Deny");
		permissionChecked_RecordAudio = true;
		if (permissionChecked_RecordAudio)
		{
			if (permissionChecked_CoarseLocation || permissionChecked_FineLocation) 
			{
				Debug.Log ("Pop Up Not Displaying");
				myLoadingScreen.CanGoToNextScene ();
			}
		}

	}
	void OnPermit()
	{
		Debug.LogError ("Allow");
		permissionChecked_RecordAudio = true;
		if (permissionChecked_RecordAudio)
		{
			if (permissionChecked_CoarseLocation || permissionChecked_FineLocation) 
			{
				Debug.Log ("Pop Up Not Displaying");
				myLoadingScreen.CanGoToNextScene ();
			}
		}
	}
		
}
