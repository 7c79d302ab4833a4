/*
 * Loads the JSON description of a level and keeps it in currentLevel for other controllers. The
 * level text comes from meFireRemote's remote-config list when that list holds an entry for the
 * level, and otherwise from a level file in the current cuisine's asset bundle. InitLoad picks the
 * saved level and LoadLevel fills currentLevel and shows the HUD. StartGameAfter then waits one
 * second before StartAfter either loads a booster level or hands the level's customers to
 * meCustomerController. The star thresholds and patience read from currentLevel, so a level must
 * be loaded before they are used.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using LorroNix.AssetBundles;
public class LevelConfigure : MonoBehaviour
{
    public enum BonusType
    {
        Coins,
        Supply
    }

    private static LevelConfigure instance;

    public Level currentLevel;
    public Level currentBoosterLevel;
    public bool AssistPriyaON = false;
    private int CurrentLevel;
    //patience
    private float levelPatience;
    public float LevelPatience
    {
        get
        {
            // The getter also stores the value in levelPatience, so that field only holds a value
            // after this property has been read.
            return levelPatience = currentLevel.customerpatience;
        }
    }
    private void OnEnable()
    {
        // As we have a static subscriber instance, this refers to a public delegate in another class
        Events.onLevelLoad += HandleOnLevelLoad;
    }
    private void OnDisable()
    {
        // Removing the handler here pairs with OnEnable, so a disabled object is not called on
        // level load and the handler is not added twice on re-enable.
        Events.onLevelLoad -= HandleOnLevelLoad;
    }
    void HandleOnLevelLoad()
    {
    }
    void Awake()
    {

        instance = this;

    }
    void Start()
    {
    }

    public void StartGameAfter()
    {
         // Invoke finds StartAfter by its name string, so renaming that method silently stops the
         // game from starting.
         Invoke("StartAfter", 1f);
    }
    public void StartAfter()
    {
        bool BoosterLevel = false;
        int selectedBoosterId=0;

        // The booster branch is entered only on the levels at unlock indices 0 or 2, or when the
        // selected booster is neither 0 nor 2.
        if ((currentLevel.levelNumber == meBoostersController.instance.boosterUnlockLevel[0] || currentLevel.levelNumber == meBoostersController.instance.boosterUnlockLevel[2])|| (UIRoot.root.preLevelSelect.selectedBooster!=0&& UIRoot.root.preLevelSelect.selectedBooster != 2))
        {
            if (meCuisineController.instance.selectedCuisineController.cuisineId == 1)
            {

                // Index 1 is skipped. A match needs the level number at index x, an unused flag
                // (PlayerPrefs "Booster"+(x+1) equal to 0) and the selected booster equal to x+1.
                // For example, x = 2 needs key "Booster3" to be 0 and selectedBooster 3, which
                // loads "Booster3".
                for (int x = 0; x < meBoostersController.instance.boosterUnlockLevel.Length; x++)
                {
                    if (x==1)
                    {
                        continue;
                    }
                    if (currentLevel.levelNumber == meBoostersController.instance.boosterUnlockLevel[x])
                    {

                        if (PlayerPrefs.GetInt("Booster"+(x+1))==0&&UIRoot.root.preLevelSelect.selectedBooster==(x+1))
                        {
                            BoosterLevel = true;
                            selectedBoosterId = x + 1;
                            break;
                        }

                    }

                }

            }

        }

        if (BoosterLevel)
        {
            LoadBoosterLevel("Booster"+(selectedBoosterId));
        }
        else
            meCustomerController.instance.InitNDStart(currentLevel.levelCustomer, currentLevel.levelNumber);
    }

    public void InitDictionary()
    {
        InitFoodDictionary();
    }

    void InitFoodDictionary()
    {
    }
    public void Init()
    {
        Initialize();
    }
    public void InitLoad()
    {
        // A stored value of 0 or less, as on a first run when the key is missing, is replaced by 1
        // and then read back, so loading starts at level 1.
        CurrentLevel = PlayerPrefs.GetInt("CurrentLevel");

        if (CurrentLevel <= 0)
            PlayerPrefs.SetInt("CurrentLevel", 1);
        CurrentLevel = PlayerPrefs.GetInt("CurrentLevel");

        StartCoroutine(LoadLevel(CurrentLevel));

        // When the level comes from the asset bundle, StartCoroutine returns at the first wait, so
        // ResetStations runs before currentLevel is replaced.
        meCuisineController.instance.selectedCuisineController.ResetStations();
    }

    public void InitLoad(int level)
    {
        StartCoroutine(LoadLevel(level));

        meCuisineController.instance.selectedCuisineController.ResetStations();
    }
    public void LoadLevelData(int level)
    {

        LoadLevel_UI(level);

    }

    /// <summary>
    /// Sets the same static field as Awake, so getInstance returns whichever of the two ran last.
    /// </summary>
    public static LevelConfigure Initialize()
    {
        instance = FindObjectOfType<LevelConfigure>();

        return instance;
    }
    public static LevelConfigure getInstance
    {
        get { return instance; }
    }

    /// <summary>
    /// Gets the 1-star coins value.
    /// </summary>
    /// <value>The one star coins value.</value>
    public int OneStarCoinsValue
    {
        get
        {
            return currentLevel.coinsRequiredForStars[0];
        }
    }

    /// <summary>
    /// Gets the 2-star coins value.
    /// </summary>
    /// <value>The two star coins value.</value>
    public int TwoStarCoinsValue
    {
        get
        {
            return currentLevel.coinsRequiredForStars[1];
        }
    }

    /// <summary>
    /// Gets the 3-star coins value.
    /// </summary>
    /// <value>The three star coins value.</value>
    public int ThreeStarCoinsValue
    {
        get
        {
            return currentLevel.coinsRequiredForStars[2];
        }
    }
    

   

    /// <summary>
    /// For example, level 5 with CurrentCuisineIndex 2 loads "level5.json" from bundle
    /// "cuisine2/config" unless remote text for level 5 exists. Remote text of 10 characters or
    /// fewer falls back to that same bundle file.
    /// </summary>
    IEnumerator LoadLevel(int level)
    {
        Level lvl = new Level();
        
        if(IsRemoteConfigDataAvailable(level))
        {
            string LevelDataFromREmote =   GetCurrentlevelData(level);
            if (LevelDataFromREmote.Length>10)
            {
                Debug.LogError("levelconfig Remote Data available for LEvle :>" + level);
                lvl = JsonUtility.FromJson<Level>(LevelDataFromREmote);
            }
            else
            {
		        var assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest ("level"+level+".json", typeof(TextAsset), "cuisine"+UIWorldMap.CurrentCuisineIndex+"/config");

		        yield return new WaitUntil(() => {

			   bool isAssetsLoaded = true;
			   return  assetRequest.isAssetsLoaded == isAssetsLoaded;
		        });
		        TextAsset tst = (TextAsset)assetRequest.loadedAsset;

		        lvl = JsonUtility.FromJson<Level>(tst.ToString());
            }
        }
        else
        {
            var assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest ("level"+level+".json", typeof(TextAsset), "cuisine"+UIWorldMap.CurrentCuisineIndex+"/config");

            yield return new WaitUntil(() => {

               bool isAssetsLoaded = true;
               return  assetRequest.isAssetsLoaded == isAssetsLoaded;
            });
            TextAsset tst = (TextAsset)assetRequest.loadedAsset;

		    lvl = JsonUtility.FromJson<Level>(tst.ToString());
        }
		// Both paths end here, so currentLevel is swapped in one step and the HUD is shown only
		// after a level has been parsed.
		currentLevel = lvl;

        UIRoot.root.hud.Show();
        

        yield return null;

    }

    public void LoadBoosterLevel(string boosterName)
    {
        Level lvl = new Level();
        
        StartCoroutine(LoadBoosterLevelFromAssetbundle(boosterName));

    }
    /// <summary>
    /// Booster levels are parsed into currentBoosterLevel and leave currentLevel alone. Customers
    /// come from the booster data, but the level number passed on stays the main level's.
    /// </summary>
    IEnumerator LoadBoosterLevelFromAssetbundle(string boosterName)
    {
        var assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest(boosterName + ".json", typeof(TextAsset), "cuisine"+UIWorldMap.CurrentCuisineIndex+"/config");
        yield return assetRequest;
        TextAsset tst = (TextAsset)assetRequest.loadedAsset;
        currentBoosterLevel= JsonUtility.FromJson<Level>(tst.ToString());
        meCustomerController.instance.InitNDStart(currentBoosterLevel.levelCustomer, currentLevel.levelNumber);
    }

    /// <summary>
    /// Like LoadLevel, but it does not show the HUD. It replaces currentLevel at once when remote
    /// text is used, and only after the bundle load finishes otherwise.
    /// </summary>
    public void LoadLevel_UI(int level)
    {


        Level lvl = new Level();


        if (IsRemoteConfigDataAvailable(level))
        {
            string LevelDataFromREmote = GetCurrentlevelData(level);
            if (LevelDataFromREmote.Length > 10 && LevelDataFromREmote != null)
            {
                lvl = JsonUtility.FromJson<Level>(LevelDataFromREmote);
                currentLevel = lvl;
            }
            else
            {
                StartCoroutine(LoadAssetRequest("level" + level + ".json"));
                

            }
        }
        else
        {
            StartCoroutine(LoadAssetRequest("level" + level + ".json"));

        }

    }

    IEnumerator LoadAssetRequest(string levelName)
    {
        var assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest(levelName, typeof(TextAsset), "cuisine" + UIWorldMap.CurrentCuisineIndex + "/config");

        yield return new WaitUntil(() => {

            bool isAssetsLoaded = true;
            return assetRequest.isAssetsLoaded == isAssetsLoaded;
        });
        TextAsset tst = (TextAsset)assetRequest.loadedAsset;

        currentLevel = JsonUtility.FromJson<Level>(tst.ToString());

    }



    /// <summary>
    /// Replaces currentLevel with whatever XMLTransport.Load returns for the given string.
    /// </summary>
    public void LoadDefaultLevel(string level)
    {
        Level lvl = new Level();

        lvl = XMLTransport.Load<Level>(level);




        currentLevel = lvl;

    }

    public bool IsRemoteConfigDataAvailable(int levelNumber)
    {
        bool isRemoteLevelInfoAvailable = false;
        try
        {
            // Reports true only when remote level data exists, at least one level list is
            // non-empty and LevelNumsToDownload contains the level number as a string, such as
            // "12" for level 12. Any exception gives false.
            if (meFireRemote.meFireremote.LevelDataToDownload.Count > 0)
            {
                if (meFireRemote.meFireremote.LevelNumsToDownload.Count > 0 || meFireRemote.meFireremote.levelsTOdownload.Length > 0)
                {
                    Debug.Log(" ## mefireRemote Size of LevelNumsToDownload" + meFireRemote.meFireremote.LevelNumsToDownload.Count);
                    Debug.Log(" ## mefireRemote Size of LevelDataToDownload" + meFireRemote.meFireremote.LevelDataToDownload.Count);
                    Debug.Log(" ## mefireRemote Size of levelsTOdownload" + meFireRemote.meFireremote.levelsTOdownload.Length);

                    for (int i = 0; i < meFireRemote.meFireremote.LevelNumsToDownload.Count; i++)
                    {
                        if (meFireRemote.meFireremote.LevelNumsToDownload[i].Equals(levelNumber.ToString()))
                        {
                            Debug.Log("$$$$$$$$ meFireRemote lEVL inFO pressent");
                            isRemoteLevelInfoAvailable = true;
                            break;
                        }
                    }
                }
            }

            Debug.Log("$$$$$$$$ IsChestRewardAvailable::" + isRemoteLevelInfoAvailable);
            return isRemoteLevelInfoAvailable;
        }
        catch
        {
            Debug.Log("meFireRemote error in level selection");
            return false;
        }

    }
    public string GetCurrentlevelData(int levelNoForRemote)
    {
        try
        {
            if (meFireRemote.meFireremote.LevelDataToDownload.Count > 0)
            {
                for (int i = 0; i < meFireRemote.meFireremote.LevelDataToDownload.Count; i++)
                {
                    // The search matches on a JSON prefix, so level 3 matches text starting
                    // {"levelNumber":3,"customerpatience" but not level 30, because the comma must
                    // follow the number.
                    if (meFireRemote.meFireremote.LevelDataToDownload[i].Contains("{\"levelNumber\":" + levelNoForRemote.ToString() + ",\"customerpatience\""))
                    {
                        return meFireRemote.meFireremote.LevelDataToDownload[i];
                    }
                }
                // An empty string means no entry was found. LoadLevel and LoadLevel_UI then fail
                // their length check and load from the asset bundle.
                return string.Empty;
            }
            Debug.LogError("meFireRemote Empty LEvel data");
            return string.Empty;
        }
        catch
        {
            Debug.LogError("meFireRemote ERROR in LEvel data");
            return string.Empty;
        }
    }
}
