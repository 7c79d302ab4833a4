/*
 * Configures one kitchen station for the current cuisine. It resolves the upgrade level and unlock
 * state, loads that level's tuning into defaultParam, and then locks or unlocks each slot and
 * shows the matching automation objects. Init runs on every enable and ends by reaching SetSlots
 * through OnStationUpgradeDone; Start also schedules SetSlots 0.1 seconds later. Stations that
 * begin cooking register through StartProcessingtimer, and a single coroutine counts elapsed time
 * while any registered station remains. meStationUpgradeParam holds the per-level data read from
 * the cuisine's station list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Tuning for one upgrade level of one station; the constructor creates upgradeCost so that new
/// instances start with a non-null cost.
/// </summary>
[Serializable]
public class meStationUpgradeParam
{
    public int cuisineID;
    public int stationsID;
    public int upgradeLevel;
    public int unlockedSlots;
    public float cookingTime;
    public float tutCookingTime;
    public float burningTime;
    public int xpGainOnUpgrade;
    public int unlocksAt;
    public meCurrency upgradeCost;
    public meStationUpgradeParam()
    {
        upgradeCost = new meCurrency();
    }
}

/// <summary>
/// A set of automation objects; in generic mode SetSlots activates only the set whose list index
/// equals the upgrade level.
/// </summary>
[Serializable]
public class genericAutomationSystems
{
    public meAutomation[] automation;
}



public class meStaionController : MonoBehaviour
{
    public static meStaionController instance;

    /// <summary>
    /// Filled from the cuisine station data for the current upgrade level; its unlockedSlots value
    /// decides how many slots SetSlots opens.
    /// </summary>
    public meStationUpgradeParam defaultParam;
    public string stationName;
    public int stationID;
    public Audios clips;
    public List<meStationUpgradeParam> upgrades;
    public GameObject[] slots;
    private int upgLevel;
    private int unlockLevel;
    public bool isUnlocked;


    [Space(10)]
    [Header("UpgradeAssets")]
    public Sprite[] upgradeAssets;
    public Sprite[] upgradeOpenState;

    #region Automated_System
    public meAutomation[] automation;
    public bool userGenericAutomation;
    public List<genericAutomationSystems> generic_automation;
    public SpriteRenderer genericSlotsImage;
    #endregion Automated_System

    public  bool dontgetUpgradeAssets;

    public float processTime;
    public bool isAutomaticMachine;
    public List<GameObject> ProcessingStations;
    public Coroutine ProcesstimerCoroutine;
    public float processingTime;
    public bool isAnyStationProcessing;

    // Start is called before the first frame update
    void Start()
    {
        // SetSlots runs again 0.1 seconds later, after the Init from the first OnEnable, and the
        // list is then replaced with an empty one.
        instance = this;
        Invoke("SetSlots", 0.1f);
        ProcessingStations = new List<GameObject>();
    }

    private void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        upgLevel = meGameController.getInstance.getUpgradeLevel(type: UpgradeCardType.ApplianceUpgrade, ID: stationID);
        unlockLevel = meCuisineController.instance.selectedCuisineController.getUnlockLevel(type: UpgradeCardType.ApplianceUpgrade, id: stationID);

        // Stops any stored timer and resets the processing state, so that re-enabling starts with
        // no registered stations.
        if (ProcesstimerCoroutine != null)
        {
            StopCoroutine(ProcesstimerCoroutine);
        }
        else StopCoroutine(ProcessingTimer());

        isAnyStationProcessing=false;
        ProcesstimerCoroutine = null;
        processingTime = 0;
        ProcessingStations.Clear();
        // The process time is always read from the first entry of the cuisine's GameOffers.
        processTime = meCuisineController.instance.cuisineData.GameOffers[0].processTime;

        // Automatic machines count as unlocked regardless of level. Other stations need the unlock
        // level reached and no longer flagged as new.
        if (isAutomaticMachine == false)
        {
            if ((meGameController.getInstance.getTotalUnlockedLevels() >= unlockLevel && !meGameController.getInstance.getNewLevelState(unlockLevel)))
            {
                isUnlocked = true;
            }
            else
            {
                isUnlocked = false;
            }
        }
        else
        {
            isUnlocked = true;
        }
        meAutomation atmSystem = GetComponent<meAutomation>();
        if (atmSystem != null)
        {
            // upgLevel indexes the sprite arrays directly, so each array needs an entry for every
            // reachable level.
            if (upgradeAssets.Length > 0)
            {
                atmSystem.ImageHolder.sprite = upgradeAssets[upgLevel];
            }
            if (upgradeAssets.Length > 0)
            {
                atmSystem.closedState = upgradeAssets[upgLevel];
            }
            if (upgradeOpenState.Length > 0)
            {
                atmSystem.openState = upgradeOpenState[upgLevel];
                // The open sprite is applied at once only during play.
                if (meGameController.instance.gameState == meGameController.GameState.Playing )
                {
                    atmSystem.setDefaultOpen();
                }
            }
        }
        // Passes this station's own ID, so the ID check inside always succeeds and both
        // defaultParam and the slots are refreshed.
        OnStationUpgradeDone(stationID);
    }

    /// <summary>
    /// Every call adds the station, even one already listed; only a call made while the station is
    /// idle starts the timer coroutine.
    /// </summary>
    public void StartProcessingtimer(GameObject Station)
    {
        ProcessingStations.Add(Station);
        if(isAnyStationProcessing == false)
        {
            isAnyStationProcessing = true;
            if (ProcesstimerCoroutine != null)
            {
                StopCoroutine(ProcesstimerCoroutine);
                ProcesstimerCoroutine = null;
            }
            else StopCoroutine(ProcessingTimer());
            ProcesstimerCoroutine = StartCoroutine(ProcessingTimer());
        }
    }
    /// <summary>
    /// Counts seconds from zero while the list is non-empty and then marks the station idle. The
    /// loop ends only when ProcessingStations becomes empty, and Init's Clear is the only removal
    /// in this class.
    /// </summary>
    IEnumerator ProcessingTimer()
    {
        processingTime = 0;
        while(ProcessingStations.Count > 0)
        {
            processingTime += Time.deltaTime;
            yield return null;
        }
        isAnyStationProcessing = false;
        yield return null;
    }
    private void OnDisable()
    {
       
    }

    private void OnStationUpgradeDone(int stationID)
    {
        if (this.stationID == stationID)
        {
            // If several entries share the ID, the last one wins, and _uLevel must be a valid
            // index into that entry's upgrades.
            for (int i = 0; i < meCuisineController.instance.CuisineData.stations.Count; i++)
            {
                if (meCuisineController.instance.CuisineData.stations[i].ID == stationID)
                {
                    int _uLevel = meGameController.getInstance.getUpgradeLevel(type: UpgradeCardType.ApplianceUpgrade, ID: stationID);
                    defaultParam = meCuisineController.instance.CuisineData.stations[i].upgrades[_uLevel];
                }
            }
            SetSlots();
        }
    }

    /// <summary>
    /// Does nothing for automatic machines. Each slot is handled by the first component found, in
    /// the order container, station, warming.
    /// </summary>
    void SetSlots()
    {
        if (isAutomaticMachine == false)
        {
            for (int i = 0; i < slots.Length; i++)
            {
                meContainer container = slots[i].GetComponent<meContainer>();
                meStation station = slots[i].GetComponent<meStation>();
                meWarming warming = slots[i].GetComponent<meWarming>();
                if (container != null)
                {
                    // Inactive containers are skipped entirely and keep their previous IDs and
                    // lock state.
                    if (container.gameObject.activeInHierarchy)
                    {
                        container.StationID = stationID;
                        container.SlotID = i;

                        if (isUnlocked)
                        {
                            // With unlockedSlots set to 2, slots 0 and 1 get Lock(true) and every
                            // later slot gets Lock(false); when the station is locked, every slot
                            // gets Lock(false).
                            container.lockObject.SetActive(true);
                            if (i <= (defaultParam.unlockedSlots - 1))
                            {
                                container.Lock(true);
                            }
                            else
                            {
                                container.Lock(false);
                            }
                        }
                        else
                        {
                            container.Lock(false);
                        }
                    }
                }
                else if (station != null)
                {
                    if (isUnlocked)
                    {
                        // Station lock objects are null-checked here, while container and warming
                        // lock objects are used directly.
                        if (station.lockObject != null)
                        {
                            station.lockObject.SetActive(true);
                        }
                        if (i <= (defaultParam.unlockedSlots - 1))
                        {
                            station.Lock(true);
                        }
                        else
                        {
                            station.Lock(false);
                        }                        

                        if ((upgradeAssets.Length > 0 && station.lockObject != null))
                        {
                            station.lockObject.GetComponent<SpriteRenderer>().sprite = upgradeAssets[upgLevel];
                        }

                    }
                    else
                    {
                        station.Lock(false);
                    }
                }

                // For Warming
                else if (warming != null)
                {
                    // Each warming slot's held object is cleared on every SetSlots call, before
                    // any lock handling.
                    warming.ObjectHolder = null;
                    if (isUnlocked)
                    {

                        // for analytics
                        if (stationName == "Warming")
                        {
                            // The hot plate analytics event fires only while this PlayerPrefs flag
                            // is 0, and the flag is set to 1 right after it fires.
                            int isFirstTime = PlayerPrefs.GetInt("is_HotPlate_Unlocked");

                            if (isFirstTime == 0)
                            {
                                meAnalyticsManager.instance.SetFTUE_HotPlate_Unlocked_Event();
                                PlayerPrefs.SetInt("is_HotPlate_Unlocked", 1);
                            }
                        }
                        // analytics 
                        warming.lockObject.SetActive(true);
                        if (i <= (defaultParam.unlockedSlots - 1))
                        {
                            warming.Lock(true);
                        }
                        else
                        {
                            warming.Lock(false);
                        }
                        if (upgradeAssets.Length > 0)
                        {
                            warming.lockObject.GetComponent<SpriteRenderer>().sprite = upgradeAssets[upgLevel];
                        }
                    }
                    else
                    {
                        warming.Lock(false);
                    }
                }
            }
            if (userGenericAutomation == false)
            {
                // An empty inspector array is filled with the active meAutomation components on
                // this object and its children.
                if (automation.Length == 0)
                {
                    automation = transform.GetComponentsInChildren<meAutomation>();
                }
                if (automation.Length > 0)
                {
                    for (int i = 0; i < automation.Length; i++)
                    {
                        // The first unlockedSlots automation objects are shown with their slot
                        // image and the rest are hidden. All of them receive the slot count and
                        // the upgrade level.
                        if (i < defaultParam.unlockedSlots)
                        {
                            automation[i].gameObject.SetActive(true);

                            if (automation[i].SlotsImage != null)
                            {
                                automation[i].SlotsImage.enabled = true;

                                if (upgradeAssets.Length > 0)
                                {
                                    automation[i].SlotsImage.sprite =  upgradeAssets[upgLevel];
                                }
                            }

                        }
                        else
                        {
                            if (automation[i].SlotsImage != null)
                            {
                                automation[i].SlotsImage.enabled = false;
                            }
                            automation[i].gameObject.SetActive(false);
                        }
                        automation[i].unlockedSlots = defaultParam.unlockedSlots;




                       
                        // The body sprite follows the station's unlock state, independently of the
                        // per-slot visibility above.
                        if (isUnlocked)
                        {
                            if (automation[i].ImageHolder != null)
                            {
                                automation[i].ImageHolder.enabled = true;
                            }
                        }
                        else
                        {
                            if (automation[i].ImageHolder != null)
                            {
                                automation[i].ImageHolder.enabled = false;
                            }
                        }
                        automation[i].CurrentItemLevel = upgLevel;
                    }
                }
            }
            else
            {
                if (genericSlotsImage != null)
                {
                    genericSlotsImage.enabled = true;
                    if (upgradeAssets.Length > 0)
                    {
                        genericSlotsImage.sprite = upgradeAssets[upgLevel];
                    }
                }
                // Only the group whose index equals upgLevel stays active; with upgLevel 2, group
                // 2 is shown and every other group hidden. Hidden objects get unlockedSlots 1, and
                // the active group gets it only when genericSlotsImage exists.
                for (int i = 0; i < generic_automation.Count; i++)
                {
                    for (int j = 0; j < generic_automation[i].automation.Length; j++)
                    {
                        if (generic_automation[i].automation.Length > 0)
                        {
                            if (upgLevel == i)
                            {
                                generic_automation[i].automation[j].gameObject.SetActive(true);
                                if (genericSlotsImage != null)
                                {
                                    generic_automation[i].automation[j].unlockedSlots = 1;
                                }
                            }
                            else
                            {
                                generic_automation[i].automation[j].gameObject.SetActive(false);
                                generic_automation[i].automation[j].unlockedSlots = 1;
                            }
                        }
                    }
                }
            }
            // A meAutomation on the station object itself has its collider switched on or off with
            // the unlock state.
            meAutomation atmSystem = GetComponent<meAutomation>();
            if (atmSystem != null)
            {
                if (isUnlocked)
                {
                    atmSystem.Collider_Operation(true);
                }
                else
                {
                    atmSystem.Collider_Operation(false);
                }
            }
        }
    }

}
