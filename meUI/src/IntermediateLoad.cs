/*
 * Runs the cuisine loading screen, checking and downloading the current cuisine's bundles and then
 * loading the planned scenes additively. Start clears the game controller's screen states and runs
 * CheckForCuisineData, which waits on the config, geometry, market and decore bundles in that
 * order, moving the slider by bytes, and then loads tasks and the level-select background. It then
 * starts LoadAsync, which queues meCuisineController's scenesToLoad and holds back the last one.
 * Update turns canStartLoading into a timed bar, and waitforLoadTime waits for that bar to fill
 * before sLateUpdate activates the scenes and unloads "IntermediateLoading". The failure and home
 * handlers clear the planned loads and restart LoadAsync with "Game" in the list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LorroNix.AssetBundles;
using Firebase.Analytics;
using System.Security.Policy;
public class IntermediateLoad : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; the most recently woken instance is the one other code reaches.
    /// </summary>
    public static IntermediateLoad instance;
    AsyncOperation op;
    public Slider progressSlider;

    public Text percentSlider;
    public Text stateText;
    /// <summary>
    /// Seconds the timed progress bar takes to fill; Update divides by it, so it has to be
    /// positive.
    /// </summary>
    public float constLoadTime;
    /// <summary>
    /// Gates both Update's timed bar and slowInternetTimer, which shows its warning only while this
    /// is still false.
    /// </summary>
    public bool canStartLoading;
    public UIGeneralPopUps bundleFailedPopUp;
    /// <summary>
    /// Grows only while canStartLoading is set and is never reset here, so the timed bar counts
    /// from the first time loading is allowed.
    /// </summary>
    float elapsedTime;
    /// <summary>
    /// Every additive load started by LoadAsync, in start order, so sLateUpdate can release them
    /// all together.
    /// </summary>
    List<AsyncOperation> asyncOps;
	public GameObject homeButton;
    public Text slowInternetWarning;
	/// <summary>
	/// Delay in seconds before slowInternetTimer checks whether loading has begun.
	/// </summary>
	public float waitTime;

    /// <summary>
    /// sLateUpdate does nothing unless this is true; LoadAsync sets it after queuing every scene,
    /// and CanGoToNextScene can also set it.
    /// </summary>
    bool canGoToNextScene = false;

    /// <summary>
    /// Creates asyncOps before any coroutine can add to it, and needs meCuisineController.instance
    /// to exist already because it logs the planned scenes.
    /// </summary>
    private void Awake()
    {
        instance = this;
        asyncOps = new List<AsyncOperation>();
        Debug.LogError("IntermediateLoad Scene Starts");
        for (int i = 0; i < meCuisineController.instance.scenesToLoad.Count; i++)
        {
            Debug.LogError("Planned load:" + meCuisineController.instance.scenesToLoad[i]);
        }
    }

    void Start()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        meGameController.getInstance.tempScreenState = meGameController.ScreenState.none;
        // The cuisine index is read once here, and every bundle path below is built from it.
        StartCoroutine(CheckForCuisineData(UIWorldMap.CurrentCuisineIndex));
    }

    public void CanGoToNextScene()
    {
        canGoToNextScene = true;
    }

    IEnumerator LoadAsync()
    {
        // Starts Update's timed bar, so the slider is set back to a 0–1 range to match the
        // fraction that Update writes.
        canStartLoading = true;
        var cuisineID = UIWorldMap.CurrentCuisineIndex;
        stateText.text = "Loading...";
        progressSlider.maxValue = 1;

        // Only a load that includes "Game" unloads the current cuisine's four bundles first.
        if (meCuisineController.instance.scenesToLoad.Contains("Game"))
        {
            LorroNix.AssetBundles.AssetBundleManager.sInstance.UnloadBundle(PlayerData.CurrentCuisineGeometryPath(cuisineID), true, true);
            LorroNix.AssetBundles.AssetBundleManager.sInstance.UnloadBundle(PlayerData.CurrentCuisineMarketPath(cuisineID), true, true);
            LorroNix.AssetBundles.AssetBundleManager.sInstance.UnloadBundle(PlayerData.CurrentCuisineDecorePath(cuisineID), true, true);
            LorroNix.AssetBundles.AssetBundleManager.sInstance.UnloadBundle(PlayerData.CurrentCuisineConfigPath(cuisineID), true, true);
        }

        for (int i = 0; i < meCuisineController.instance.scenesToLoad.Count; i++)
        {
            AsyncOperation op = SceneManager.LoadSceneAsync(meCuisineController.instance.scenesToLoad[i], LoadSceneMode.Additive);
            Debug.LogError("loading additive:" + meCuisineController.instance.scenesToLoad[i]);

            asyncOps.Add(op);
            // Activation is held back on the last scene only, since a held-back load blocks the
            // loads queued after it.
            op.allowSceneActivation = i < meCuisineController.instance.scenesToLoad.Count - 1;
            // Unity stops a load whose activation is held at a progress of 0.9, so waiting for
            // 0.89 rather than 1 lets the loop get past the held last scene.
            while (op.progress < 0.89f)
            {
                yield return null;
            }
        }

        Debug.LogError("Loading done");
        canGoToNextScene = true;
        Debug.LogError("canGoToNextScene = true");
        // Activation waits for the timed bar, so the screen stays up for at least constLoadTime
        // seconds.
        StartCoroutine(waitforLoadTime());
    }

    IEnumerator CheckForCuisineData(int cuisineID)
    {
        stateText.text = "Checking...";
        percentSlider.text = string.Empty;

        BundleRequest _geometryRequest = new BundleRequest(PlayerData.CurrentCuisineGeometryPath(cuisineID));
        BundleRequest _marketRequest = new BundleRequest(PlayerData.CurrentCuisineMarketPath(cuisineID));
        BundleRequest _decoreRequest = new BundleRequest(PlayerData.CurrentCuisineDecorePath(cuisineID));
        BundleRequest _configRequest = new BundleRequest(PlayerData.CurrentCuisineConfigPath(cuisineID));
        BundleRequest _soundsRequest = new BundleRequest(PlayerData.CurrentCuisineSoundsPath(cuisineID));

        // Only cuisine 1 marks its requests to prefer streaming assets.
        if (cuisineID == 1)
        {
            _geometryRequest.preferStreamingAsset = true;
            _marketRequest.preferStreamingAsset = true;
            _decoreRequest.preferStreamingAsset = true;
            _configRequest.preferStreamingAsset = true;
            _soundsRequest.preferStreamingAsset = true;
        }
        // Bytes from bundles already finished, so the slider shows these plus the current bundle's
        // downloadedBytes.
        float downloadProgressValue = 0;
        int totalDownloadSize = 0;
        // Each request is processed before its cache check, and its size counts toward the total
        // only when the bundle isn't cached.
        AssetBundleManager.sInstance.ProcessBundleRequest(_configRequest);

        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineConfigPath(cuisineID)))
            totalDownloadSize += (int)_configRequest.downloadSize;

        AssetBundleManager.sInstance.ProcessBundleRequest(_geometryRequest);
        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineGeometryPath(cuisineID)))
            totalDownloadSize += (int)_geometryRequest.downloadSize;

        AssetBundleManager.sInstance.ProcessBundleRequest(_marketRequest);
        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineMarketPath(cuisineID)))
            totalDownloadSize += (int)_marketRequest.downloadSize;

        AssetBundleManager.sInstance.ProcessBundleRequest(_decoreRequest);
        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineDecorePath(cuisineID)))
            totalDownloadSize += (int)_decoreRequest.downloadSize;

        // The slider now counts bytes. Example: config 2000 and geometry 8000 give 10000, so with
        // 3000 geometry bytes done the slider is 5000 and the text reads "50.0%".
        progressSlider.maxValue = totalDownloadSize;

        // The slow-internet timer is started only when at least one bundle has to be downloaded.
        if (totalDownloadSize > 0)
        {
            stateText.text = "Downlaoding...";
			StartCoroutine(slowInternetTimer());
        }

        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineConfigPath(cuisineID)))
        {
            // Polls every 0.1 s until the request finishes or reports an error.
            while (!_configRequest.isDone && _configRequest.requestError == RequestError.NoError)
            {
                progressSlider.value = downloadProgressValue + _configRequest.downloadedBytes;
                percentSlider.text = (progressSlider.value / (totalDownloadSize) * 100).ToString("00.0") + "%";
                yield return new WaitForSeconds(0.1f);
            }

            // On an error, shows bundleFailedPopUp and yields a single frame.
            if (_configRequest.requestError != RequestError.NoError)
            {
                bundleFailedPopUp.manualShow();
                yield return null;
            }

            downloadProgressValue += _configRequest.downloadSize;
        }
        else { yield return _configRequest; }

        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineGeometryPath(cuisineID)))
        {
            while (!_geometryRequest.isDone && _geometryRequest.requestError == RequestError.NoError)
            {
                progressSlider.value = downloadProgressValue + _geometryRequest.downloadedBytes;
                percentSlider.text = (progressSlider.value / (totalDownloadSize) * 100).ToString("00.0") + "%";

                yield return new WaitForSeconds(0.1f);
            }

            if (_geometryRequest.requestError != RequestError.NoError)
            {
                bundleFailedPopUp.manualShow();
                yield return null;
            }

            downloadProgressValue += _geometryRequest.downloadSize;
        }
        else { yield return _geometryRequest; }

        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineMarketPath(cuisineID)))
        {
            stateText.text = "Downloading...";

            while (!_marketRequest.isDone && _marketRequest.requestError == RequestError.NoError)
            {
                progressSlider.value = downloadProgressValue + _marketRequest.downloadedBytes;
                percentSlider.text = (progressSlider.value / (totalDownloadSize) * 100).ToString("00.0") + "%";

                yield return new WaitForSeconds(0.1f);
            }

            if (_marketRequest.requestError != RequestError.NoError)
            {
                bundleFailedPopUp.manualShow();
                yield return null;
            }

            downloadProgressValue += _marketRequest.downloadSize;
        }
        else { yield return _marketRequest; }

        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineDecorePath(cuisineID)))
        {
            stateText.text = "Downloading...";

            while (!_decoreRequest.isDone && _decoreRequest.requestError == RequestError.NoError)
            {
                progressSlider.value = downloadProgressValue + _decoreRequest.downloadedBytes;
                percentSlider.text = (progressSlider.value / (totalDownloadSize) * 100).ToString("00.0") + "%";

                yield return new WaitForSeconds(0.1f);
            }

            // A successful decore download starts the timed bar and sets the cuisine data here,
            // and the same steps run again further down.
            if (_decoreRequest.requestError == RequestError.NoError)
            {
                canStartLoading = true;
                progressSlider.value = 0;
                meCuisineController.instance.setCuisineData(UIWorldMap.CurrentCuisineIndex);
            }
            else
            {
                bundleFailedPopUp.manualShow();
                yield return null;
            }

            downloadProgressValue += _decoreRequest.downloadedBytes;
        }
        else { yield return _decoreRequest;  }

        // Waits until all four bundles report cached, whichever branch each one took above.
        yield return new WaitUntil(() =>
        AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineConfigPath(cuisineID)) &&
        AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineDecorePath(cuisineID)) &&
        AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineGeometryPath(cuisineID)) &&
        AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineMarketPath(cuisineID)));

        // Task loading finishes before the background sprite is requested.
        yield return StartCoroutine(TaskConfiguration.getInstance.LoadTasks(cuisineID));

        // The bundle name is built from the index, so cuisine 3 reads "cuisine3/sharedassets".
        AssetRequest assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest("LevelSelectBG", typeof(Sprite), "cuisine" + UIWorldMap.CurrentCuisineIndex + "/sharedassets");
        yield return new WaitWhile(() => !assetRequest.isAssetsLoaded);//Yield until asset is loaded
        Sprite bg = (Sprite)assetRequest.loadedAsset;
        UIRoot.root.levelSelection.LevelSelectBg = bg;
        StopCoroutine(slowInternetTimer());
        // Hides the slow-internet UI in case slowInternetTimer has already shown it.
        homeButton.SetActive(false);
        slowInternetWarning.gameObject.SetActive(false);
        canStartLoading = true;
        progressSlider.value = 0;
        meCuisineController.instance.setCuisineData(UIWorldMap.CurrentCuisineIndex);
         
        // LoadAsync begins only after the bundles, tasks and background are all in place.
        StartCoroutine(LoadAsync());
    }
	/// <summary>
	/// Shows the home button and warning only if loading still hasn't started when waitTime has
	/// passed.
	/// </summary>
	IEnumerator slowInternetTimer(){
		yield return new WaitForSeconds(waitTime);
		if(!canStartLoading)
		{
			homeButton.SetActive(true);
			slowInternetWarning.gameObject.SetActive(true);
		}
	}
    IEnumerator waitforLoadTime()
    {
        Debug.LogError("waitforLoadTime:" + elapsedTime + ":" + constLoadTime);
        // Holds until the timed bar is full, that is until elapsedTime reaches constLoadTime.
        yield return new WaitWhile(() => elapsedTime < constLoadTime);
        sLateUpdate();
    }

    /// <summary>
    /// Example: with constLoadTime 2 and elapsedTime 0.5, f is 0.25 and the text reads "25%". Past
    /// 2 seconds, f stays at 1.
    /// </summary>
    void Update()
    {
        if (canStartLoading)
        {

            elapsedTime += Time.deltaTime;
            float f = Mathf.Min(elapsedTime, constLoadTime) / constLoadTime;
            progressSlider.value = f;
            percentSlider.text = (int)(f * 100) + "%";
        }
    }

    /// <summary>
    /// Called only from waitforLoadTime, after the timed bar has filled.
    /// </summary>
    void sLateUpdate()
    {
        Debug.LogError("sLateUpdate");
        if (canGoToNextScene)
        {
            for (int i = 0; i < asyncOps.Count; i++)
            {
                // Releases the held scene, then drops this loading scene.
                asyncOps[i].allowSceneActivation = true;
                Debug.LogError("Activating all");
            }
            SceneManager.UnloadSceneAsync("IntermediateLoading");
            // Clears the controller's flag once this loading scene starts unloading.
            meCuisineController.instance.loadingIntermediate = false;
        }
    }

    public void bundleFailedOkPressed()
    {
        StartCoroutine(startBundleFailedBack());
    }

    public void bundleHomePressed()
    {
        // Stops every coroutine on this component, including the bundle checks and the timer,
        // before returning.
        StopAllCoroutines();
        StartCoroutine(startBundleFailedBack());
    }

    IEnumerator startBundleFailedBack()
    {
        // A zero-second wait still defers the rest by at least one frame.
        yield return new WaitForSeconds(0);

        // Stops and forgets whatever coroutine UIRoot is tracking before the scene list is
        // cleared.
        if (UIRoot.root.currentCoroutine != null)
        {
            UIRoot.root.StopCoroutine(UIRoot.root.currentCoroutine);
            UIRoot.root.currentCoroutine = null;
        }
        meCuisineController.instance.clearSceneLoad();
        bundleFailedPopUp.gameObject.SetActive(false);
        UIRoot.root.levelSelection.LevelSelectionHide(5);
        UIRoot.root.levelSelection.OnClose();
        // Makes sure "Game" is planned, so LoadAsync unloads the cuisine bundles and loads the
        // Game scene.
        if (!meCuisineController.instance.scenesToLoad.Contains("Game"))
        {
            meCuisineController.instance.scenesToLoad.Add("Game");
        }
        StartCoroutine(LoadAsync());
    }
}
