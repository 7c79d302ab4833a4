/*
 * Loads each cuisine's Config.json from asset bundles, parses it into CuisineConfig objects kept
 * in allCuisineConfigs, and selects the active one as cuisineData. Each load makes a bundle
 * request, waits until the bundle is cached, then requests the text asset, which
 * getCuisineConfigData parses through the shared cuisineConfigData field. LoadCuisineSetup builds
 * scenesToLoad for the current cuisine index and then additively loads IntermediateLoading,
 * guarded by loadingIntermediate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LorroNix.AssetBundles;

public class meCuisineController : MonoBehaviour {
    public static meCuisineController instance;

    public meGeometrySetup LoadedCuisineSetup;

    public int selectedGeometry;
    public meIngameCuisineController selectedCuisineController;
    public IngData ingData;

    public List<CuisineConfig> allCuisineConfigs;
    public CuisineConfig cuisineData;
    public CuisineConfig CuisineData { get { return cuisineData; } }

    public CuisineConfig2 cuisineData2;
    public CuisineConfig2 CuisineData2 { get { return cuisineData2; } }

    public List<InGameProductData> AllCuisineProductData = new List<InGameProductData>();
    public List<DecoreIDdatas> AllCuisineDecoreData = new List<DecoreIDdatas>();
    public List<boosterservedata> BoosterData = new List<boosterservedata>();

    public static void Init()
    {
        instance = FindObjectOfType<meCuisineController>();
        if(instance == null)
        {
            Debug.LogError("There is no Cuisine Controller in the Game!");
        }
    }

    void Awake () {
        instance = this;
	}

    public bool loadingIntermediate;
    public bool useGameOverHack;

    private AsyncOperation geometryOp;

    public List<string> scenesToLoad;
    /// <summary>
    /// Shared between the load coroutines and getCuisineConfigData. Each load writes it just before
    /// parsing, so a parse reads the text of the latest load.
    /// </summary>
    private string cuisineConfigData;
    public static int lastCuisineIndex = -1;

    /// <summary>
    /// Walks IDs 1 to TotalCuisines and appends configs only for unlocked cuisines, so a gap shifts
    /// positions. For example, with cuisines 1 and 3 unlocked, config 3 sits at index 1, and
    /// setCuisineData(3) sees Count 2 and leaves cuisineData unchanged.
    /// </summary>
    public IEnumerator LoadCuisineConfigData()
    {
        Debug.LogError("LoadCuisineConfigData");
        Debug.LogError("meGameController.playerData.GetCuisineUnlockStatus (1)::" + meGameController.playerData.GetCuisineUnlockStatus(1));
        for (int i = 1; i < meGameController.instance.TotalCuisines + 1; i++)
        {
            if (meGameController.playerData.GetCuisineUnlockStatus(i))
            {
                BundleRequest _configRequest = new BundleRequest(PlayerData.CurrentCuisineConfigPath(i));
                if (i == 1)
                {
                    _configRequest.preferStreamingAsset = true;
                }
                AssetBundleManager.sInstance.ProcessBundleRequest(_configRequest);
                // i stays the same while the coroutine is suspended here, so the lambda checks the
                // same path that was requested.
                yield return new WaitUntil(() => AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineConfigPath(i)));
                Debug.LogError("_configRequest:" + _configRequest.isBundleLoaded + ":" + _configRequest.downloadSize);
                AssetRequest assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest("Config.json", typeof(TextAsset),
                    PlayerData.CurrentCuisineConfigPath(i));
                yield return assetRequest;

                Debug.LogError("assetRequest:" + assetRequest.isAssetsLoaded);
                var tst = (TextAsset)assetRequest.loadedAsset;
                cuisineConfigData = tst.ToString();

                allCuisineConfigs.Add(getCuisineConfigData(i));
            }
        }
    }


    /// <summary>
    /// The config is appended at the end and then selected by ID. That only lines up when the
    /// configs for lower IDs are already in the list: with one config loaded, loading ID 3 gives
    /// Count 2 and cuisineData stays as it was.
    /// </summary>
    public IEnumerator LoadCurrentCuisineConfigData(int CuisineID)
    {
        {
            BundleRequest _configRequest = new BundleRequest(PlayerData.CurrentCuisineConfigPath(CuisineID));
            AssetBundleManager.sInstance.ProcessBundleRequest(_configRequest);
            yield return new WaitUntil(() => AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineConfigPath(CuisineID)));
            Debug.LogError("_configRequest:" + _configRequest.isBundleLoaded + ":" + _configRequest.downloadSize);
            AssetRequest assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest("Config.json", typeof(TextAsset),
                PlayerData.CurrentCuisineConfigPath(CuisineID));
            yield return assetRequest;

            Debug.LogError("assetRequest:" + assetRequest.isAssetsLoaded);
            var tst = (TextAsset)assetRequest.loadedAsset;
            cuisineConfigData = tst.ToString();
        }
        allCuisineConfigs.Add(getCuisineConfigData(CuisineID));
        setCuisineData(CuisineID);
        meGameController.playerData.createNewCuisineStack(CuisineID);
        yield return null;
    }

    /// <summary>
    /// IDs are 1-based, and the config for ID n must sit at index n-1. An ID above Count changes
    /// nothing, and 0 or below throws.
    /// </summary>
    public void setCuisineData(int cuisineID)
    {
        if (allCuisineConfigs.Count >=cuisineID)
            cuisineData = allCuisineConfigs[cuisineID - 1];
    }

	void Start () {
		
        
	}

    /// <summary>
    /// The cuisineID argument does not affect the result; the method parses whatever text
    /// cuisineConfigData currently holds.
    /// </summary>
    public CuisineConfig getCuisineConfigData(int cuisineID)
    {
        CuisineConfig _config = new CuisineConfig();
        _config = JsonUtility.FromJson<CuisineConfig>(cuisineConfigData);
        return _config;
    }

    /// <summary>
    /// Runs only while loadingIntermediate is false. It empties the queue, queues the Geometry,
    /// Decore and Market scenes, and then loads IntermediateLoading.
    /// </summary>
    public void LoadCuisineSetup()
    {
        if (!loadingIntermediate)
        {
            loadingIntermediate = true;
            clearSceneLoad();
            LoadGeometry();
            LoadDecor();
            LoadMarket();
            IntermediateLoad();
        }
    }

    public void clearSceneLoad()
    {
        scenesToLoad.Clear();
    }

    /// <summary>
    /// A name is queued only if it is neither already queued nor loaded; for cuisine index 2 this
    /// is "Market2". LoadDecor and LoadGeometry follow the same rule.
    /// </summary>
    public void LoadMarket()
    {
        if (!scenesToLoad.Contains("Market" + UIWorldMap.CurrentCuisineIndex))
        {
            if (!SceneManager.GetSceneByName("Market" + UIWorldMap.CurrentCuisineIndex).isLoaded)
            {
                scenesToLoad.Add("Market" + UIWorldMap.CurrentCuisineIndex);
            }
        }
    }

    public void LoadDecor()
    {
        if (!scenesToLoad.Contains("Decore" + UIWorldMap.CurrentCuisineIndex))
        {
            if (!SceneManager.GetSceneByName("Decore" + UIWorldMap.CurrentCuisineIndex).isLoaded)
            {
                scenesToLoad.Add("Decore" + UIWorldMap.CurrentCuisineIndex);
            }
        }
    }


    /// <summary>
    /// State 1 queues Game. State 0 waits until loadingIntermediate is false and then unloads Game
    /// if it is loaded. Other values do nothing.
    /// </summary>
    public void LoadWorldMap(int loadState)
    {
        switch (loadState)
        {
            case 1:
                if (!scenesToLoad.Contains("Game"))
                {
                    if (!SceneManager.GetSceneByName("Game").isLoaded)
                    {
                        scenesToLoad.Add("Game");
                    }
                }
                break;
            case 0:
                StartCoroutine(waitTillOthers());
                break;
        }
    }

    private IEnumerator waitTillOthers()
    {
        yield return new WaitWhile(() => loadingIntermediate == true);
        if (SceneManager.GetSceneByName("Game").isLoaded)
        {
            SceneManager.UnloadSceneAsync("Game");
        }
    }

    public void LoadGeometry()
    {
        if (!scenesToLoad.Contains("Geometry" + UIWorldMap.CurrentCuisineIndex))
        {
            if (!SceneManager.GetSceneByName("Geometry" + UIWorldMap.CurrentCuisineIndex).isLoaded)
            {
                scenesToLoad.Add("Geometry" + UIWorldMap.CurrentCuisineIndex);
            }


        }
        // This coroutine starts on every call, even when the geometry scene is already queued or
        // loaded.
        StartCoroutine(startInitNonSeq_FTUE());
    }

    public void IntermediateLoad()
    {
        if (!SceneManager.GetSceneByName("IntermediateLoading").isLoaded)
        {
            SceneManager.LoadScene("IntermediateLoading", LoadSceneMode.Additive);
        }
    }

    /// <summary>
    /// Waits until selectedCuisineController is assigned, then starts non-sequential FTUE for that
    /// cuisine if the FTUE controller exists.
    /// </summary>
    IEnumerator startInitNonSeq_FTUE()
    {
        yield return new WaitWhile(() => instance.selectedCuisineController == null);

        if (meFTUEController.getInstance != null)
        {
            meFTUEController.getInstance.InitNonSeq_FTUE(instance.selectedCuisineController.cuisineId);
        }
    }

    /// <summary>
    /// Returns the first decor with a matching ID, or null when none matches. cuisineData must
    /// already be set.
    /// </summary>
    public DecoreUpgradeStatus getDecoreData(int ID)
    {
        for(int i = 0; i < cuisineData.decores.Count;i++)
        {
            if(cuisineData.decores[i].ID == ID)
            {
                return cuisineData.decores[i];
            }
        }
        return null;
    }
}
