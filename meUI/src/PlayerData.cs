/*
 * Serializable save record for one player, holding progress, currency, per-cuisine stacks, decore
 * event state and ad and IAP counters, plus static helpers that build per-cuisine resource paths.
 * A few flags (server URL, cuisine unlocks, rate-us) are read and written straight through
 * PlayerPrefs, so they persist apart from however this object is saved. Init fills first-run
 * defaults only while userID is still empty and then calls verifyCuisineStack. verifyCuisineStack
 * appends a CuisineStack for each newly unlocked cuisine in ID order and marks the game
 * controller's data as loaded. createNewCuisineStack appends one stack on demand and refreshes the
 * world map's unlocked data.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

[System.Serializable]
public class PlayerData
{
    public int lastlevelplayed = 1;
    public int lastCuisineplayed = 1;
    public int fileID;

    /// <summary>
    /// An empty userID marks a record Init has not yet set up; Init replaces it with the device
    /// identifier, after which Init does nothing on later calls.
    /// </summary>
    public string userID = string.Empty;
    public System.DateTime lastLaunchTime = System.DateTime.UtcNow;
    public System.Collections.Generic.List<DecoreStateData> decoreEventStates = new System.Collections.Generic.List<DecoreStateData>();

    /// <summary>
    /// Path helpers concatenate the ID into a folder path, e.g. cuisineID 2 gives
    /// "cuisine2/geometry"; the ID is not checked against known cuisines.
    /// </summary>
    public static string CurrentCuisineGeometryPath(int cuisineID)
    {
        return "cuisine" + cuisineID + "/geometry";
    }

    public static string CurrentCuisineMarketPath(int cuisineID)
    {
        return "cuisine" + cuisineID + "/market";
    }
    public static string CurrentCuisineDecorePath(int cuisineID)
    {
        return "cuisine" + cuisineID + "/decore";
    }

    public static string CurrentCuisineConfigPath(int cuisineID)
    {
        return "cuisine" + cuisineID + "/config";
    }

    public static string CurrentCuisineSoundsPath(int cuisineID)
    {
        return "cuisine" + cuisineID + "/sounds";
    }

    public static string MasterPath
    {
        get { return "master"; }
    }

    /// <summary>
    /// Kept in PlayerPrefs, not in this record; an unset key reads back as an empty string.
    /// </summary>
    public static string GetCuisineURL
    {
        get { return PlayerPrefs.GetString("Cuisine_Server_URL_"); }
        set { PlayerPrefs.SetString("Cuisine_Server_URL_", value); }
    }

    public meCurrency playerCurrencyStack;
    public meCuisineStatsData playerStatsData;
    /// <summary>
    /// Cuisine 1 counts as unlocked without any stored key; for any other index an unset key reads
    /// as 0 and therefore as locked.
    /// </summary>
    public bool GetCuisineUnlockStatus(int cuisineIndex)
    {
        if (cuisineIndex == 1)
            return true;

        return PlayerPrefs.GetInt("Cuisine_Unlock_Status_" + cuisineIndex) == 1;
    }

    /// <summary>
    /// Stores 1 or 0 in the key GetCuisineUnlockStatus reads, outside this serialized record.
    /// </summary>
    public void SetCuisineUnlockStatus(int cuisineIndex, bool val)
    {
        PlayerPrefs.SetInt("Cuisine_Unlock_Status_" + cuisineIndex, val ? 1 : 0);
    }

    public int RateUsStatus
    {
        // An unset key reads as 0.
        get { return PlayerPrefs.GetInt("Rate_Us_Status"); }
        set { PlayerPrefs.SetInt("Rate_Us_Status", value); }
    }

    public bool FirstIAP;
    public float UserLifeTimeSpent;
    public int IAPRepeatCount;
    public TotalStars total_stars;
    public ClaimButton claimbutton;
    public BoostersUnlocked boostersunlocked;
    public BoostersCount boosterscount;
    public CompletedLevel completedlevel;
    public CurrentLevel currentlevel;
    public List<CuisineStack> cuisineStack;
    public AudioSettings audioSettings;
    public List<string> decoreEventNames;
    public int xpLevel;
    public int firstXpLevelUp;
    public int[] taskCompletedPercent;
    public bool newUnlockNotificationMarket;
    public bool newUnlockNotificationDecore;
    public List<ShopTimerData> IAPShopTimerData;
    public int Cuisine2Unlocked;
    public int currentShopGemsCollectionCount;
    public int sumVideoAdSuccess; 		//sum of total rv success
    public int sumVideoAdRequested;   	//sum of total rv requested
    public int sessionNumber;			//session count

    public System.DateTime gameInstalledAtTime;		//time at which the game was installed
    public int DaysFromInstall;			//day between installation day and play day
    public int ActiveDay;
    public bool gameMusicStatus;
    public bool gameAudioStatus;

    public List<bool> rewardCheck;
    public void Init()
    {
        if (userID == string.Empty)
        {
            userID = SystemInfo.deviceUniqueIdentifier;

            FirstIAP = false;
            IAPShopTimerData = new List<ShopTimerData>();
            // Needs meIAPData.iapDaTa to be ready when Init runs; one timer entry is made per
            // product, matched by productId and starting at step 0.
            for (int i = 0; i < meIAPData.iapDaTa.allProduct.products.Count; i++)
            {
                ShopTimerData shopTimerData = new ShopTimerData();
                shopTimerData.ID = meIAPData.iapDaTa.allProduct.products[i].productId;
                shopTimerData.TimerStepCount = 0;
                IAPShopTimerData.Add(shopTimerData);
            }

            // Five entries, all starting at zero.
            taskCompletedPercent = new int[5];
            newUnlockNotificationMarket = false;

            verifyCuisineStack();
            // Reserves list capacity from the length of the xp value table, or 39 when that table
            // is empty.
            if (meGameController.getInstance.xpValues.xpValues.Length > 0)
            {
                rewardCheck = new List<bool>(meGameController.getInstance.xpValues.xpValues.Length);
            }
            else
            {
                rewardCheck = new List<bool>(39);
            }
        }
    }

    /// <summary>
    /// Appends stacks starting from the current count, so entry i holds cuisine i+1. Example: with
    /// one stored entry, TotalCuisines 3, cuisine 2 unlocked and cuisine 3 locked, it adds a stack
    /// for cuisine 2 and stops.
    /// </summary>
    public void verifyCuisineStack()
    {
        if (cuisineStack == null)
        {
            cuisineStack = new List<CuisineStack>();
            Debug.Log("..............................................stack is null");
        }
        
        int index = cuisineStack.Count;
        for (int i = index; i < meGameController.getInstance.TotalCuisines; i++)
        {
            // A locked cuisine ends the loop, so list index and cuisine ID stay in step.
            if(meGameController.playerData.GetCuisineUnlockStatus(i + 1))
            {
                Debug.Log ("..........................verifying.............................." + meGameController.getInstance.TotalCuisines + index);
                // These lists are created only when missing, so names or states already stored
                // are kept.
                if (decoreEventNames == null)
                    decoreEventNames = new List<string>();
                if (decoreEventStates == null)
                    decoreEventStates = new List<DecoreStateData>();
                CuisineStack cuisineItemPrefab = new CuisineStack();
                decoreStatsData decoreitemPrefab = new decoreStatsData();
                cuisineItemPrefab.Init(i+1);
                cuisineItemPrefab.SetDefault(i+1);
                cuisineStack.Add(cuisineItemPrefab);
            }
            else
                break;
        }
        // Set after the loop on every call, whether or not any stack was added.
        meGameController.isDataLoaded = true;
    }

    /// <summary>
    /// Appends one stack for the given ID without checking order or an existing entry, so each ID
    /// should be passed once; cuisineStack must already exist, as Init or verifyCuisineStack leave
    /// it.
    /// </summary>
    public void createNewCuisineStack(int cuisineID)
    {
     
            if (decoreEventNames == null)
                decoreEventNames = new List<string>();
            CuisineStack cuisineItemPrefab = new CuisineStack();
            decoreStatsData decoreitemPrefab = new decoreStatsData();
            cuisineItemPrefab.Init(cuisineID);
            cuisineItemPrefab.SetDefault(cuisineID);
            cuisineStack.Add(cuisineItemPrefab);

        UIRoot.root.worldmap.setUnlockedDictionaryData(cuisineID);
     
        }
}
/// <summary>
/// Pairs an event name with whether it is done; PlayerData keeps these in decoreEventStates.
/// </summary>
[System.Serializable]

public class DecoreStateData
{
    public string eventName;
    public bool isDone;
}
