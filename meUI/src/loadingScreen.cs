/*
 * Runs the loading screen. Awake sets the version label and a tip, then LoadCuisineData waits for
 * the asset bundle manager and remote config, initialises bundles from the server URL held in
 * remote config, and fetches the master bundle. Only if that bundle arrives without error does
 * LoadAsync load the listed scenes additively. It finishes only after another component calls
 * CanGoToNextScene and constLoadTime has passed. Update drives the progress bar from elapsed time
 * alone, and sLateUpdate then logs the load time, lets the scenes activate and unloads the
 * LoadingScreen scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using LorroNix.AssetBundles;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class loadingScreen : MonoBehaviour
{
	[Serializable]
	public struct LoadingTips
	{
		public string FixedTipOnLaunch;

		public List<string> RandomLoadingTips;
	}

	private AsyncOperation op;

	public Slider progressSlider;

	public Text percentSlider;

	public Text versionText;

	/// <summary>
	/// Needs at least two entries, since LoadAsync uses only indexes 0 and 1.
	/// </summary>
	public List<string> scenesToLoad;

	private List<AsyncOperation> asyncOps;

	/// <summary>
	/// Minimum number of seconds the screen stays up; it is also the full scale of the progress
	/// bar.
	/// </summary>
	public float constLoadTime;

	private bool doneLoading;

	private bool isBundleDownloaded;

	/// <summary>
	/// Set only by CanGoToNextScene, and LoadAsync waits on it.
	/// </summary>
	private bool canGoToNextScene;

	private LoadingTips loadingTips;

	public Text loadingTipOnScreen;

	private AsyncOperation as1;

	private AsyncOperation as2;

	private AsyncOperation as3;

	/// <summary>
	/// Added up in Update from the first frame and reported to analytics as whole seconds.
	/// </summary>
	private float elapsedTime;

	private void Awake()
	{
		versionText.text = Application.version.ToString();
		asyncOps = new List<AsyncOperation>();
		for (int i = 0; i < scenesToLoad.Count; i++)
		{
			asyncOps.Add(new AsyncOperation());
		}
		LoadLoadingTips();
		StartCoroutine("LoadCuisineData");
	}

	private IEnumerator LoadCuisineData()
	{
		yield return new WaitWhile(() => (!AssetBundleManager.sInstance));
		// A saved build version that differs from the app's, as on a new install or update, counts
		// as a first launch. When online it waits for remote data to be fetched; when offline it
		// waits only for remote config to be ready and passes true to Init.
		if (Application.version != PlayerPrefs.GetString("AssetBundleManifestBuildVersion", string.Empty))
		{
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				Debug.LogError("Case 2:First launch, internet available");
				yield return new WaitUntil(() => meFireRemote.meFireremote != null);
				yield return new WaitUntil(() => meFireRemote.meFireremote.isRemoteDataFetched == true);
				// The version is stored before Init, so the next launch of the same build takes
				// the routine path.
				PlayerPrefs.SetString("AssetBundleManifestBuildVersion", Application.version);
				StartCoroutine(AssetBundleManager.sInstance.Init(FirebaseRemoteConfig.GetValue("AssetBundleServerURL").StringValue, false));
			}
			else
			{
				Debug.LogError("Case 3:First launch, internet not available");
				yield return new WaitUntil(() => meFireRemote.meFireremote != null);
				yield return new WaitUntil(() => meFireRemote.meFireremote.isRemoteConfigReady == true);
				PlayerPrefs.SetString("AssetBundleManifestBuildVersion", Application.version);
				StartCoroutine(AssetBundleManager.sInstance.Init(FirebaseRemoteConfig.GetValue("AssetBundleServerURL").StringValue, true));
			}
		}
		else
		{
			Debug.LogError("Case 1:Not first launch, routine launch");
			yield return new WaitUntil(() => meFireRemote.meFireremote != null);
			yield return new WaitUntil(() => meFireRemote.meFireremote.isRemoteConfigReady == true);
			PlayerPrefs.SetString("AssetBundleManifestBuildVersion", Application.version);
			StartCoroutine(AssetBundleManager.sInstance.Init(FirebaseRemoteConfig.GetValue("AssetBundleServerURL").StringValue, false));
		}
		// Initialisation errors are only logged, and loading goes on to the master bundle.
		yield return AssetBundleManager.sInstance.initializer;
		if (AssetBundleManager.sInstance.initializer.requestError != 0)
		{
			Debug.LogError("error:" + AssetBundleManager.sInstance.initializer.requestError);
		}
		yield return new WaitUntil(() => meAnalyticsManager.instance.isFirebaseAnalyticsEnabled == true);
		// These first-launch events fire while FIRST_LAUNCH_EVENTS_DONE reads 0, its default.
		if (PlayerPrefs.GetInt("FIRST_LAUNCH_EVENTS_DONE", 0) == 0)
		{
			FirebaseAnalytics.LogEvent("FirstLaunch_ManifestLoaded");
		}
		// Asks for the master bundle, preferring the copy shipped in StreamingAssets, then waits
		// until the manager reports it cached.
		BundleRequest _masterRequest = new BundleRequest(PlayerData.MasterPath, null);
		_masterRequest.preferStreamingAsset = true;
		AssetBundleManager.sInstance.ProcessBundleRequest(_masterRequest);
		yield return new WaitUntil(() => AssetBundleManager.sInstance.IsBundleCached(PlayerData.MasterPath));
		if (PlayerPrefs.GetInt("FIRST_LAUNCH_EVENTS_DONE", 0) == 0)
		{
			FirebaseAnalytics.LogEvent("FirstLaunch_MasterLoaded");
		}
		// On an error only a log is written, so no scenes are loaded.
		if (_masterRequest.requestError == RequestError.NoError)
		{
			StartCoroutine(LoadAsync());
		}
		else
		{
			Debug.LogError(_masterRequest.requestError.ToString());
		}
	}

	/// <summary>
	/// The very first launch shows the fixed tip and records the flag. Later launches pick a tip
	/// uniformly, since integer Random.Range excludes its upper bound.
	/// </summary>
	private void LoadLoadingTips()
	{
		TextAsset textAsset = (TextAsset)Resources.Load("LoadingTips", typeof(TextAsset));
		loadingTips = JsonUtility.FromJson<LoadingTips>(textAsset.ToString());
		if (PlayerPrefs.GetInt("Is_This_First_Launch", 0) == 0)
		{
			loadingTipOnScreen.text = loadingTips.FixedTipOnLaunch;
			PlayerPrefs.SetInt("Is_This_First_Launch", 1);
		}
		else
		{
			loadingTipOnScreen.text = loadingTips.RandomLoadingTips[UnityEngine.Random.Range(0, loadingTips.RandomLoadingTips.Count)];
		}
	}

	public void CanGoToNextScene()
	{
		Debug.LogError("CanGoToNextScene");
		canGoToNextScene = true;
	}

	private IEnumerator LoadAsync()
	{
		// Only the last scene is held back, since a held-back load blocks the loads queued after it.
		as1 = SceneManager.LoadSceneAsync(scenesToLoad[0], LoadSceneMode.Additive);
		// Waits until progress reaches about 0.9, the point where Unity holds a load whose
		// activation is switched off.
		while (as1.progress < 0.89f)
		{
			yield return null;
		}
		as2 = SceneManager.LoadSceneAsync(scenesToLoad[1], LoadSceneMode.Additive);
		as2.allowSceneActivation = false;
		while (as2.progress < 0.89f)
		{
			yield return null;
		}
		while (!canGoToNextScene)
		{
			yield return null;
		}
		// Keeps the screen up for the minimum time even when loading was quick.
		yield return new WaitWhile(() => elapsedTime < constLoadTime);
		doneLoading = true;
		sLateUpdate();
		yield return null;
	}

	private void Update()
	{
		elapsedTime += Time.deltaTime;
		// For example, a constLoadTime of 5 with 2.5 s elapsed gives 0.5 and "50%"; the value
		// stays at 1 after that.
		float num = Mathf.Min(elapsedTime, constLoadTime) / constLoadTime;
		progressSlider.value = num;
		percentSlider.text = (int)(num * 100f) + "%";
	}

	/// <summary>
	/// Called directly from LoadAsync rather than by Unity.
	/// </summary>
	private void sLateUpdate()
	{
		if (doneLoading)
		{
			meAnalyticsManager.instance.Set_LoadingTime_Event((int)elapsedTime);
			StartCoroutine(unloadLoadingScene());
			// The held scene is activated once everything is ready.
			as1.allowSceneActivation = true;
			as2.allowSceneActivation = true;
			Debug.Log(AssetBundleManager.sInstance.isInitialised);
		}
	}

	/// <summary>
	/// Waits three frames and then two seconds before unloading the scene named LoadingScreen,
	/// which gives the activated scenes time to start first.
	/// </summary>
	private IEnumerator unloadLoadingScene()
	{
		yield return null;
		yield return null;
		yield return null;
		yield return new WaitForSeconds(2f);
		SceneManager.UnloadSceneAsync("LoadingScreen");
	}
}
