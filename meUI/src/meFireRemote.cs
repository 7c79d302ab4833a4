/*
 * Loads game tuning values from Firebase Remote Config. Once analytics is enabled, Update runs
 * InitializeFirebase a single time. It registers in-code defaults, reads values immediately from
 * the defaults or previously activated config, then starts a server fetch. FetchComplete activates
 * the fetched values on success, re-reads them, starts IAP setup on meIAPData and reports the A/B
 * variant. On an error or throttled fetch it re-reads the existing values instead. Other code
 * polls isRemoteConfigReady and isRemoteDataFetched and reads the public fields.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using Firebase;
using Firebase.Analytics;
using Firebase.RemoteConfig;

using UnityEngine.UI;

public class meFireRemote : MonoBehaviour {

	#region Variables..

	public static meFireRemote meFireremote;

	Dictionary<string, object> masalaRemote = new Dictionary<string, object>();


	[HideInInspector]
	public List<string> levelInfo = new List<string> ();

	[HideInInspector]
	public string cuisineConfigFromRemote=string.Empty;

	[HideInInspector]
	public string remoteXpData=string.Empty;

	[HideInInspector]
	public string IAPRemoteData=string.Empty;

	[HideInInspector]
	public List<int> shopRewards = new List<int> ();

	[HideInInspector]
	public string levelsTOdownload = string.Empty;

	[HideInInspector]
	public string abTestVariant=string.Empty; 

	[HideInInspector]
	public float boosterVideoBuildGenTime;

	[HideInInspector]
	public int boosterGemCost;

	[HideInInspector]
	public int premiumItemGemCost;

	[HideInInspector]
	public string AssetBundleServerLink = string.Empty;

	/// <summary>
	/// Set in the inspector. When it is false, remote values are never read, since it is only
	/// refreshed from Remote Config while it is true.
	/// </summary>
	public bool allowRemoteConfig;

	[HideInInspector]
	public float shopGemsVideoTimer;

	[HideInInspector]
	public List<string> LevelNumsToDownload = new List<string> ();

	[HideInInspector]
	public List<string> LevelDataToDownload = new List<string> ();

	[HideInInspector]
	public List<string> boosterCoolDownTimers = new List<string> ();
	[HideInInspector]
	public List<float> boosterCoolDownFromRemote = new List<float>();


	string configMarketjson = string.Empty;
	[HideInInspector]
	public bool isRemoteDataFetched = false;
	[HideInInspector]
	public Image remoteImage;
	public string imgName;

	public meCuisineunlockData ref_cuisineunlockdata;

	bool isInitCalled= false;
	DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;

	TextAsset cuisineDatatextAsset;
	[HideInInspector]
	public bool isRemoteConfigReady=false;

	#endregion

	#region Awake..

	void Awake()
	{
		meFireremote = this;
		cuisineDatatextAsset = Resources.Load (DataConst.LoadCuisineValuesPath (), typeof(TextAsset)) as TextAsset;
	}

	#endregion

	#region Start..

	protected virtual void Start()
	{

	
	}

	#endregion



	#region initialize Remote..

	/// <summary>
	/// Must run only once, because Dictionary.Add throws on keys that already exist; Update's
	/// isInitCalled flag ensures a single call.
	/// </summary>
	public void InitializeFirebase() 
	{
		
		masalaRemote.Add("HighestNumberOfLevel", 4);
		Debug.Log ("Remote Initialized5");
		Debug.Log ("Remote Initialized6");
		masalaRemote.Add("GameText","{\"textList\":[{\"textKey\":\"statScreenName\",\"textValue\":\"American Fame\"},{\"textKey\":\"statScreenEnter\",\"textValue\":\"Enter\"}]}");
		masalaRemote.Add("BoosterCooldownTime",600);
		masalaRemote.Add("BoosterGemsCost",2);
		masalaRemote.Add("ShopCoinRewardCoinsNGems","30,2");
		masalaRemote.Add("PremiumItemGemsCost",2);
		masalaRemote.Add("AllowRemoteConfig", allowRemoteConfig);
		masalaRemote.Add("ShopWatchVideoGemsTimer", 14400);
		masalaRemote.Add("BoosterVideoCoolDownTimer","10,10,10");

		masalaRemote.Add ("CuisineValues", cuisineDatatextAsset);

		FirebaseRemoteConfig.SetDefaults(masalaRemote);
		getRemoteDataFromFirebase();
		// Marked ready before the fetch, since values from the defaults are already loaded at this
		// point.
		isRemoteConfigReady = true;
		fetchFromServer ();

		Debug.Log ("Remote end");
	}

	public void fetchFromServer()
	{
		// A zero cache expiration asks for fresh values on every call. The service may still
		// answer with a throttled failure, which FetchComplete handles like an error.
		System.Threading.Tasks.Task fetchTask = FirebaseRemoteConfig.FetchAsync(
			System.TimeSpan.Zero);
		fetchTask.ContinueWith(FetchComplete);
	}
		
	void FetchComplete(System.Threading.Tasks.Task fetchTask) 
	{
		if (fetchTask.IsCanceled) {
			Debug.Log("Fetch canceled.");
		} 
		else if (fetchTask.IsFaulted) {
			Debug.Log("Fetch encountered an error.");
		} 
		else if (fetchTask.IsCompleted) {
			Debug.Log("meFireRemote Fetch completed successfully!");
		}

		var info = FirebaseRemoteConfig.Info;
		switch (info.LastFetchStatus) 
		{
		case LastFetchStatus.Success:
			{
				// ActivateFetched makes the fetched values the ones GetValue returns, so it must
				// come before the re-read.
				FirebaseRemoteConfig.ActivateFetched();
				getRemoteDataFromFirebase();
				// MonoBehaviour.Invoke with a delay of 0 calls InitializeMMIAP by name on a later
				// frame.
				meIAPData.iapDaTa.Invoke ("InitializeMMIAP", 0f);
				check_AB_TestVariantNameEvent ();
				isRemoteDataFetched = true;
			}
			break;
		case LastFetchStatus.Failure:
			{
				switch (info.LastFetchFailureReason) 
				{
				case FetchFailureReason.Error :
					{
						getRemoteDataFromFirebase();
						meIAPData.iapDaTa.Invoke ("InitializeMMIAP", 0f);
						isRemoteDataFetched = true;
					}
					break;
				case FetchFailureReason.Throttled :
					{
						getRemoteDataFromFirebase();
						meIAPData.iapDaTa.Invoke ("InitializeMMIAP", 0f);
						isRemoteDataFetched = true;
					}
					break;
				}
			}
			break;
		// A pending fetch does nothing here, which leaves isRemoteDataFetched false.
		case LastFetchStatus.Pending :
			break;
	}
	}

	public void getRemoteDataFromFirebase()
	{
	
		if (allowRemoteConfig) 
		{
			// This only ever replaces true with the remote value, so once the flag is false it
			// stays false for the rest of the session.
			allowRemoteConfig = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue ("AllowRemoteConfig").BooleanValue;
		}

		ref_cuisineunlockdata.Init ();

		if (allowRemoteConfig.Equals (true)) 
		{
			Debug.LogError("in if");
			 cuisineConfigFromRemote = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue ("Cuisine1ConfigData").StringValue;
			AssetBundleServerLink= Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue ("AssetBundleServerURL").StringValue;

			remoteXpData=Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue ("Cuisine1XpData").StringValue;
			boosterVideoBuildGenTime=(float)FirebaseRemoteConfig.GetValue("BoosterCooldownTime").DoubleValue;
			boosterGemCost=((int)FirebaseRemoteConfig.GetValue("BoosterGemsCost").LongValue);
			string _shopRewards = FirebaseRemoteConfig.GetValue ("ShopCoinRewardCoinsNGems").StringValue;
			// For example, the default "30,2" gives shopRewards [30, 2]. Both entries are logged,
			// so the value needs at least two integers, and a non-numeric entry makes int.Parse
			// throw FormatException.
			List<string> rewardLst = _shopRewards.Split (',').ToList ();
			shopRewards.Clear ();

			if (shopRewards.Count < 2) 
			{
				for (int i = 0; i < rewardLst.Count; i++) 
				{
					shopRewards.Add (int.Parse (rewardLst [i]));
				}

				Debug.Log ("############## mefireRemote SHOP COIN VALUE " + shopRewards [0]);
				Debug.Log ("############## mefireRemote SHOP GEMS VALUE " + shopRewards [1]);
			}
			premiumItemGemCost=((int)FirebaseRemoteConfig.GetValue("PremiumItemGemsCost").LongValue);
			abTestVariant = FirebaseRemoteConfig.GetValue ("AB_Test_VariantName").StringValue;
			IAPRemoteData = FirebaseRemoteConfig.GetValue ("IAPRemoteData").StringValue;

			boosterCoolDownTimers.Clear ();
			boosterCoolDownFromRemote.Clear ();
			string _boosterCooldownTimers = FirebaseRemoteConfig.GetValue ("BoosterVideoCoolDownTimer").StringValue;
			// For example, "10,10,10" gives [10, 10, 10]. The log reads indexes 0 to 2, so a value
			// with fewer than three entries throws ArgumentOutOfRangeException there.
			boosterCoolDownTimers = _boosterCooldownTimers.Split (',').ToList ();

			if (boosterCoolDownTimers.Count > 0) 
			{
				for (int i = 0; i < boosterCoolDownTimers.Count; i++) 
				{
					boosterCoolDownFromRemote.Add (float.Parse (boosterCoolDownTimers [i]));
				}

				Debug.Log ("####### mefireremote Booster values are from remote");
				Debug.Log ("####### mefireremote Booster values are" 
					+ boosterCoolDownFromRemote[0] 
					+ " , " 
					+ boosterCoolDownFromRemote[1] 
					+ " & " 
					+ boosterCoolDownFromRemote[2]);
			}


			shopGemsVideoTimer=(float)FirebaseRemoteConfig.GetValue("ShopWatchVideoGemsTimer").DoubleValue;

		} 
		else 
		{
			// These fallbacks match the in-code defaults; the other fields keep whatever values
			// they already had.
			shopRewards.Clear ();
			shopRewards.Add (30);
			shopRewards.Add (2);
			boosterGemCost = 2;
		}
		Debug.Log("meFireRemote Remote VALUES LOADED SUCCESSFULLY!!!!!!!!!");

	}

	#endregion

	#region Update..

	void Update()
	{
		if (!isInitCalled) 
		{
			if (meAnalyticsManager.instance.isFirebaseAnalyticsEnabled) 
			{
				InitializeFirebase ();
				meAnalyticsManager.instance.TEstBedEvent ();
				// A random GUID user id is created and sent to Analytics only when none is stored,
				// so later launches keep the same id without sending it again.
				if(!PlayerPrefs.HasKey ("UserId"))
				{
					string Id = System.Guid.NewGuid ().ToString();

					PlayerPrefs.SetString ("UserId",Id);

					FirebaseAnalytics.SetUserId(PlayerPrefs.GetString ("UserId"));
				}
				isInitCalled = true;
			}
		}
	}

	#endregion

	public void setRemoteDataFromFirebase(int cuisineID)
	{
		if (allowRemoteConfig) 
		{
			allowRemoteConfig = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue ("AllowRemoteConfig").BooleanValue;
		}
		if (allowRemoteConfig.Equals (true)) 
		{
			// Builds the key from the id; for example, 3 gives "Cuisine3ConfigData".
			cuisineConfigFromRemote = Firebase.RemoteConfig.FirebaseRemoteConfig.GetValue ("Cuisine"+cuisineID+"ConfigData").StringValue;
		}
	}
	void check_AB_TestVariantNameEvent()
	{
		// Values shorter than two characters, including an empty variant, are not reported.
		if (abTestVariant.Length > 1) 
		{
			meAnalyticsManager.instance.Set_AB_Test_Variant_Name_Event (abTestVariant);
		} 
	}

}
