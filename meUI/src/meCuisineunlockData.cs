/*
 * Awake publishes this component as _ref. Init reads the "CuisineValues" Firebase Remote Config
 * string and parses it into conf only when it is non-empty; otherwise conf stays unchanged.
 */
using UnityEngine;
using UnityEngine.Networking;
using Firebase;
using Firebase.RemoteConfig;

public class meCuisineunlockData : MonoBehaviour
{
    public static meCuisineunlockData _ref;
    public CuisineUnlockConfig conf;

    void Awake()
    {
        _ref = this;
    }

    public void Init()
    {
	    TextAsset t;
	    string tx = string.Empty;
		tx = FirebaseRemoteConfig.GetValue("CuisineValues", null).StringValue;
	  	if(tx.Length > 0){
			
			conf = JsonUtility.FromJson<CuisineUnlockConfig>(tx.ToString());
	  	}
    }
}
