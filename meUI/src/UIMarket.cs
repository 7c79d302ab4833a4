/*
 * Runs the market screen, where the player spends coins and gems to upgrade the food items and
 * kitchen appliances of the selected cuisine. Awake calls Init, which takes the cuisine's upgrade
 * tables and schedules the loaders; these fill, sort and re-parent the food and appliance card
 * lists, and UnlockConditions then locks, unlocks and tags each card by player level. ToggleTab
 * and toggleSelect switch panels and pick a card, and a tapped card passes through SelectedCard,
 * UpdateDetails and SetCoinsGemsPosition to fill the detail panel. UpdateCard charges the
 * balances, and GetUpdateDetails moves a card to its next-level costs and updates the cuisine's
 * progress percentages. For cuisine 1, a timed Automatic Machine offer is tracked by a PlayerPrefs
 * status, a meTimer polled once a second, and the purchase, rejection and expiry handlers. Most
 * methods share activeCard, prevCard, upgType and the isInit and Loading flags, so the order in
 * which they run matters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Market screen component. Awake registers it as UIRoot.root.marketData, which is how other
/// scripts, and UnlockPrem and UnlockStartingSlots below, reach this instance and its upgType.
/// </summary>
public class UIMarket : UIBaseProperty
{

    /// <summary>
    /// Holds the detail panel widgets, tab buttons and both card panels. Almost every method here
    /// writes to it, and Init takes both ScrollRects from its foodPanel_ref and equipments_ref
    /// objects.
    /// </summary>
    public MarketProperties marketProperties;
    /// <summary>
    /// Card shown in the detail panel and the target of UpdateCard, GetUpdateDetails, UnlockPrem
    /// and the toggle handlers. UnlockConditions and PurchasedAMFromPopup also reassign it, so
    /// after those run it may point to a card the player never tapped.
    /// </summary>
    public UIUpgradeCard activeCard;
    /// <summary>
    /// Card whose Highlighter was last turned on. Each selection path compares it with the new card
    /// and turns its highlight off, so one highlighter stays lit.
    /// </summary>
    public UIUpgradeCard prevCard;
    /// <summary>
    /// Card type of the visible tab. ToggleTab sets it, and UnlockConditions overwrites it in its
    /// loops, ending on FoodUpgrade whenever any food card exists. UpdateDetails, UpdateCard
    /// analytics and the unlock helpers branch on it.
    /// </summary>
    public UpgradeCardType upgType;
    public UpgradePanel upgPanel;

    #region cards arr
    /// <summary>
    /// Fixed per-type card arrays, used by GetArryforType, FindAndUpdateID and LoadTheseAppliances.
    /// The card lists further down are the ones the loaders fill. They stay serialized but are
    /// hidden in the Inspector.
    /// </summary>
    [HideInInspector]
    public UIUpgradeCard[] AppliancesCards;
    [HideInInspector]
    public UIUpgradeCard[] FoodCards;
    [HideInInspector]
    public UIUpgradeCard[] DecorCards;
    #endregion
    #region unlock 
    /// <summary>
    /// Set to true in LoadTheseAppliances when any card accepts its appliance data. It is not reset
    /// there.
    /// </summary>
    bool isAnyApplianceAvailable;
    bool isAnyFoodAvailable;
    bool isAnyDecorAvailable;
    bool isJustOpened;
    /// <summary>
    /// True from Awake until the first UnlockConditions pass ends, and toggleSelect also clears it.
    /// While it is set, ToggleTab skips toggleSelect, UnlockConditions does not switch tabs, and
    /// GetUpdateDetails does not recompute the XP level.
    /// </summary>
    bool isInit;
    /// <summary>
    /// Short-lived flags inside toggleSelect. Each is set when a new card is found outside the
    /// first load, lets one setNewTagMarket call through, and is cleared right after.
    /// </summary>
    bool isFoodTabSeen;
    bool isAppTabSeen;
    /// <summary>
    /// Recomputed on every UnlockConditions pass. toggleSelect reads it to keep the market
    /// notification on while an appliance unlock is still unseen.
    /// </summary>
    bool isAnyNewApplianceUnlocked;

    #endregion
    IngData ingData;
    /// <summary>
    /// Init replaces the Inspector value with the ScrollRect found on
    /// marketProperties.foodPanel_ref, and equipmentsScroll is replaced the same way.
    /// </summary>
    public ScrollRect foodScroll;
    public Text coinsText;
    #region Upgrade and Gainonupgrade bar
    public ScrollRect equipmentsScroll;
    /// <summary>
    /// Food upgrade table of the selected cuisine, one entry per item with its ordered upgrade
    /// steps. Init takes it from cuisineData, and the loaders, GetUpdateDetails and UpdateDetails
    /// index it by a card's position.
    /// </summary>
    List<ItemUpgradeStatus> itemStatus;
    /// <summary>
    /// Appliance upgrade table of the selected cuisine, indexed like itemStatus but for stations.
    /// Each step carries cost, XP gain, slots and cooking time.
    /// </summary>
    List<StationUpgradeStatus> stations;
    /// <summary>
    /// Only element 0 is ever read, by Show, the loaders, the purchase handlers and UpdateDetails,
    /// so the list must hold at least one offer.
    /// </summary>
    public List<Offers> gameOffers;
    /// <summary>
    /// Food cards. LoadFoodItems and sortFoodCards replace this list with one sorted by unlock
    /// level, and UnlockConditions, toggleSelect and getKitchenPercent loop over it.
    /// </summary>
    public List<UIUpgradeCard> foodCard;
    /// <summary>
    /// Appliance cards. LoadEquipments_Items may append the offer card before sorting, so this list
    /// can hold one more card than stations.
    /// </summary>
    public List<UIUpgradeCard> applianceCard;
    /// <summary>
    /// Candidate cards for the timed offer. getOfferCard picks one by name, and
    /// LoadEquipments_Items moves it into applianceCard.
    /// </summary>
    public List<UIUpgradeCard> offerCard;
    #endregion

    #region NortherFoodCards
    #endregion

    #region Offers
    #endregion 

    #region lastupgrade
    /// <summary>
    /// Sum of every food coin gain above the base level, built by getTotalParameters. It is the
    /// denominator of dishPricePercent in GetUpdateDetails.
    /// </summary>
    public int totalgainOnupgrade;
    /// <summary>
    /// Sum of every station cooking time above the base level, built by getTotalParameters. It is
    /// the denominator of cookingTimePercent in GetUpdateDetails.
    /// </summary>
    public float totalTimeDecKitchen;

    #endregion
    #region Animators    
    /// <summary>
    /// Button animators. The click handlers below only fire their ButtonTap trigger, and
    /// FoodIconAnim's FoodPop bool is cleared after each purchase.
    /// </summary>
    public Animator decoreButton;
    public Animator LevelSelectionButton;
    public Animator FoodIconAnim;
    public Animator upgradeButton;

    public Animator HomeButtonAnim;
    /// <summary>
    /// Parent of the bottom button row. Awake scales and moves it by screen aspect.
    /// </summary>
    public GameObject ButtonsRoot;
    #endregion
    /// <summary>
    /// Level label on the detail panel. Purchase paths write Level 1 or Level 2 into it and blank
    /// it from level 2 on.
    /// </summary>
    public Text textUpgradeLevel;
    public Vector3 localposGemMoved = new Vector3(-45, 0, 0);
    public Vector3 localposGemOri = new Vector3(46, 0, 0);

    /// <summary>
    /// Tab to open after UnlockConditions: 1 for food, 2 for equipment. Awake and UnlockConditions
    /// start it at 1.
    /// </summary>
    public int TabState = 0;
    #region SortOrder
    Dictionary<int, int> Appliance_sortOrder;
    Dictionary<int, int> Food_sortOrder;
    #endregion
    /// <summary>
    /// Stored as 1 or 0 in PlayerPrefs. A missing key reads as 0, so the machine starts disabled.
    /// </summary>
    public bool IsAutoMachineEnabled
    {
        get
        {
            return PlayerPrefs.GetInt("is_Automatic_Machine_Enabled") == 1;
        }
        set
        {
            PlayerPrefs.SetInt("is_Automatic_Machine_Enabled", value == true ? 1 : 0);
        }
    }

    /// <summary>
    /// Offer state kept in PlayerPrefs: 0 means not yet offered, 1 means the timer is running (set
    /// in Show), 2 means expired (set in AutoMachineOfferExpired). A missing key is written as 0 on
    /// first read.
    /// </summary>
    public int AutoMachineOfferStatus
    {
        get
        {
            if (!PlayerPrefs.HasKey("AM_Status"))
            {
                PlayerPrefs.SetInt("AM_Status", 0);
            }

            return PlayerPrefs.GetInt("AM_Status");
        }
        set { PlayerPrefs.SetInt("AM_Status", value); }
    }

    /// <summary>
    /// Toggle image for the Automatic Machine. The on state sits at local y 18 with
    /// ToggleSprites[0], the off state at y -18 with ToggleSprites[1].
    /// </summary>
    public Image ToggleAutoMachine;
    public Sprite[] ToggleSprites;
    /// <summary>
    /// True from Init until UnlockConditions ends, so ToggleTab calls made during loading play no
    /// click sound.
    /// </summary>
    bool Loading;
    [HideInInspector]
    public bool TogglingTabs;
    /// <summary>
    /// Offer countdown. The market reads rem_hours, rem_minutes and rem_seconds from it and starts,
    /// resumes, disables and stops it around the offer lifecycle.
    /// </summary>
    public meTimer ref_AutoMachineTimer;
    public Text txAutoMachineTimer;
    /// <summary>
    /// Index into playerData.cuisineStack, derived in GetUpdateDetails from the 1-based cuisine id.
    /// </summary>
    int cuisineIndex;

    /// <summary>
    /// Runs once when the market scene loads. It registers this instance, lays out the buttons,
    /// builds the card lists through Init, listens for market opens and resumes a running offer
    /// countdown.
    /// </summary>
    private void Awake()
    {
        isAnyNewApplianceUnlocked = false;
        // Registered first, so the calls below and any script that reads UIRoot.root.marketData
        // reach this instance.
        UIRoot.root.marketData = this;
        // The canvas renders through the shared camera held by UIRoot, not a camera inside this
        // scene.
        canvasRoot.worldCamera = UIRoot.root.mainCamera;
        // An aspect ratio between 1.3 and 1.34 covers 4:3 screens (about 1.333). On those, the
        // button row is shrunk and lowered to fit.
        if (Camera.main.aspect > 1.3f && Camera.main.aspect < 1.34f)
        {
            ButtonsRoot.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);
            ButtonsRoot.transform.localPosition = new Vector3(0, -70f, 0);
        }
        else
        {
            ButtonsRoot.transform.localScale = new Vector3(1f, 1f, 1f);
            ButtonsRoot.transform.localPosition = new Vector3(0, 0, 0);
        }
        // The food tab is the default. isInit marks the rest of this load as the first pass for
        // ToggleTab, UnlockConditions and GetUpdateDetails.
        TabState = 1;
        isInit = true;
        isFoodTabSeen = false;
        isAppTabSeen = false;
        // Init runs before the onMarketOpen subscription and the timer check. It sets up the lists
        // that later steps read.
        Init();
      
        // Each market-open event runs onMarketOpen, which marks gameplay as stopped.
        Events.onMarketOpen += onMarketOpen;

        // Resumes the once-a-second countdown when a running offer timer is found while the market
        // loads, and guards against stacking a second repeat.
        if (ref_AutoMachineTimer.checkforTimer_Start())
        {
            ref_AutoMachineTimer.CheckTime_Difference();
            if (!IsInvoking("CheckTimerAutoMachine"))
            {
                InvokeRepeating("CheckTimerAutoMachine", 0, 1);
            }
        }

    }
    #region AutomachineFunctionality
    /// <summary>
    /// Runs once a second through InvokeRepeating and mirrors the remaining offer time as HH:MM:SS,
    /// with zero padding below 10. Example: 1h 5m 9s is shown as 01:05:09.
    /// </summary>
    void CheckTimerAutoMachine()
    {
        if (ref_AutoMachineTimer.checkforTimer_Start())
        {
         
            
            // The int casts truncate, so 59.9 remaining seconds shows as 59 and 0.5 shows as 0.
            int hh = (int)ref_AutoMachineTimer.rem_hours;
            int mm = (int)ref_AutoMachineTimer.rem_minutes;
            int ss = (int)ref_AutoMachineTimer.rem_seconds;

            string hrs = hh.ToString();
            string min = mm.ToString();
            string sec = ss.ToString();
            if (hh < 10)
            {
                hrs = "0" + hrs;
            }
            if (mm < 10)
            {
                min = "0" + min;
            }

            if (ss < 10)
            {
                sec = "0" + sec;
            }
            // The shared timer label in UIRoot and this screen's own label are each written only
            // when assigned, so the countdown works with either one missing.
            if (UIRoot.root.AMTimerText != null)
                UIRoot.root.AMTimerText.text = hrs + ":" + min + ":" + sec;

            if (txAutoMachineTimer != null)
            txAutoMachineTimer.text = hrs + ":" + min + ":" + sec;


            // Expiry fires when one second or less remains, because a 1-second tick can skip past
            // zero before the next call.
            if (hh == 0 && mm == 0 && ss <= 1)
            {
                AutoMachineOfferExpired();
            }
        }
    }
    #endregion

    #region Month End Events for FTUE
    /// <summary>
    /// Clears the controller's gamePlayStarted flag every time the market-open event fires.
    /// </summary>
    void onMarketOpen() {
        meGameController.getInstance.gamePlayStarted = false;
    }

    /// <summary>
    /// Starts the market tutorial event when a tutorial controller exists. Show calls it only for
    /// cuisine 1.
    /// </summary>
    void checkForMarketFTUE()
    {
        if (meFTUEController.getInstance != null)
        {
            meFTUEController.getInstance.PlayMarketEvent();
        }
    }

    #endregion
    /// <summary>
    /// During a tutorial event the market only opens when no event is active, so it cannot
    /// interrupt a running tutorial step.
    /// </summary>
    public void statsMarketShow()
    {
        if (meFTUEController.getInstance != null)
        {
            if (meFTUEController.getInstance.currentEvent == null)
            {
                Show();
            }
        }
        else
        {
            Show();
        }
    }
    /// <summary>
    /// Opens the market. It sets the screen state, resets both lists to the top, runs the cuisine 1
    /// offer check, refreshes unlocks, hides world map overlays and schedules the decor timer
    /// check.
    /// </summary>
    public override void Show()
    {
        base.Show();
        // Both the current and the temporary screen state are set, so code reading either one sees
        // the market.
        meGameController.getInstance.screenstate = meGameController.ScreenState.Market;
        meGameController.getInstance.tempScreenState = meGameController.ScreenState.Market;
        // Scrolls both lists to the top every time the screen opens.
        foodScroll.verticalNormalizedPosition = 1;
        equipmentsScroll.verticalNormalizedPosition = 1;

        //Check for Automatic Machine offer for Buffet
        if (
            (meCuisineController.instance.selectedCuisineController.cuisineId == 1) && 
            (meGameController.getInstance.getTotalUnlockedLevels() > gameOffers[0].unlocksAt) &&
            (!meGameController.getInstance.CurrentCusineStack.IsAutoMachinePurchased))
        {
            // The timer duration is set on every qualifying Show, before the status check, so a
            // restarted timer always uses the current offer length.
            ref_AutoMachineTimer.BuildingGen_Time = gameOffers[0].offerTime; // time in seconds 
            // Status 0 means the offer has never been shown. Setting it to 1 makes the timer start
            // and the popup appear only once per player.
            if (AutoMachineOfferStatus == 0)
            {
                ref_AutoMachineTimer.StartTimer();
                AutoMachineOfferStatus = 1;  

                // The popup shows the gem cost before it opens, and the analytics below report the
                // offer id, coin cost and offer time.
                UIRoot.root.UIOfferAutoMachine.levelUpGems.text = gameOffers[0].purchaseCost._gems.ToString();
                UIRoot.root.UIOfferAutoMachine.manualShow();
                // Analytics
                int levelindex = meGameController.getInstance.currentXpIndex + 1;
                int LevelPlayed = meGameController.playerData.lastlevelplayed;
                meAnalyticsManager.instance.Set_One_Time_Offer_AM(levelindex,
                                                                  LevelPlayed,
                                                                  gameOffers[0].ID,
                                                                  "false",
                                                                  meGameController.playerData.userID,
                                                                  gameOffers[0].purchaseCost._coins, 
                                                                  gameOffers[0].offerTime);
            }
            // This is reached on every Show, so the countdown display resumes even when the offer
            // was started in an earlier session.
            if (ref_AutoMachineTimer.checkforTimer_Start())
            {
                ref_AutoMachineTimer.CheckTime_Difference();
                if (!IsInvoking("CheckTimerAutoMachine"))
                {
                    InvokeRepeating("CheckTimerAutoMachine", 0, 1);
                }
            }

            // The timer component stays enabled whenever the offer conditions hold, even after the
            // offer expired. Only the purchase and expiry handlers disable it.
            ref_AutoMachineTimer.enabled = true;
        }
        // Locks and tags are refreshed on every open. Once isInit is cleared this also switches to
        // TabState's tab and selects a card.
        UnlockConditions();
        // The world map may not be loaded. When it is, its popup and navigation objects are hidden
        // so they don't show through the market.
        if (UIRoot.root.worldmap != null)
        {
            UIRoot.root.worldmap.worldPopUp.SetActive(false);
            UIRoot.root.worldmap.Navigation.SetActive(false);
        }
        if (meCuisineController.instance.selectedCuisineController.cuisineId == 1)
        {
            checkForMarketFTUE();
        }

        // Decor's own update-time check is scheduled one second after the market opens, through
        // Invoke on the decor component.
        UIRoot.root.uiDecore.Invoke("checkIfDecoreUpdateTimefinished",1);
    }
    /// <summary>
    /// Invoke with delay 0 runs the card loading on the next frame rather than inside Init. The
    /// scroll resets here act on the layout as it is now; the loaders reset the scroll again after
    /// filling the lists.
    /// </summary>
    void Init()
    {
        Loading = true;
        // These are references into the cuisine's shared data, so changes to their elements, such
        // as the station rename in GetUpdateDetails, are visible to other code that holds the same
        // lists.
        itemStatus = meCuisineController.instance.cuisineData.ingredientUpgradeInformation;
        stations = meCuisineController.instance.cuisineData.stations;
        gameOffers = meCuisineController.instance.cuisineData.GameOffers;
        // isInit is still true at this point, so ToggleTab skips card selection while the lists
        // are empty.
        ToggleTab(1);
        ingData = meCuisineController.instance.ingData;
        // The loaders and UnlockConditions are deferred with Invoke, while getTotalParameters
        // below runs now, because it only reads the upgrade tables, not the cards.
        Invoke("LoadFoodItems", 0);
        Invoke("LoadEquipments_Items", 0);
        Invoke("UnlockConditions", 0);
        // The ScrollRects are fetched here before the scroll resets below, which replaces whatever
        // was assigned in the Inspector.
        foodScroll = marketProperties.foodPanel_ref.GetComponent<ScrollRect>();
        equipmentsScroll = marketProperties.equipments_ref.GetComponent<ScrollRect>();
        Canvas.ForceUpdateCanvases();
        foodScroll.verticalNormalizedPosition = 1;
        equipmentsScroll.verticalNormalizedPosition = 1;
        Canvas.ForceUpdateCanvases();
        // This needs itemStatus and stations set above. Together with the delayed percentage call,
        // it prepares the totals that GetUpdateDetails divides by.
        getTotalParameters();
        // Delayed by one second, so the percentage is computed after the deferred card loads have
        // set the upgrade levels.
        Invoke("getwholekitchedpercentage", 1f);
    }
    /// <summary>
    /// Stores the current kitchen percentage in the selected cuisine's saved market stats. Init
    /// schedules it one second after loading.
    /// </summary>
    void getwholekitchedpercentage()
    {
        // cuisineId is 1-based, so 1 is subtracted to index cuisineStack.
        meGameController.playerData.cuisineStack[(meCuisineController.instance.selectedCuisineController.cuisineId - 1)].cuisineMarketStatsData.wholekitchenUpgrade = getKitchenPercent();
    }
    //Delays a frame to load actual market
    IEnumerator waitForMarketLoad()
    {
        // WaitWhile checks once per frame, so this resumes on the first frame where the cuisine
        // controller has ingredient data, then schedules the same loaders as Init.
        yield return new WaitWhile(() => meCuisineController.instance.ingData == null);
        ingData = meCuisineController.instance.ingData;
        Invoke("LoadFoodItems", 0);
        Invoke("LoadEquipments_Items", 0);
        Invoke("UnlockConditions", 0);

    }

    /// <summary>
    /// Sums the coin gain and cooking time of every upgrade step except index 0, the base level.
    /// These totals are the 100% reference for dishPricePercent and cookingTimePercent. The method
    /// adds to the current field values, so each call adds the full sums again; Init calls it once.
    /// </summary>
    public void getTotalParameters()
    {
        for (int i = 0; i < itemStatus.Count; i++)
        {
            // j starts at 1. An item with steps gaining 0, 10, 20 and 30 coins adds 60 to the
            // total.
            for (int j = 1; j < itemStatus[i].upgrades.Count; j++)
            {
                totalgainOnupgrade += itemStatus[i].upgrades[j].currencyGainOnUpgrade._coins;
            }
        }
        for (int i = 0; i < stations.Count; i++)
        {
            for (int j = 1; j < stations[i].upgrades.Count; j++)
            {
                totalTimeDecKitchen += stations[i].upgrades[j].cookingTime;
            }
        }
    }
    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// The market scene is named Market plus the cuisine id, so cuisine 1 unloads the scene
    /// Market1. It is only unloaded when it is currently loaded.
    /// </summary>
    public void SceneUnload()
    {
        if (SceneManager.GetSceneByName("Market" + meCuisineController.instance.selectedCuisineController.cuisineId).isLoaded)
        {
            StartCoroutine(unloadScene());
        }
    }
 
    /// <summary>
    /// StartCoroutine runs this body at once up to the first yield, so the unload starts in the
    /// same frame as SceneUnload.
    /// </summary>
    IEnumerator unloadScene()
    {
        AsyncOperation op = null;
        if (SceneManager.GetSceneByName("Market" + meCuisineController.instance.selectedCuisineController.cuisineId).isLoaded)
        {
            op = SceneManager.UnloadSceneAsync("Market" + meCuisineController.instance.selectedCuisineController.cuisineId);
        }
        // Waits until the async unload reports completion.
        yield return new WaitWhile(() => op.progress < 1);
    }
    #region MarketButtonLogic
    /// <summary>
    /// Each of these three handlers clears the screen state and plays the button's tap animation.
    /// None of them changes screens by itself.
    /// </summary>
    public void DecoreButtonClick()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        decoreButton.SetTrigger("ButtonTap");
    }
    public void levelSelectionButtonClick()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        LevelSelectionButton.SetTrigger("ButtonTap");
    }
    public void HomeButtonClick()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        HomeButtonAnim.SetTrigger("ButtonTap");
    }
    #endregion

    /// <summary>
    /// State 0 opens Decor, 1 opens level selection, and 2 returns to the world map. State 2
    /// unloads the market, decor and cuisine scenes before loading the map.
    /// </summary>
    public void OnMarketClose(int state)
    {
        switch (state)
        {
            case 0:
                UIRoot.root.uiDecore.Show();
                Hide();
                break;
            case 1:
                UIRoot.root.levelSelection.Show();
                Hide();
                break;
            case 2:
               
                // The world map path runs in order: set state and music, hide this screen, unload
                // the decor, market and cuisine scenes, clear loaded-scene tracking, load the map,
                // then wait for it to register.
                meGameController.getInstance.screenstate = meGameController.ScreenState.WorldMap;
                meGameController.getInstance.tempScreenState = meGameController.ScreenState.WorldMap;
                meAudioController.instance.setBG_Music(BGStates.WORLDMAP_MUSIC);
                Hide();
                // The Unity object checks skip the decor and cuisine setup unloads when those
                // components are missing or destroyed.
                if (UIRoot.root.uiDecore)
                {
                    UIRoot.root.uiDecore.SceneUnload();
                }
                SceneUnload();
                if (meCuisineController.instance.LoadedCuisineSetup)
                {
                    meCuisineController.instance.LoadedCuisineSetup.SceneUnload();
                }
                meCuisineController.instance.clearSceneLoad();
                meCuisineController.instance.LoadWorldMap(1);
                meCuisineController.instance.IntermediateLoad();               
                // The coroutine runs on this component, so it only finishes while this object
                // stays active after the scenes above unload.
                StartCoroutine(waitForWorldMap());
                break;
            default:
                break;
        }
    }

    IEnumerator waitForWorldMap()
    {
        // Waits frame by frame until the world map registers itself in UIRoot before setting its
        // animator.
        yield return new WaitWhile(() => UIRoot.root.worldmap == null);
        UIRoot.root.worldmap.worldcuisine.SetInteger("CuisineFocus", 2);
    }

    #region UpgradeStats
    public int iMaxUpgrade(int iStationID)
    {
        int value = 0;
        return value;
    }
    #endregion

    void SetCusineData(EnumCusine cuisine)
    {
        LoadApplianceData(cuisine);
        LoadRawItemData(cuisine);
    }

    void LoadApplianceData(EnumCusine enumCusine)
    {
    }

    public bool isThisApplianceIntroduced(MarketCard card)
    {
        return false;
    }
    public bool isThisRawIntroduced(meIngredient item)
    {
        return true;
    }

    /// <summary>
    /// Walks every slot of AppliancesCards. Slots past the end of cards are hidden, the others are
    /// shown only when isThisApplianceIntroduced allows, and isAnyApplianceAvailable turns true
    /// when SetCurrentAppliance returns true for any shown card.
    /// </summary>
    void LoadTheseAppliances(MarketCard[] cards)
    {
        for (int i = 0; i < AppliancesCards.Length; i++)
        {
            if (i < cards.Length)
            {
                if (isThisApplianceIntroduced(cards[i]))
                {
                    AppliancesCards[i].gameObject.SetActive(true);
                    if (AppliancesCards[i].SetCurrentAppliance(cards[i],
                      GetCurrentApplianceUpgradeLevel(cards[i].id),
                      GetCurrentApplianceAnimation(cards[i].id)))
                    {
                        isAnyApplianceAvailable = true;
                    }
                }
                else
                {
                    AppliancesCards[i].gameObject.SetActive(false);
                }
            }
            else
            {
                AppliancesCards[i].gameObject.SetActive(false);
            }
        }
    }
    void LoadRawItemData(EnumCusine enumCusine)
    {
    }

    void LoadtheseRawItems(List<meIngredient> rawItemList)
    {
    }

    /// <summary>
    /// Returns the first card with a matching id, or null when there is none.
    /// </summary>
    MarketCard ReturnCard(int iD, MarketCard[] cards)
    {
        for (int i = 0; i < cards.Length; i++)
        {
            if (cards[i].id == iD)
            {
                return cards[i];
            }
        }
        return null;
    }
    MarketCard[] GetApplianceForCuisine(EnumCusine enumCusin)
    {
        return null;
    }
    int GetCurrentUpgradeLevel(UpgradeCardType upgradeCardType, int ID)
    {
        return 0;
    }
    int GetCurrentApplianceUpgradeLevel(int iStationID)
    {
        return 0;
    }
    int GetCurrentFoodUpgradeLevel(int iStationID)
    {
        return 0;
    }
    int GetCurrentDecorUpgradeLevel(int iStationID)
    {
        return 0;
    }
    public GameObject GetCurrentApplianceAnimation(int icardID)
    {
        return null;
    }
    public GameObject GetCurrentFoodAnimation(int icardID)
    {
        return null;
    }
    public GameObject GetCurrentDecorAnimation(int icardID)
    {
        return null;
    }

    /// <summary>
    /// Finds the card array for the type and refreshes the first active card with that id through
    /// UpdateDuplicateCard.
    /// </summary>
    public void UpdateGivenID(int ID, UpgradeCardType type)
    {
        UIUpgradeCard[] cards = GetArryforType(type);
        FindAndUpdateID(cards, ID);
    }
    /// <summary>
    /// Returns null for any other card type.
    /// </summary>
    public UIUpgradeCard[] GetArryforType(UpgradeCardType type)
    {
        if (type == UpgradeCardType.ApplianceUpgrade)
            return AppliancesCards;
        else if (type == UpgradeCardType.FoodUpgrade)
            return FoodCards;
        else if (type == UpgradeCardType.DecorUpgrade)
            return DecorCards;
        return null;
    }
    /// <summary>
    /// Only the first active card with the id is updated; inactive cards are skipped.
    /// </summary>
    public void FindAndUpdateID(UIUpgradeCard[] array, int id)
    {
        for (int i = 0; i < array.Length; i++)
        {
            if (array[i].gameObject.activeSelf && array[i].GetID() == id)
            {
                array[i].UpdateDuplicateCard();
                return;
            }
        }
    }
    void LoadNorthren()
    {
    }

    #region UPGRADEBAR

    /// <summary>
    /// Builds the food cards. The loop bound is read from itemStatus[i] while the data comes from
    /// card.itemUpgrade, so foodCard must be in the same order as itemStatus.
    /// </summary>
    void LoadFoodItems()
    {
        for (int i = 0; i < foodCard.Count; i++)
        {
            UIUpgradeCard card = foodCard[i];
            // getCardUpgrades must run first, so card.itemUpgrade holds this item's table before
            // the next-level values are read from it.
            getCardUpgrades(card, UpgradeCardType.FoodUpgrade);
            int cardImgindex = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, card.cardDetails.ID);
            // nextLevel points at the step the player would buy next, clamped to the last step.
            // With 4 steps, level 1 reads step 2 and level 3 stays at step 3.
            int nextLevel = cardImgindex;
            if (nextLevel < itemStatus[i].upgrades.Count - 1)
            {
                nextLevel += 1;
            }
            // servingXP takes the next step's XP cost and earningXP its XP gain, and both are
            // passed into SetCardDetails below.
            card.cardDetails.servingXP = card.itemUpgrade.upgrades[nextLevel].currencyToUpgrade._xp;
            card.cardDetails.earningXP = card.itemUpgrade.upgrades[nextLevel].currencyGainOnUpgrade._xp;
            // With 4 sprites there is one sprite per level (0–3). With fewer, level 0 uses the
            // first sprite and higher levels shift down by one.
            if (card.upgradeSprites.Length == 4 || cardImgindex == 0)
            {
                card.SetCardDetails
                   (card.upgradeSprites[cardImgindex],
                   card.cardDetails.Name,
                   card.cardDetails.ID,
                   card.itemUpgrade.upgrades[nextLevel].currencyToUpgrade._coins,
                   card.itemUpgrade.upgrades[nextLevel].currencyToUpgrade._gems,
                   cardImgindex,
                   card.cardDetails.earningXP,
                   card.cardDetails.servingXP,
                   i);
            }
            else
            {
                card.SetCardDetails
                   (card.upgradeSprites[cardImgindex - 1],
                   card.cardDetails.Name,
                   card.cardDetails.ID,
                   card.itemUpgrade.upgrades[nextLevel].currencyToUpgrade._coins,
                   card.itemUpgrade.upgrades[nextLevel].currencyToUpgrade._gems,
                   cardImgindex,
                   card.cardDetails.earningXP,
                   card.cardDetails.servingXP,
                   i);
            }
            // The last argument of SetCardDetails is the loop index i, taken before sorting, so
            // each card keeps its row in itemStatus after the list is reordered.
            card.SetCardType(UpgradeCardType.FoodUpgrade);        
        }

        // Cards are detached and re-parented in sorted order. SetParent adds each card as the last
        // child, so the on-screen order follows the sorted list.
        for (int i = 0; i < foodCard.Count; i++)
        {
            foodCard[i].transform.SetParent(null);
            // SetParent keeps the world transform by default, which can change the local scale, so
            // it is set back to one after each move.
            foodCard[i].transform.localScale = Vector3.one;    
        }

        sortFoodCards();

        for (int i = 0; i < foodCard.Count; i++)
        {
            // The cards are placed under the first grandchild of the food panel, so the panel
            // hierarchy must keep that content object at child 0 of child 0.
            foodCard[i].transform.SetParent(marketProperties.foodPanel_ref.transform.GetChild(0).GetChild(0).transform);
            foodCard[i].transform.localScale = Vector3.one;
        }

        // The layout is forced to rebuild before and after resetting the scroll, so the reset
        // applies to the final content size.
        Canvas.ForceUpdateCanvases();
        foodScroll.verticalNormalizedPosition = 1;
        Canvas.ForceUpdateCanvases();
    }

    /// <summary>
    /// Sorts by unlock level. OrderBy is stable, so cards with the same unlock level keep their
    /// current order.
    /// </summary>
    public void sortFoodCards()
    {
        // Without a selected cuisine the sort is skipped and the list keeps its current order. A
        // sort builds a new list and replaces foodCard.
        if (meCuisineController.instance.selectedCuisineController != null)
        {
            foodCard = foodCard.OrderBy(UIUpgradeCard => meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.FoodUpgrade, UIUpgradeCard.cardDetails.ID)).ToList();
        }
    }

    /// <summary>
    /// Builds the appliance cards like LoadFoodItems, except the sprite is always
    /// upgradeSprites[level], so each appliance needs one sprite per level. It then may add the
    /// offer card, sorts by unlock level and re-parents everything under the equipment panel.
    /// </summary>
    void LoadEquipments_Items()
    {
        for (int i = 0; i < applianceCard.Count; i++)
        {
            int cardImgindex = 0;
            UIUpgradeCard card = applianceCard[i];
            getCardUpgrades(card, UpgradeCardType.ApplianceUpgrade);
            cardImgindex = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, card.cardDetails.ID);
            int nextLevel = cardImgindex;
            // Clamped like the food cards, and again relies on applianceCard having the same order
            // as stations.
            if (nextLevel < stations[i].upgrades.Count - 1)
            {
                nextLevel = nextLevel + 1;
            }
                // As with food, the card stores the next step's XP cost as servingXP and its XP
                // gain as earningXP before SetCardDetails displays them.
                card.cardDetails.servingXP = card.stationUpgrade.upgrades[nextLevel].upgradeCost._xp;
                card.cardDetails.earningXP = card.stationUpgrade.upgrades[nextLevel].xpGainOnUpgrade;
            card.SetCardDetails
                        (card.upgradeSprites[cardImgindex],
                        card.cardDetails.Name,
                        card.cardDetails.ID,
                        (card.stationUpgrade.upgrades[nextLevel].upgradeCost._coins),
                        (card.stationUpgrade.upgrades[nextLevel].upgradeCost._gems),
                        cardImgindex,
                        card.cardDetails.earningXP,
                        card.cardDetails.servingXP,
                        i);
            card.SetCardType(UpgradeCardType.ApplianceUpgrade);

        }

        // The offer card is only added for cuisine 1, when the machine is not owned and the offer
        // has not expired.
        if(gameOffers[0].Name == "Automatic Machine" && meCuisineController.instance.selectedCuisineController.cuisineId == 1)
        {
            // Both disabled branches only log. The offer card is left out of applianceCard, so
            // later loops never see it.
            if (meGameController.getInstance.CurrentCusineStack.IsAutoMachinePurchased)
            {
                print("Automatic Machine Disabled");
            }
            else
            {
                if (AutoMachineOfferStatus == 2)
                {
                    print("Automatic Machine Disabled");
                }
                else
                {
                    // Nothing is added when no offer card is assigned.
                    if (offerCard.Count > 0)
                    {
                        int cardImgindex = 0;
                        // getOfferCard falls back to index 0 when no name matches.
                        UIUpgradeCard card = offerCard[getOfferCard(gameOffers[0].Name)];
                        card.SetCardDetails(
                                    card.upgradeSprites[cardImgindex],
                                    gameOffers[0].Name,
                                    gameOffers[0].ID,
                                    (gameOffers[0].purchaseCost._coins),
                                    (gameOffers[0].purchaseCost._gems),
                                    cardImgindex,
                                    0,
                                    0,
                                    stations.Count);
                        card.SetCardType(UpgradeCardType.ApplianceUpgrade);
                        if (card.cardDetails.Name == "Automatic Machine")
                        {
                            //used earingXp of card as Purchase time
                            card.cardDetails.earningXP = gameOffers[0].purchaseCost._xp;
                            // The card stays hidden until the unlock level has passed. When the
                            // timer is running (status 1), it is shown again below whatever the
                            // level.
                            if (meGameController.getInstance.getTotalUnlockedLevels() <= gameOffers[0].unlocksAt)
                            {
                                card.gameObject.SetActive(false);
                            }
                            // Status 1 means the offer is running. The card is shown and the
                            // countdown restarts on this load, and the unlock icon is hidden so
                            // the card reads as an offer.
                            if (AutoMachineOfferStatus == 1)
                            {
                                card.gameObject.SetActive(true);
                                if (!IsInvoking("CheckTimerAutoMachine"))
                                {
                                    InvokeRepeating("CheckTimerAutoMachine", 0, 1);
                                }
                                card.unlockSlotIcon.SetActive(false);
                            }
                           
                        }

                        // The offer card joins applianceCard, so later loops over appliances,
                        // including getKitchenPercent, also see it.
                        applianceCard.Add(card);

                    }
                }
            }
        }
        // Detached, sorted and re-parented as for food, under the first grandchild of the
        // equipment panel, and the scale reset has the same reason.
        for (int i = 0; i < applianceCard.Count; i++)
        {
            applianceCard[i].transform.SetParent(null);
            applianceCard[i].transform.localScale = Vector3.one;
        }

        sortApplianceOrder();

        for (int i = 0; i < applianceCard.Count; i++)
        {
            applianceCard[i].transform.SetParent(marketProperties.equipments_ref.transform.GetChild(0).GetChild(0).transform);
            applianceCard[i].transform.localScale = Vector3.one;
        }

        Canvas.ForceUpdateCanvases();
        equipmentsScroll.verticalNormalizedPosition = 1;
        Canvas.ForceUpdateCanvases();
    }

    /// <summary>
    /// If several entries share the card's ID, the last match wins.
    /// </summary>
    void getCardUpgrades(UIUpgradeCard card, UpgradeCardType type)
    {
        switch (type)
        {
            case UpgradeCardType.FoodUpgrade:
                for (int i = 0; i < itemStatus.Count; i++)
                {
                    if (card.cardDetails.ID == itemStatus[i].ID)
                    {
                        card.itemUpgrade = itemStatus[i];
                    }
                }
                break;
            case UpgradeCardType.ApplianceUpgrade:
                for (int i = 0; i < stations.Count; i++)
                {
                    if (card.cardDetails.ID == stations[i].ID)
                    {
                        card.stationUpgrade = stations[i];
                    }
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Matches by substring. Returns 0 when nothing matches or the list is empty.
    /// </summary>
    int getOfferCard(string offerName)
    {
        int index = 0;
        for(int i=0;i<offerCard.Count;i++)
        {
            // Contains is an ordinal, case-sensitive match on the card's name, so a card named
            // Automatic Machine Offer matches the offer name Automatic Machine.
            if (offerCard[i].cardDetails.Name.Contains(offerName))
            {
                index = i;
                break;
            }
        }
        return index;
    }
    /// <summary>
    /// Sorts appliances by unlock level as sortFoodCards does. An appended offer card is placed by
    /// whatever unlock level the cuisine controller returns for its id.
    /// </summary>
    public void sortApplianceOrder()
    {
        if (meCuisineController.instance.selectedCuisineController != null)
        {
            applianceCard = applianceCard.OrderBy(UIUpgradeCard => meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.ApplianceUpgrade, UIUpgradeCard.cardDetails.ID)).ToList();
        }
    }

    #endregion
    /// <summary>
    /// Updates the detail panel for a tapped card. While the tutorial is unfinished, only cards the
    /// tutorial allows, or any card during the Automatic Machine purchase step, are handled.
    /// </summary>
    public void SelectedCard(UIUpgradeCard card)
    {
        // While the tutorial is unfinished, this branch handles the tap, and the cost labels are
        // only placed by the final block when no tutorial event is active.
        if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
        {
            if (meFTUEController.getInstance.checkForButtonClick(card.gameObject.name) ||
            ((meFTUEController.getInstance.currentEvent != null) && 
            ((meFTUEController.getInstance.currentEvent.name == "Automachine_FTUE_Purchase"))))
            {
                // Tapping the already active card refreshes nothing but still reaches the toggle
                // and sound handling below.
                if (activeCard != card)
                {
                    marketProperties.icon.sprite = setThumbnail(card);
                    marketProperties.GainOnUpg.transform.parent.gameObject.SetActive(true);
                    marketProperties.DecPrepTime.transform.parent.gameObject.SetActive(true);
                    marketProperties.Currentgain.rectTransform.localPosition = new Vector3(0, 0, 0);
                    marketProperties.CurrentPrepTime.rectTransform.localPosition = new Vector3(0, 0, 0);
                    marketProperties.name_Txt.text = "" + card.cardDetails.Name;
                    marketProperties.icon.gameObject.SetActive(true);
                    marketProperties.AutoMachineIcon.gameObject.SetActive(false);
                    marketProperties.earningXP_Txt.text = "+" + card.cardDetails.earningXP + " XP";
                    activeCard = card;
                    marketProperties.icon.gameObject.SetActive(true);
                    marketProperties.AutoMachineIcon.gameObject.SetActive(false);
                    textUpgradeLevel.gameObject.SetActive(true);
                    activeCard.Highlighter.SetActive(true);
                    // prevCard tracks the highlighted card, so exactly one highlighter stays on.
                    if ((prevCard != null) && (prevCard != card))
                    {
                        prevCard.Highlighter.SetActive(false);
                        prevCard = card;
                    }
                    else
                    {
                        prevCard = card;
                    }
                    UpdateDetails(activeCard);
                }


                // The tap on Chai Dispenser is reported once per device. The PlayerPrefs flag
                // stays at 1 after the first report.
                if (card.cardDetails.Name.Equals("Chai Dispenser"))
                {
                    int value = PlayerPrefs.GetInt("is_Tap_On_Chai_Dispenser");
                    if (value == 0)
                    {
                        meAnalyticsManager.instance.SetFTUE_Tap_On_Chai_Dispenser_Event();
                        PlayerPrefs.SetInt("is_Tap_On_Chai_Dispenser", 1);
                    }
                }
            }
        }//it is not the active 
        else if (activeCard != card)
        {
            marketProperties.icon.sprite = setThumbnail(card);
            marketProperties.coins_Txt.text = "" + card.cardDetails.coinsCost;
            marketProperties.gems_Txt.text = "" + card.cardDetails.gemsCost;
            marketProperties.GainOnUpg.transform.parent.gameObject.SetActive(true);
            marketProperties.DecPrepTime.transform.parent.gameObject.SetActive(true);
            marketProperties.Currentgain.rectTransform.localPosition = new Vector3(0, 0, 0);
            marketProperties.CurrentPrepTime.rectTransform.localPosition = new Vector3(0, 0, 0);
            marketProperties.icon.gameObject.SetActive(true);
            marketProperties.AutoMachineIcon.gameObject.SetActive(false);
            // The display name is changed on the card itself, so later name comparisons see "Pav
            // Container".
            if (card.cardDetails.Name.Equals("PavContainer")) {
                card.cardDetails.Name = "Pav Container";
            }
            marketProperties.name_Txt.text = "" + card.cardDetails.Name;
            marketProperties.earningXP_Txt.text = "+" + card.cardDetails.earningXP + " XP";
            activeCard = card;
            activeCard.Highlighter.SetActive(true);
            if ((prevCard != null) && (prevCard != card))
            {
                prevCard.Highlighter.SetActive(false);
                prevCard = card;
            }
            else
            {
                prevCard = card;
            }
            // UpdateDetails repeats the highlight handling above, so the highlight stays right
            // even when it is called from elsewhere.
            UpdateDetails(activeCard);
            
                int value = PlayerPrefs.GetInt("is_Tap_On_Chai_Dispenser");
                if (value == 0)
                {
                    meAnalyticsManager.instance.SetFTUE_Tap_On_Chai_Dispenser_Event();
                    PlayerPrefs.SetInt("is_Tap_On_Chai_Dispenser", 1);
                }
            
        }

        // The Automatic Machine toggle only appears on Kadai and Tawa and only once the machine is
        // owned. While it is enabled, the panel shows the machine's fixed stats instead of the
        // upgrade.
        if (meFTUEController.getInstance != null && meFTUEController.getInstance.currentEvent == null)
        {
            if ((activeCard.cardDetails.Name == "Kadai") || (activeCard.cardDetails.Name == "Tawa")) 
            {
                // The toggle row is visible only once the machine is bought. Its on state shows
                // ToggleSprites[0] at y 18, the same layout DisableAMAfterPurchase and
                // ToggleAumaticMachineUse use.
                ToggleAutoMachine.transform.parent.gameObject.SetActive(meGameController.getInstance.CurrentCusineStack.IsAutoMachinePurchased);
                if (IsAutoMachineEnabled)
                {
                    marketProperties.gainBar.SetActive(true);
                    marketProperties.PrepBar.SetActive(true);
                    ToggleAutoMachine.rectTransform.localPosition = new Vector3(ToggleAutoMachine.rectTransform.localPosition.x, 18, 0);
                    ToggleAutoMachine.sprite = ToggleSprites[0];
                    marketProperties.Currentgain.text = "";
                    marketProperties.GainOnUpg.text = "1";
                    marketProperties.CurrentPrepTime.text = "";
                    marketProperties.DecPrepTime.text = "3";
                    marketProperties.icon.gameObject.SetActive(false);
                    marketProperties.AutoMachineIcon.gameObject.SetActive(true);
                    textUpgradeLevel.gameObject.SetActive(false);
                    marketProperties.upgradeButton.gameObject.SetActive(false);
                    marketProperties.coins_Txt.gameObject.SetActive(false);
                    marketProperties.gems_Txt.gameObject.SetActive(false);
                    marketProperties.XpText.gameObject.SetActive(false);
                    marketProperties.name_Txt.text = "Automatic Machine";
                }
                else
                {
                    ToggleAutoMachine.sprite = ToggleSprites[1];
                }
               
            }
            else
            {
                ToggleAutoMachine.transform.parent.gameObject.SetActive(false);
            }

            // The offer card's button becomes a purchase button, and the countdown label is shown
            // only while that card is selected.
            if (activeCard.cardDetails.Name == "Automatic Machine")
            {
                marketProperties.upgradeButton.gameObject.SetActive(true);
                marketProperties.upgradeButton.transform.GetChild(0).GetComponent<Text>().text = "Buy Now";
                txAutoMachineTimer.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                txAutoMachineTimer.transform.parent.gameObject.SetActive(false);
            }

            // TogglingTabs is true while ToggleTab selects cards, so programmatic selection plays
            // no click sound.
            if (!TogglingTabs)
            {
                if (meGameController.playerData.audioSettings.Sfx == true)
                {
                    meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
                }
            }
            SetCoinsGemsPosition(card);
        }
    }
    /// <summary>
    /// While a tutorial event is active, an upgrade only goes through if the tutorial expects the
    /// UpgradeButton tap.
    /// </summary>
    public void UpdateCheck()
    {
        if (meFTUEController.getInstance != null)
        {
            if (meFTUEController.getInstance.currentEvent != null)
            {
                if(meFTUEController.getInstance.checkForButtonClick("UpgradeButton"))
                {                   
                    UpdateCard();
                }
            }
            else
            {
                UpdateCard();
            }
        }
        else
        {
            UpdateCard();
        }
    }

    /// <summary>
    /// Plays the button animation, then either unlocks the premium card for gems or buys the next
    /// upgrade. Balances are changed in place, saved and shown again, and each path reports
    /// analytics.
    /// </summary>
    public void UpdateCard()
    {
        upgradeButton.SetTrigger("Clicked");
        // The button text is used as the mode. UpdateDetails sets it to "Unlock" only for the
        // locked premium card (ID 9).
        if (marketProperties.upgradeButton.transform.GetChild(0).GetComponent<Text>().text == "Unlock")
        {
            if ((meGameController.playerData.playerCurrencyStack._gems) >= activeCard.cardDetails.gemsCost)
            {
                // setLock, the unlock icon and unlockCard run before UpdateDetails, so the panel
                // redraws with the card in its unlocked state.
                activeCard.setLock(false);
                activeCard.unlockSlotIcon.SetActive(true);
                activeCard.unlockCard(upgType);
                UpdateDetails(activeCard);
                // The button is disabled right after the unlock as well, and later code enables it
                // again.
                marketProperties.upgradeButton.interactable = false;
                meGameController.playerData.playerCurrencyStack._coins = (meGameController.playerData.playerCurrencyStack._coins) - (int)(activeCard.cardDetails.coinsCost);
                meGameController.playerData.playerCurrencyStack._gems = (meGameController.playerData.playerCurrencyStack._gems) - (int)(activeCard.cardDetails.gemsCost);
                meGameController.playerData.playerCurrencyStack._coinsSpent += activeCard.cardDetails.coinsCost;
                meGameController.playerData.playerCurrencyStack._gemsSpent += activeCard.cardDetails.gemsCost;
                // Only levels 0 and 1 get a label: level 0 shows Level 1, level 1 shows Level 2,
                // and level 2 or above leaves it blank. The same rule appears in every purchase
                // and unlock path.
                if (activeCard.cardDetails.upgradeLevel >= 0)
                {
                    textUpgradeLevel.text = "Level " + ((activeCard.cardDetails.upgradeLevel) + 1).ToString();
                    if (activeCard.cardDetails.upgradeLevel > 1)
                    {
                        textUpgradeLevel.text = "";
                    }
                }
                marketProperties.icon.transform.parent.transform.GetChild(1).gameObject.SetActive(false);
                FoodIconAnim.SetBool("FoodPop", false);
                // The save runs before the coin and gem display refresh, so what is shown matches
                // what is stored.
                meGameController.getInstance.Save();
                UIRoot.root.UpdateCoinsNGems();
          
                int levelindex = meGameController.getInstance.currentXpIndex + 1;
                int LevelPlayed = meGameController.getInstance.CurrentCusineStack.lastPlayedLevel;
                string screenstate = "Market_Screen";
                string _item_Name = activeCard.cardDetails.Name;
                int _item_ID = 8;
                int _price = activeCard.cardDetails.coinsCost;
                int _rfs_Gems = 0;

                meAnalyticsManager.instance.Set_Early_Unlock_Item_Event(levelindex,
                                                                          screenstate,
                                                                          _item_Name,
                                                                          _item_ID,
                                                                          _price,
                                                                          _rfs_Gems,
                                                                          LevelPlayed);

                    // The early unlock is reported once per device through its PlayerPrefs flag.
                    int value = PlayerPrefs.GetInt("is_Early_Unlock_Gulab_Jamun");
                    if (value == 0)
                    {
                        meAnalyticsManager.instance.SetFTUE_Early_Unlock_Gulab_Jamun_Event();
                        PlayerPrefs.SetInt("is_Early_Unlock_Gulab_Jamun", 1);
                    }
                
            }
            else
            {
                // The unlock charges nothing when the gem balance is short. It only opens the
                // no-gems popup.
                UIRoot.root.OpenNoGems_PopUp();
            }
        }
        else
        {
            // Both balances must cover their costs. A zero cost always passes its own check.
            if ((int)(meGameController.playerData.playerCurrencyStack._coins) >= (int)(activeCard.cardDetails.coinsCost)
                && (int)(meGameController.playerData.playerCurrencyStack._gems) >= (int)(activeCard.cardDetails.gemsCost))
            {
                // The button is disabled right away so a second tap cannot charge twice before the
                // card refreshes.
                marketProperties.upgradeButton.interactable = false;
                meGameController.playerData.playerCurrencyStack._coins = (meGameController.playerData.playerCurrencyStack._coins) - (int)(activeCard.cardDetails.coinsCost);
                meGameController.playerData.playerCurrencyStack._gems = (meGameController.playerData.playerCurrencyStack._gems) - (int)(activeCard.cardDetails.gemsCost);
                meGameController.playerData.playerCurrencyStack._coinsSpent += activeCard.cardDetails.coinsCost;
                meGameController.playerData.playerCurrencyStack._gemsSpent += activeCard.cardDetails.gemsCost;
                // The level text follows the rule given for the unlock path above.
                if (activeCard.cardDetails.upgradeLevel >= 0)
                {
                    textUpgradeLevel.text = "Level " + ((activeCard.cardDetails.upgradeLevel) + 1).ToString();
                    if (activeCard.cardDetails.upgradeLevel > 1)
                    {
                        textUpgradeLevel.text = "";
                    }
                }
                int levelindex = meGameController.getInstance.currentXpIndex + 1;
                string screenstate = "Market_Screen";
                string _item_Name = activeCard.cardDetails.Name;
                int _item_Level = activeCard.cardDetails.upgradeLevel + 1;
                int LevelPlayed = meGameController.playerData.lastlevelplayed;
                int rfs_coins = 0;
                int rfs_gems = 0;
                // Spend is reported per currency, with zero for a currency that was not charged.
                if (activeCard.cardDetails.coinsCost > 0 && activeCard.cardDetails.gemsCost == 0)
                {
                    rfs_coins = activeCard.cardDetails.coinsCost;
                }
                else if (activeCard.cardDetails.coinsCost == 0 && activeCard.cardDetails.gemsCost > 0)
                {
                    rfs_gems = activeCard.cardDetails.gemsCost;
                }
                else  if (activeCard.cardDetails.coinsCost > 0 && activeCard.cardDetails.gemsCost > 0)
                {
                    rfs_coins = activeCard.cardDetails.coinsCost;
                    rfs_gems = activeCard.cardDetails.gemsCost;
                }
                int _XP = activeCard.cardDetails.earningXP;
                // Equipment and food purchases send different events. Any other upgType sends no
                // purchase event.
                if (upgType == UpgradeCardType.ApplianceUpgrade)
                {
                    meAnalyticsManager.instance.Set_Kitchen_Upgrade_Equipment_Event
                                                     (levelindex,
                                                     screenstate,
                                                     _item_Name,
                                                     _item_Level,
                                                     rfs_coins,
                                                     rfs_gems,
                                                     _XP,
                                                     LevelPlayed);

                }
                else if (upgType == UpgradeCardType.FoodUpgrade)
                {
                    meAnalyticsManager.instance.Set_Kitchen_Upgrade_Food_Event(levelindex,
                                                                      screenstate,
                                                                      _item_Name,
                                                                      _item_Level,
                                                                      rfs_coins,
                                                                      rfs_gems,
                                                                      _XP,
                                                                      LevelPlayed);
                }
               
                // The same second child of the icon's parent is hidden and the FoodPop animation
                // stopped after every purchase and unlock.
                marketProperties.icon.transform.parent.transform.GetChild(1).gameObject.SetActive(false);
                FoodIconAnim.SetBool("FoodPop", false);                
                meGameController.getInstance.Save();
                UIRoot.root.UpdateCoinsNGems();
                //Analytics
                if (activeCard.cardDetails.Name.Equals("Chai Dispenser"))
                {
                    int value = PlayerPrefs.GetInt("is_Tap_On_Upgrade_Button");
                    if (value == 0)
                    {
                        meAnalyticsManager.instance.SetFTUE_Tap_On_Upgrade_Button_Event();
                        PlayerPrefs.SetInt("is_Tap_On_Upgrade_Button", 1);
                    }
                }


                // The delay lets the upgrade animation start before the machine card is hidden.
                if (activeCard.cardDetails.Name == "Automatic Machine")
                {
                    Invoke("DisableAMAfterPurchase", 1.5f);
                }
            }
            else if (activeCard.cardDetails.coinsCost > meGameController.playerData.playerCurrencyStack._coins)
            {
                UIRoot.root.OpenNoCoins_PopUp();
            }
            else if (activeCard.cardDetails.gemsCost > meGameController.playerData.playerCurrencyStack._gems)
            {
                UIRoot.root.OpenNoGems_PopUp();
            }
            else
            {
                UIRoot.root.OpenNoCoins_PopUp();
            }
        }

        // The cost layout is refreshed for activeCard after every path, including the failure
        // popups.
        SetCoinsGemsPosition(activeCard);
    }



    /// <summary>
    /// Buying from the offer popup. activeCard is moved to the first non-machine appliance so the
    /// detail panel and the analytics have a regular card. Costs come from gameOffers[0], not from
    /// the card.
    /// </summary>
    public void PurchasedAMFromPopup()
    {
        // The popup's GenericPopUp bool is cleared to animate it closed before the purchase is
        // processed.
        UIRoot.root.UIOfferAutoMachine.popupAnim.SetBool("GenericPopUp", false);
        marketProperties.upgradeButton.interactable = false;      

        // The first appliance in sorted order that is not the machine becomes activeCard. With
        // none, activeCard stays unchanged.
        for (int i = 0; i < applianceCard.Count; i++)
        {           

            if(applianceCard[i].cardDetails.Name != "Automatic Machine")
            {
                activeCard = applianceCard[i];
                break;
            }
        }
        // The balances are reduced by the offer's purchaseCost, and the spent totals grow by the
        // same amounts.
        meGameController.playerData.playerCurrencyStack._coins = 
        (meGameController.playerData.playerCurrencyStack._coins) - 
        (int)(gameOffers[0].purchaseCost._coins);

        meGameController.playerData.playerCurrencyStack._gems = 
        (meGameController.playerData.playerCurrencyStack._gems) - 
        (int)(gameOffers[0].purchaseCost._gems);

        meGameController.playerData.playerCurrencyStack._coinsSpent += gameOffers[0].purchaseCost._coins;
        meGameController.playerData.playerCurrencyStack._gemsSpent += gameOffers[0].purchaseCost._gems;

        int levelindex = meGameController.getInstance.currentXpIndex + 1;
        string screenstate = "Market_Screen";
        string _item_Name = activeCard.cardDetails.Name;
        int _item_Level = activeCard.cardDetails.upgradeLevel + 1;
        int LevelPlayed = meGameController.playerData.lastlevelplayed;
        int rfs_coins = 0;
        int rfs_gems = 0;
        if (activeCard.cardDetails.coinsCost > 0 && activeCard.cardDetails.gemsCost == 0)
        {
            rfs_coins = activeCard.cardDetails.coinsCost;
        }
        else if (activeCard.cardDetails.coinsCost == 0 && activeCard.cardDetails.gemsCost > 0)
        {
            rfs_gems = activeCard.cardDetails.gemsCost;
        }
        else if (activeCard.cardDetails.coinsCost > 0 && activeCard.cardDetails.gemsCost > 0)
        {
            rfs_coins = activeCard.cardDetails.coinsCost;
            rfs_gems = activeCard.cardDetails.gemsCost;
        }
        int _XP = activeCard.cardDetails.earningXP;
        // This event is sent only when the equipment tab's type is current.
        if(upgType==UpgradeCardType.ApplianceUpgrade)
        meAnalyticsManager.instance.Set_Kitchen_Upgrade_Equipment_Event
                                        (levelindex,
                                        screenstate,
                                        _item_Name,
                                        _item_Level,
                                        rfs_coins,
                                        rfs_gems,
                                        _XP,
                                        LevelPlayed);

        marketProperties.icon.transform.parent.transform.GetChild(1).gameObject.SetActive(false);
        meGameController.getInstance.Save();
        UIRoot.root.UpdateCoinsNGems();
        // The card is hidden and the panel rebuilt half a second later, while UpdateCard's path
        // waits 1.5 seconds.
        Invoke("DisableAMAfterPurchase", 0.5f);
    }
    /// <summary>
    /// Marks the machine as owned and enabled and hides the offer card. Kadai is then selected, so
    /// the panel shows the toggle on.
    /// </summary>
    public void DisableAMAfterPurchase()
    {
        // Ownership is saved before anything else, so the purchase is stored even if a later step
        // fails.
        meGameController.getInstance.CurrentCusineStack.IsAutoMachinePurchased = true;
        meGameController.getInstance.Save();
        ref_AutoMachineTimer.enabled = false; 
        IsAutoMachineEnabled = true;
        // The equipment panel is opened when hidden, so the Kadai selection below is visible.
        if (!marketProperties.equipments_ref.activeSelf)
        {
            ToggleTab(2);
        }

        // The machine card is matched by its display name, while Kadai is matched by its
        // GameObject name Kadai_Station_Market.
        for (int i = 0; i < applianceCard.Count; i++)
        {
          
            if (applianceCard[i].cardDetails.Name == "Automatic Machine")
            {
                applianceCard[i].gameObject.SetActive(false);
            }
            if (applianceCard[i].name == "Kadai_Station_Market")
            {
                applianceCard[i].SelectCard();
            }
        }

        // The panel is forced into the machine-on layout, the same one SelectedCard shows for
        // Kadai and Tawa while the machine is enabled.
        ToggleAutoMachine.rectTransform.localPosition = new Vector3(ToggleAutoMachine.rectTransform.localPosition.x, 18, 0);
        ToggleAutoMachine.sprite = ToggleSprites[0];
        marketProperties.Currentgain.text = "";
        marketProperties.GainOnUpg.text = "1";
        marketProperties.CurrentPrepTime.text = "";
        marketProperties.DecPrepTime.text = "3";
        marketProperties.icon.gameObject.SetActive(false);
        marketProperties.AutoMachineIcon.gameObject.SetActive(true);
        marketProperties.name_Txt.text = "Automatic Machine";
        textUpgradeLevel.gameObject.SetActive(false);

       
        // The machine's purchaseCost._xp is granted here, the same value the offer card stores in
        // earningXP as its purchase time.
        meGameController.getInstance.TotalPlayer_XP += gameOffers[0].purchaseCost._xp;
        playxpvfx();
        // The XP level is recomputed after the offer's XP is added, so a level-up from the
        // purchase is applied at once.
        meGameController.getInstance.getXPlevel();

        txAutoMachineTimer.transform.parent.gameObject.SetActive(false);


        //Analytics Event

        int levelindex = meGameController.getInstance.currentXpIndex+1;
        int LevelPlayed = meGameController.playerData.lastlevelplayed;
        string screenstate = meGameController.instance.screenstate.ToString();
        string userid = meGameController.playerData.userID;

        int rem_hr = 0;
        int rem_min = 0;
        int rem_sec = 0;
        // Remaining time is read before stopTimer below, which clears it.
        if (ref_AutoMachineTimer.checkforTimer_Start())
        {
            rem_hr = (int)(ref_AutoMachineTimer.rem_hours);
            rem_min = (int)(ref_AutoMachineTimer.rem_minutes);
            rem_sec = (int)(ref_AutoMachineTimer.rem_seconds);
        }
        if(meFTUEController.getInstance !=null)
        {
            // The tutorial controller is told the purchase happened, so its purchase step can be
            // marked done.
            meFTUEController.getInstance.isAutoMachinePurchaseFTUE = true;
        }
        meAnalyticsManager.instance.SET_ATM_Purchase_Events(levelindex,
                                                            meGameController.getInstance.CurrentCusineStack.cuisineID,
                                                            screenstate,
                                                            LevelPlayed,
                                                            rem_hr,
                                                            rem_min,
                                                            rem_sec,
                                                            userid,
                                                            meGameController.playerData.playerCurrencyStack._gems
                                                            );

        // The timer stops only after the analytics have read the remaining time.
        ref_AutoMachineTimer.stopTimer();
    }
    #region AutomachineOfferLogic

    /// <summary>
    /// After the popup is declined, the offer card stays visible in the equipment tab with its
    /// countdown shown, so the player can still buy it before expiry.
    /// </summary>
    public void RejectedAutoMachineOffer()
    {
        for(int i=0;i< applianceCard.Count;i++)
        {
            if (applianceCard[i].cardDetails.Name == "Automatic Machine")
            {
                // The equipment tab is opened first, so the offer card is selected in a visible
                // panel before it is shown and its tags cleared.
                ToggleTab(2);
                applianceCard[i].SelectCard();
                applianceCard[i].gameObject.SetActive(true);
                applianceCard[i].unlockSlotIcon.SetActive(false);
                applianceCard[i].NewTagState(false);
                applianceCard[i].unlockSlotIcon.SetActive(false);
                break;
            }
        }
        // The countdown label is shown on its own here, because SelectCard runs before the card is
        // activated.
        txAutoMachineTimer.transform.parent.gameObject.SetActive(true);

        // Analytics
        int levelindex = meGameController.getInstance.currentXpIndex+1;
        int LevelPlayed = meGameController.playerData.lastlevelplayed;


        meAnalyticsManager.instance.Set_AM_Offer_Time_Started(levelindex,
                                                              LevelPlayed);

        if (meFTUEController.getInstance != null)
        {
            // The tutorial's unlock event is scheduled one second later through Invoke on the
            // controller.
            meFTUEController.getInstance.Invoke("PlayAMUnlockEvent", 1f);
        }
    }

    /// <summary>
    /// Does nothing if the machine was bought. Otherwise the offer is marked expired for good, the
    /// machine is disabled, and the card at index 1 is selected in place of the hidden one.
    /// </summary>
    public void AutoMachineOfferExpired()
    {

        if (meGameController.getInstance.CurrentCusineStack.IsAutoMachinePurchased)
        {
            return;
        }

        // Status 2 makes LoadEquipments_Items skip the offer card on later loads, and Show no
        // longer restarts it.
        AutoMachineOfferStatus = 2;
        ref_AutoMachineTimer.enabled = false; 
        IsAutoMachineEnabled = false;
        for (int i = 0; i < applianceCard.Count; i++)
        {
            // The card is matched by its GameObject name Automatic Machine_Station_Market, and the
            // loop stops after the first match.
            if (applianceCard[i].name == "Automatic Machine_Station_Market")
            {
                applianceCard[i].gameObject.SetActive(false);
                applianceCard[1].SelectCard();
                break;
            }
        }
    }
    #endregion
    /// <summary>
    /// Refreshes activeCard after an upgrade. It grants its stored earningXP, loads next-level
    /// costs and XP, adds to the cuisine's gain or cook-time total and recomputes the percentages,
    /// then saves and redraws. i is the card's row in itemStatus or stations.
    /// </summary>
    public void GetUpdateDetails(UpgradeCardType type, int i)
    {
        cuisineIndex = meCuisineController.instance.selectedCuisineController.cuisineId;
        // The cuisine id is 1-based while cuisineStack is 0-based. The guard keeps an id of 0 at
        // index 0 instead of going to -1.
        if (cuisineIndex > 0)
        {
            cuisineIndex--;
        }
        switch (type)
        {
            case UpgradeCardType.FoodUpgrade:
                // The current level comes from the game controller's saved upgrade state, and the
                // sprite and level shown below follow that value.
                int currentLevel = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, activeCard.cardDetails.ID);
                int nextLevel = currentLevel;
                // The next level is clamped to the last upgrade index. At max level the card keeps
                // showing the last step's costs and XP instead of indexing past the list.
                if (nextLevel < itemStatus[i].upgrades.Count - 1)
                {
                    nextLevel += 1;
                }
                // XP is granted using earningXP from before it is overwritten with the next
                // level's value below. Keep this order.
                meGameController.getInstance.TotalPlayer_XP += activeCard.cardDetails.earningXP;
                playxpvfx();
                activeCard.cardDetails.servingXP = activeCard.itemUpgrade.upgrades[nextLevel].currencyToUpgrade._xp;
                activeCard.cardDetails.earningXP = activeCard.itemUpgrade.upgrades[nextLevel].currencyGainOnUpgrade._xp;

                // ID 9 shows the sprite a level below, as its card does.
                activeCard.SetCardDetails
                 (activeCard.upgradeSprites[activeCard.cardDetails.ID != 9 || currentLevel == 0 ? currentLevel : currentLevel - 1],
                 activeCard.cardDetails.Name,
                 activeCard.cardDetails.ID,
                 (activeCard.itemUpgrade.upgrades[nextLevel].currencyToUpgrade._coins),
                 (activeCard.itemUpgrade.upgrades[nextLevel].currencyToUpgrade._gems),
                 currentLevel,
                 activeCard.cardDetails.earningXP,
                 activeCard.cardDetails.servingXP,
                 i);

                // Reads the gain at the card's stored level and cardIndex, so cardIndex must match
                // the item's position in itemStatus.
                meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData._gainOnUpgrade += (itemStatus[activeCard.cardDetails.cardIndex].upgrades[activeCard.cardDetails.upgradeLevel].currencyGainOnUpgrade._coins);
                // Percent of all possible food coin gain bought so far, truncated to an int.
                // Example: 30 * 100 / 120 = 25.
                meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData.dishPricePercent = (int)(meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData._gainOnUpgrade * 100f / totalgainOnupgrade);

                // The whole-kitchen percentage is recomputed from the card levels after every food
                // or appliance upgrade.
                meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData.wholekitchenUpgrade = getKitchenPercent();
               
                meGameController.getInstance.Save();
                break;
            case UpgradeCardType.ApplianceUpgrade:
                int applianceLevel = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, activeCard.cardDetails.ID);
                // The rename is written into the shared stations table, so it takes effect once
                // and stations[i].Name keeps the suffix for the rest of the session.
                if (stations[i].Name.Equals("Chai Dispenser"))
                {
                    stations[i].Name = "Chai Dispenser_Market";
                    Debug.Log("####  UiMarket tea despencer");
                }
                Debug.Log("###$$ station name" + stations[i].Name);
                int nextcurrentLevel = applianceLevel;
                if (nextcurrentLevel < stations[i].upgrades.Count - 1)
                {
                    nextcurrentLevel += 1;
                }
                    meGameController.getInstance.TotalPlayer_XP += activeCard.cardDetails.earningXP;
                    // Cards with IDs 1 and 2 reaching level 1 are the free starting slots, so no
                    // XP effect plays for them, even though the XP is still added above.
                    if ((activeCard.cardDetails.ID == 1 || activeCard.cardDetails.ID == 2) && applianceLevel == 1)
                    {

                    }
                    else
                    {
                        playxpvfx();
                    }

                    // The next step's XP cost and gain replace the stored values only after the
                    // old earningXP was added above.
                    activeCard.cardDetails.servingXP = activeCard.stationUpgrade.upgrades[nextcurrentLevel].upgradeCost._xp;
                    activeCard.cardDetails.earningXP = activeCard.stationUpgrade.upgrades[nextcurrentLevel].xpGainOnUpgrade;
                activeCard.SetCardDetails
                 (activeCard.upgradeSprites[applianceLevel],
                 activeCard.cardDetails.Name,
                 activeCard.cardDetails.ID,
                 (activeCard.stationUpgrade.upgrades[nextcurrentLevel].upgradeCost._coins),
                 (activeCard.stationUpgrade.upgrades[nextcurrentLevel].upgradeCost._gems),
                 applianceLevel,
                 activeCard.cardDetails.earningXP,
                 activeCard.cardDetails.servingXP,
                 i);
                // Adds the cooking time at the card's stored level and cardIndex, so cardIndex
                // must match the station's row in stations.
                meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData._cookTimeDec += (stations[activeCard.cardDetails.cardIndex].upgrades[activeCard.cardDetails.upgradeLevel].cookingTime);
                // Same ratio for cooking time. Example: 12 * 100 / 48 = 25.
                meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData.cookingTimePercent = (int)(meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData._cookTimeDec * 100f / totalTimeDecKitchen);

                meGameController.playerData.cuisineStack[cuisineIndex].cuisineMarketStatsData.wholekitchenUpgrade = getKitchenPercent();
                meGameController.getInstance.Save();
                break;
            default:
                break;
        }

        // isInit is true during the first UnlockConditions pass. The XP level is only recalculated
        // after that.
        if (!isInit)
        {
            meGameController.getInstance.getXPlevel();
        }

        // The save here follows the XP level update, so both the stats and the new level are
        // stored.
        meGameController.getInstance.Save();
        UpdateDetails(activeCard);
    }
    /// <summary>
    /// The effect is deactivated before it is repositioned so it starts at the XP label and does
    /// not show one frame at its spawn point.
    /// </summary>
    public void playxpvfx()
    {
        // The effect is spawned by name at the XP label's world position, with z set to 0.
        GameObject vfx = welmeVanController.PlayEffects("ME_VFX_XPCollection",
                                                         new Vector3(marketProperties.XpText.transform.position.x,
                                                         marketProperties.XpText.transform.position.y,
                                                         0.0f));
        vfx.SetActive(false);
        vfx.transform.localPosition = new Vector3(marketProperties.XpText.transform.position.x,
                                                         marketProperties.XpText.transform.position.y,
                                                         0.0f);
        meStarCollection collect = vfx.GetComponent<meStarCollection>();
        // The collection effect flies to the shared XP animation object. Its speed and move flag
        // are set while it is inactive, and Init runs after it is re-enabled.
        collect._target = meUIReferences.instance.commomXP_Anim.gameObject;

        collect.speed = 1;
        collect.StartVFXMove = true;
        vfx.SetActive(true);
        collect.Init();
    }
    /// <summary>
    /// Fills the panel for the card. Levels run 0–3 and level 3 counts as fully upgraded. Below 3,
    /// the values for upgradeLevel+1 are read, so each upgrade list needs at least 4 entries.
    /// </summary>
    public void UpdateDetails(UIUpgradeCard card)
    {
        marketProperties.icon.sprite = setThumbnail(card);
        marketProperties.name_Txt.text = "" + card.cardDetails.Name;
        marketProperties.earningXP_Txt.text = "+" + card.cardDetails.earningXP + " XP";
        // Highlight handling matches SelectedCard's, so callers that skip SelectedCard still leave
        // one card highlighted.
        activeCard.Highlighter.SetActive(true);
        if ((prevCard != null) && (prevCard != card))
        {
            prevCard.Highlighter.SetActive(false);
            prevCard = card;
        }
        else
        {
            prevCard = card;
        }

        // At the top level the XP text is hidden, and the button label is reset to Upgrade so a
        // former Unlock label does not remain.
        if (card.cardDetails.upgradeLevel >= 3)
        {
            marketProperties.Unlockat_Text.gameObject.SetActive(false);
            marketProperties.fullyUpg_Text.gameObject.SetActive(true);
            // The premium item (ID 9) shows its refill panel at every level.
            if (card.cardDetails.ID == 9)
            {
                marketProperties.premiumAdditionalInfo.SetActive(true);
                updatePremiumCard();
            }
            else
            {
                marketProperties.premiumAdditionalInfo.SetActive(false);
            }
            marketProperties.XpText.gameObject.SetActive(false);
            marketProperties.LockedIconImage.SetActive(false);
            marketProperties.upgradeButton.transform.GetChild(0).GetComponent<Text>().text = "Upgrade";
        }
        else
        {
            marketProperties.fullyUpg_Text.gameObject.SetActive(false);
            marketProperties.Unlockat_Text.gameObject.SetActive(false);
            marketProperties.upgradeButton.transform.GetChild(0).GetComponent<Text>().text = "Upgrade";

            marketProperties.XpText.gameObject.SetActive(true);
            marketProperties.LockedIconImage.SetActive(false);
            if (card.cardDetails.ID == 9)
            {
                marketProperties.premiumAdditionalInfo.SetActive(true);
                updatePremiumCard();
            }
            else
            {
                marketProperties.premiumAdditionalInfo.SetActive(false);
            }
        }

        // The stat bars depend on the tab type. Decor and other types keep whatever the bars
        // showed before.
        switch (upgType)
        {
            case UpgradeCardType.FoodUpgrade:
                marketProperties.gainBar.SetActive(true);
                marketProperties.PrepBar.SetActive(false);
                marketProperties.GainbarText.text = "Gain per portion";
                // Below the top level the current step and the next step are shown. Example: level
                // 1 shows step 1's coin gain as current and step 2's as the gain after upgrading.
                if (card.cardDetails.upgradeLevel < 3)
                {
                    marketProperties.Currentgain.text = "" + itemStatus[card.cardDetails.cardIndex].upgrades[card.cardDetails.upgradeLevel].currencyGainOnUpgrade._coins;
                    marketProperties.GainOnUpg.text = "" + itemStatus[card.cardDetails.cardIndex].upgrades[(int)(card.cardDetails.upgradeLevel + 1)].currencyGainOnUpgrade._coins;
                }
                else
                {
                    // At the top level the current value is blanked and only the final step's
                    // value is shown.
                    marketProperties.Currentgain.text = "";
                    marketProperties.GainOnUpg.text = "" + itemStatus[card.cardDetails.cardIndex].upgrades[(int)(card.cardDetails.upgradeLevel)].currencyGainOnUpgrade._coins;
                }
                break;
            case UpgradeCardType.ApplianceUpgrade:
                marketProperties.gainBar.SetActive(true);
                // Tabletop and Food Warmer stations have no cooking time, so the prep bar is
                // hidden for them.
                if ((card.cardDetails.Name.Contains(string.Format("Tabletop"))) || (card.cardDetails.Name.Contains(string.Format("TableTop"))) || (card.cardDetails.Name.Equals(string.Format("Food Warmer"))))
                {
                    marketProperties.PrepBar.SetActive(false);
                }
                else
                {
                    marketProperties.PrepBar.SetActive(true);
                }
                marketProperties.GainbarText.text = "Portion at once";
                // The machine card shows one portion and the offer's process time for both current
                // and upgraded values, with its own icon.
                if (card.cardDetails.Name != "Automatic Machine")
                {
                    marketProperties.icon.gameObject.SetActive(true);
                    marketProperties.AutoMachineIcon.gameObject.SetActive(false);
                    // Slots and cooking times follow the same current-versus-next rule as the food
                    // gain. Cooking time is truncated to whole numbers.
                    if (card.cardDetails.upgradeLevel < 3)
                    {
                        marketProperties.Currentgain.text = "" + card.stationUpgrade.upgrades[card.cardDetails.upgradeLevel].unlockedSlots;
                        marketProperties.GainOnUpg.text = "" + card.stationUpgrade.upgrades[(int)(card.cardDetails.upgradeLevel + 1)].unlockedSlots;
                        marketProperties.CurrentPrepTime.text = "" + ((int)(card.stationUpgrade.upgrades[card.cardDetails.upgradeLevel].cookingTime));
                        marketProperties.DecPrepTime.text = "" + ((int)(card.stationUpgrade.upgrades[(int)(card.cardDetails.upgradeLevel + 1)].cookingTime));
                    }
                    else
                    {
                        marketProperties.Currentgain.text = "";
                        marketProperties.GainOnUpg.text = "" + card.stationUpgrade.upgrades[(int)(card.cardDetails.upgradeLevel)].unlockedSlots;
                        marketProperties.CurrentPrepTime.text = "";
                        marketProperties.DecPrepTime.text = "" + ((int)(card.stationUpgrade.upgrades[(int)(card.cardDetails.upgradeLevel)].cookingTime));
                    }
                }
                else
                {
                    marketProperties.Currentgain.text = "" + "1";
                    marketProperties.GainOnUpg.text = "" + "1";
                    marketProperties.CurrentPrepTime.text = "" + gameOffers[0].processTime;
                    marketProperties.DecPrepTime.text = "" + gameOffers[0].processTime;
                    marketProperties.icon.gameObject.SetActive(false);
                    marketProperties.AutoMachineIcon.gameObject.SetActive(true);
                }
                break;
            default:
                break;
        }
        // Runs last so the locked state overrides the values set above. Only the premium card
        // keeps an Unlock button while locked.
        if (activeCard.lockIcon.gameObject.activeSelf)
        {
            marketProperties.icon.sprite = marketProperties.lockedSprite;
            marketProperties.Unlockat_Text.gameObject.SetActive(true);
            // The unlock level comes from the cuisine controller for the current tab type, so
            // upgType must match the card being shown.
            marketProperties.Unlockat_Text.text = "Unlocks at" + "\nLevel " + meCuisineController.instance.selectedCuisineController.getUnlockLevel(upgType,activeCard.cardDetails.ID);
            marketProperties.fullyUpg_Text.gameObject.SetActive(false);
            marketProperties.upgradeButton.gameObject.SetActive(false);
            marketProperties.XpText.gameObject.SetActive(false);
            marketProperties.LockedIconImage.SetActive(true);
            if(activeCard.cardDetails.ID==9)
            {
                marketProperties.premiumAdditionalInfo.SetActive(false);
                marketProperties.upgradeButton.transform.GetChild(0).GetComponent<Text>().text = "Unlock";
            }
            else
            {
                marketProperties.gems_Txt.gameObject.SetActive(false);
                marketProperties.coins_Txt.gameObject.SetActive(false);
                marketProperties.upgradeButton.gameObject.SetActive(false);
                marketProperties.upgradeButton.transform.GetChild(0).GetComponent<Text>().text = "Upgrade";
            }
              

            switch (upgType)
            {
                case UpgradeCardType.FoodUpgrade:
                    marketProperties.gainBar.SetActive(false);
                    marketProperties.PrepBar.SetActive(false);
                    break;
                case UpgradeCardType.ApplianceUpgrade:
                    marketProperties.gainBar.SetActive(false);
                    marketProperties.PrepBar.SetActive(false);
                    break;
                default:
                    break;
            }
        }

        SetCoinsGemsPosition(card);
    }

    /// <summary>
    /// Replaces the panel icon with the sprite returned by activeCard.ResetCard for the current tab
    /// type.
    /// </summary>
    public void ResetCard_Upgrades()
    {
        marketProperties.icon.sprite= activeCard.ResetCard(upgType);
    }
    /// <summary>
    /// Tab 1 is food, 2 is equipment, 3 is decor. During a tutorial event a tab only switches if
    /// the tutorial expects that button. Card selection is skipped during the first load (isInit).
    /// </summary>
    public void ToggleTab(int upgPanel)
    {
        // TogglingTabs is held true for the whole switch, including toggleSelect's SelectCard
        // calls, and cleared at the end.
        TogglingTabs = true;
        switch (upgPanel)
        {
            case 1:
                // When a tutorial event is active and expects another button, the tab stays as it
                // is, but the click sound below still plays outside loading.
                if (meFTUEController.getInstance != null)
                {
                    if (meFTUEController.getInstance.currentEvent != null)
                    {
                        if (meFTUEController.getInstance.checkForButtonClick("FoodToggleButton"))
                        {
                            marketProperties.foodButton.sprite = marketProperties.active;
                            marketProperties.AppButton.sprite = marketProperties.Deactive;
                            marketProperties.FoodButtonIcon.color = marketProperties.activec;
                            marketProperties.AppButtonIcon.color = marketProperties.deactivec;
                            marketProperties.foodPanel_ref.SetActive(true);
                            marketProperties.equipments_ref.SetActive(false);
                            marketProperties.PrepBar.SetActive(false);
                            upgType = UpgradeCardType.FoodUpgrade;
                            if (!isInit)
                            {
                                toggleSelect(1);
                            }
                        }
                    }
                    else
                    {
                        marketProperties.foodButton.sprite = marketProperties.active;
                        marketProperties.AppButton.sprite = marketProperties.Deactive;
                        marketProperties.FoodButtonIcon.color = marketProperties.activec;
                        marketProperties.AppButtonIcon.color = marketProperties.deactivec;
                        marketProperties.foodPanel_ref.SetActive(true);
                        marketProperties.equipments_ref.SetActive(false);
                        marketProperties.PrepBar.SetActive(false);
                        upgType = UpgradeCardType.FoodUpgrade;
                        if (!isInit)
                        {
                            toggleSelect(1);
                        }
                    }
                }
                else
                {
                    marketProperties.foodButton.sprite = marketProperties.active;
                    marketProperties.AppButton.sprite = marketProperties.Deactive;
                    marketProperties.FoodButtonIcon.color = marketProperties.activec;
                    marketProperties.AppButtonIcon.color = marketProperties.deactivec;
                    marketProperties.foodPanel_ref.SetActive(true);
                    marketProperties.equipments_ref.SetActive(false);
                    marketProperties.PrepBar.SetActive(false);
                    upgType = UpgradeCardType.FoodUpgrade;
                    if (!isInit)
                    {
                        toggleSelect(1);
                    }
                }
                break;
            case 2:
                if (meFTUEController.getInstance != null)
                {
                    if (meFTUEController.getInstance.currentEvent != null)
                    {
                        if (meFTUEController.getInstance.checkForButtonClick("EquipmentsToggleButton"))
                        {
                            marketProperties.foodPanel_ref.SetActive(false);
                            marketProperties.equipments_ref.SetActive(true);
                            marketProperties.AppButton.sprite = marketProperties.active;
                            marketProperties.foodButton.sprite = marketProperties.Deactive;
                            marketProperties.AppButtonIcon.color = marketProperties.activec;
                            marketProperties.FoodButtonIcon.color = marketProperties.deactivec;
                            marketProperties.PrepBar.SetActive(true);

                            upgType = UpgradeCardType.ApplianceUpgrade;
                            if (!isInit)
                            {
                                toggleSelect(2);
                            }
                            // The first visit to the equipment section is reported once per device
                            // through its PlayerPrefs flag. The same check appears in each
                            // equipment branch.
                            int value = PlayerPrefs.GetInt("is_Tap_On_Equipment_Section");
                            if (value == 0)
                            {
                                meAnalyticsManager.instance.SetFTUE_Tap_On_Equipment_Section_Event();
                                PlayerPrefs.SetInt("is_Tap_On_Equipment_Section", 1);
                            }
                        }
                    }
                    else
                    {
                        marketProperties.foodPanel_ref.SetActive(false);
                        marketProperties.equipments_ref.SetActive(true);
                        marketProperties.AppButton.sprite = marketProperties.active;
                        marketProperties.foodButton.sprite = marketProperties.Deactive;
                        marketProperties.AppButtonIcon.color = marketProperties.activec;
                        marketProperties.FoodButtonIcon.color = marketProperties.deactivec;
                        upgType = UpgradeCardType.ApplianceUpgrade;
                        if (!isInit)
                        {
                            toggleSelect(2);
                        }

                        int value = PlayerPrefs.GetInt("is_Tap_On_Equipment_Section");
                        if (value == 0)
                        {
                            meAnalyticsManager.instance.SetFTUE_Tap_On_Equipment_Section_Event();
                            PlayerPrefs.SetInt("is_Tap_On_Equipment_Section", 1);
                        }
                    }
                }
                else
                {
                    marketProperties.foodPanel_ref.SetActive(false);
                    marketProperties.equipments_ref.SetActive(true);
                    marketProperties.AppButton.sprite = marketProperties.active;
                    marketProperties.foodButton.sprite = marketProperties.Deactive;
                    marketProperties.AppButtonIcon.color = marketProperties.activec;
                    marketProperties.FoodButtonIcon.color = marketProperties.deactivec;
                    marketProperties.PrepBar.SetActive(true);
                    upgType = UpgradeCardType.ApplianceUpgrade;
                    if (!isInit)
                    {
                        toggleSelect(2);
                    }
                    int value = PlayerPrefs.GetInt("is_Tap_On_Equipment_Section");
                    if (value == 0)
                    {
                        meAnalyticsManager.instance.SetFTUE_Tap_On_Equipment_Section_Event();
                        PlayerPrefs.SetInt("is_Tap_On_Equipment_Section", 1);
                    }
                }

                break;
            // Decor hides both card panels and sets the type, but leaves the tab button sprites
            // and colors unchanged.
            case 3:
                marketProperties.foodPanel_ref.SetActive(false);
                marketProperties.equipments_ref.SetActive(false);
                upgType = UpgradeCardType.DecorUpgrade;
                break;
            default:
                break;
        }
        // No click sound during loading, including the ToggleTab call inside Init.
        if (!Loading)
        {
            if (meGameController.playerData.audioSettings.Sfx == true)
            {
                meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
            }
        }
        TogglingTabs = false;
    }

    /// <summary>
    /// Builds a Resources path from the cuisine id and type folder. For cuisine 1 and food item
    /// Samosa it loads every sprite under Cuisines/1/Food/Samosa, and LoadAll returns an empty
    /// array when nothing is there.
    /// </summary>
    Sprite[] getUpgradedIcon(UpgradeCardType type, string ItemName)
    {
        string Path = null;
        if (type == UpgradeCardType.FoodUpgrade)
        {
            Path = "Cuisines/" + meCuisineController.instance.selectedCuisineController.cuisineId + "/Food/" + ItemName;
        }
        else if (type == UpgradeCardType.ApplianceUpgrade)
        {
            Path = "Cuisines/" + meCuisineController.instance.selectedCuisineController.cuisineId + "/Kitchen/" + ItemName;
        }
        else if (type == UpgradeCardType.DecorUpgrade)
        {
            Path = "Cuisines/" + meCuisineController.instance.selectedCuisineController.cuisineId + "/Decore/" + ItemName;
        }
        return Resources.LoadAll<Sprite>(Path);
    }
    /// <summary>
    /// Same path scheme with _Thumbnails added to the item name, for example
    /// Cuisines/1/Kitchen/Tawa_Thumbnails.
    /// </summary>
    Sprite[] getUpgradedthumbnail(UpgradeCardType type, string ItemName)
    {
        string Path = null;
        if (type == UpgradeCardType.FoodUpgrade)
        {
            Path = "Cuisines/" + meCuisineController.instance.selectedCuisineController.cuisineId + "/Food/" + ItemName + "_Thumbnails";
        }
        else if (type == UpgradeCardType.ApplianceUpgrade)
        {
            Path = "Cuisines/" + meCuisineController.instance.selectedCuisineController.cuisineId + "/Kitchen/" + ItemName + "_Thumbnails";
        }
        else if (type == UpgradeCardType.DecorUpgrade)
        {
            Path = "Cuisines/" + meCuisineController.instance.selectedCuisineController.cuisineId + "/Decore/" + ItemName + "_Thumbnails";
        }
        return Resources.LoadAll<Sprite>(Path);
    }
    #region UPGRADEBAR  
    /// <summary>
    /// 0 hides and 1 shows the market root, each resetting the food scroll to the top first.
    /// </summary>
    public void MarketUI_Events(int state){
        switch (state)
        {
            case 0:
                Canvas.ForceUpdateCanvases();
                foodScroll.verticalNormalizedPosition = 1;
                Canvas.ForceUpdateCanvases();
                root.SetActive(false);
                break;
            case 1:
                Canvas.ForceUpdateCanvases();
                foodScroll.verticalNormalizedPosition = 1;
                Canvas.ForceUpdateCanvases();
                // Coin and gem labels are refreshed before the root is shown, so the balances are
                // current when it appears.
                UIRoot.root.UpdateCoinsNGems();
                root.SetActive(true);
                break;
            default:
                break;
        }
    }
    #endregion




    /// <summary>
    /// Adds 100000 coins and 50 gems, refreshes the balances and saves.
    /// </summary>
    public void AddMoney_Hack()
    {

        meGameController.playerData.playerCurrencyStack._coins += 100000;
        meGameController.playerData.playerCurrencyStack._gems += 50;
        UIRoot.root.UpdateCoinsNGems();
        meGameController.getInstance.Save();
    }
  
    /// <summary>
    /// Unlocks the premium card (ID 9) without charging. UnlockConditions calls it once the card's
    /// level is reached and its market unlock state is not yet set.
    /// </summary>
    void UnlockPrem()
    {
        activeCard.setLock(false);
        activeCard.unlockSlotIcon.SetActive(true);
        activeCard.unlockCard(upgType);
        UpdateDetails(activeCard);
        if (activeCard.cardDetails.upgradeLevel >= 0)
        {
            textUpgradeLevel.text = "Level " + ((activeCard.cardDetails.upgradeLevel) + 1).ToString();
            if (activeCard.cardDetails.upgradeLevel > 1)
            {
                textUpgradeLevel.text = "";
            }
        }
        // UIRoot.root.marketData is this instance, set in Awake, so the type passed is this
        // object's upgType.
        marketProperties.icon.sprite= activeCard.UpdateCard(UIRoot.root.marketData.upgType);
        marketProperties.icon.transform.parent.transform.GetChild(1).gameObject.SetActive(false);

        meGameController.getInstance.Save();
    }

    /// <summary>
    /// Gives the cuisine 1 starting slots (IDs 1 and 2) one level for free. Each PlayerPrefs flag
    /// is set right after, so this happens once per device.
    /// </summary>
    void UnlockStartingSlots()
    {
        // Unlike UnlockPrem, this skips unlockCard and UpdateDetails. It only clears the lock,
        // shows the unlock icon and updates the card.
        activeCard.setLock(false);
        activeCard.unlockSlotIcon.SetActive(true);
        if (activeCard.cardDetails.upgradeLevel >= 0)
        {
            textUpgradeLevel.text = "Level " + ((activeCard.cardDetails.upgradeLevel) + 1).ToString();
            if (activeCard.cardDetails.upgradeLevel > 1)
            {
                textUpgradeLevel.text = "";
            }
        }
        marketProperties.icon.sprite = activeCard.UpdateCard(UIRoot.root.marketData.upgType);
        marketProperties.icon.transform.parent.transform.GetChild(1).gameObject.SetActive(false);

        meGameController.getInstance.Save();
    }

    /// <summary>
    /// Locks or unlocks every card by level. Level 1 is always unlocked, and food cards also unlock
    /// through an early purchase. A card unlocked by level but not yet marked seen gets a NEW tag
    /// and sets the market notification.
    /// </summary>
    public void UnlockConditions()
    {
        // TabState and Loading are reset at the start of each pass. Loading is cleared at the end,
        // so ToggleTab calls made in between play no sound.
        TabState = 1;
        Loading = true;
        int level = 0;
        bool upgradeUnlocked = false;
        isAnyNewApplianceUnlocked = false;
        // PlayerPrefs returns 0 for a missing key, so on a new device both free-slot flags read 0
        // and the starting slots are granted on the first pass.
        int freeSlotAppliance = PlayerPrefs.GetInt("is_first_time_init_Pavslots");
        int freeSlotMPav = PlayerPrefs.GetInt("is_first_time_init_MPavslots");
        for (int i = 0; i < applianceCard.Count; i++)
        {
            level = meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.ApplianceUpgrade, applianceCard[i].cardDetails.ID);
            // getMarketUnlock decides from the card's unlock level. Level 1 cards are unlocked
            // regardless, and the NEW tag is cleared first and set again only for unseen unlocks.
            if (meGameController.getInstance.getMarketUnlock(level) || level == 1)
            {
                applianceCard[i].gameObject.GetComponent<Button>().interactable = true;
                applianceCard[i].setLock(false);
                applianceCard[i].NewTagState(false);
                applianceCard[i].unlockSlotIcon.SetActive(true);
                if (meGameController.getInstance.getMarketUnlock(level) && !meGameController.getInstance.getNewTagMarketState(UpgradeCardType.ApplianceUpgrade, applianceCard[i].cardDetails.ID))
                {
                    applianceCard[i].NewTagState(true);
                    isAnyNewApplianceUnlocked = true;
                    // An unseen Automatic Machine card gets a NEW tag here but does not raise the
                    // market notification.
                    if (applianceCard[i].cardDetails.Name != "Automatic Machine")
                        meGameController.playerData.newUnlockNotificationMarket = true;
                   
                    // A new appliance selects the equipment tab, but a new food unlock later in
                    // the method resets TabState to 1, so food wins.
                    TabState = 2;
                }
                // Only for cuisine 1 and only while the flag is 0. The card becomes activeCard
                // with appliance type, so UnlockStartingSlots acts on it.
                if (applianceCard[i].cardDetails.ID == 1 && freeSlotAppliance == 0 && meCuisineController.instance.selectedCuisineController.cuisineId == 1)
                {
                    upgType = UpgradeCardType.ApplianceUpgrade;
                    activeCard = applianceCard[i];
                    UnlockStartingSlots();
                    PlayerPrefs.SetInt("is_first_time_init_Pavslots", 1);
                }
                if (applianceCard[i].cardDetails.ID == 2 && freeSlotMPav == 0 && meCuisineController.instance.selectedCuisineController.cuisineId == 1)
                {
                    upgType = UpgradeCardType.ApplianceUpgrade;
                    activeCard = applianceCard[i];
                    UnlockStartingSlots();
                    PlayerPrefs.SetInt("is_first_time_init_MPavslots", 1);
                }
                // The machine card never shows the unlock slot icon, even when unlocked.
                if (applianceCard[i].cardDetails.Name == "Automatic Machine")
                {
                    applianceCard[i].unlockSlotIcon.SetActive(false);
                }
            }
            else
            {
                applianceCard[i].NewTagState(false);
                applianceCard[i].setLock(true);
                applianceCard[i].unlockSlotIcon.SetActive(false);
            }

        }
        for (int i = 0; i < foodCard.Count; i++)
        {
            // upgType is set to food on every iteration, so UnlockPrem acts with the food type and
            // the pass ends with upgType on food.
            upgType = UpgradeCardType.FoodUpgrade;
            level = meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.FoodUpgrade, foodCard[i].cardDetails.ID);
            // A food card also counts as unlocked when the game controller reports it bought
            // early, even below its unlock level.
            upgradeUnlocked = meGameController.getInstance.getUnlockstate(UpgradeCardType.FoodUpgrade, foodCard[i].cardDetails.ID);
            if (meGameController.getInstance.getMarketUnlock(level) || level == 1 || upgradeUnlocked)
            {
                foodCard[i].gameObject.GetComponent<Button>().interactable = true;
                foodCard[i].NewTagState(false);
                foodCard[i].setLock(false);
                foodCard[i].unlockSlotIcon.SetActive(true);
                // The premium card is unlocked for free the first time its market unlock state is
                // still unset.
                if (foodCard[i].cardDetails.ID == 9 && !meGameController.getInstance.getUnlockMarketState(UpgradeCardType.FoodUpgrade, foodCard[i].cardDetails.ID))
                {
                    activeCard = foodCard[i];
                    UnlockPrem();
                }
                if (meGameController.getInstance.getMarketUnlock(level) && !meGameController.getInstance.getNewTagMarketState(UpgradeCardType.FoodUpgrade, foodCard[i].cardDetails.ID))
                {
                    foodCard[i].NewTagState(true);
                    meGameController.playerData.newUnlockNotificationMarket = true;
                    TabState = 1;
                }
            }
            else
            {
                foodCard[i].NewTagState(false);
                foodCard[i].setLock(true);
                foodCard[i].unlockSlotIcon.SetActive(false);
            }
        }

        // On the first run (isInit) no tab switch happens. isInit is cleared afterwards, so later
        // calls do switch.
        if (!isInit)
        {
            ToggleTab(TabState);
        }
        isInit = false;
        Loading = false;
    }
    /// <summary>
    /// Selects a card in the chosen tab: the first card, then the first newly unlocked one. Outside
    /// the first load, each new card is marked seen, which clears its notification.
    /// </summary>
    private void toggleSelect(int tab)
    {
        int level;
        bool upgradeUnlocked;
        // unlockFood records that a newly unlocked card has already been selected in this call.
        // Both tabs reuse it, so only the first new card is selected.
        bool unlockFood = true;
        switch (tab)
        {
            case 1:
                unlockFood = false;
                for (int i = 0; i < foodCard.Count; i++)
                {
                    level = meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.FoodUpgrade, foodCard[i].cardDetails.ID);
                    upgradeUnlocked = meGameController.getInstance.getUnlockstate(UpgradeCardType.FoodUpgrade, foodCard[i].cardDetails.ID);
                    if (meGameController.getInstance.getMarketUnlock(level) || level == 1 || upgradeUnlocked)
                    {
                        // The first card is selected again for every unlocked card found, so with
                        // no new unlocks the tab ends on foodCard[0].
                        foodCard[0].SelectCard();
                        foodCard[i].NewTagState(false);
                        if (meGameController.getInstance.getMarketUnlock(level) && !meGameController.getInstance.getNewTagMarketState(UpgradeCardType.FoodUpgrade, foodCard[i].cardDetails.ID))
                        {
                            if (!isInit)
                            {
                                isFoodTabSeen = true;
                            }
                            if (!unlockFood)
                            {
                                foodCard[i].SelectCard();
                                unlockFood = true;
                            }
                            if (!isInit)
                            {
                                if (isFoodTabSeen)
                                {
                                    meGameController.getInstance.setNewTagMarket(UpgradeCardType.FoodUpgrade, foodCard[i].cardDetails.ID, true);
                                    isFoodTabSeen = false;
                                    // The market notification stays on while any appliance still
                                    // has an unseen unlock.
                                    if (!isAnyNewApplianceUnlocked)
                                    {
                                        meGameController.playerData.newUnlockNotificationMarket = false;
                                    }
                                }
                            }
                            // The NEW tag stays visible for this session after the card is marked
                            // seen. UnlockConditions clears it on the next pass.
                            foodCard[i].NewTagState(true);
                            meGameController.getInstance.Save();
                        }
                    }
                    // The scroll reset runs on every iteration, so the list stays at the top after
                    // the selections above.
                    foodScroll.verticalNormalizedPosition = 1;
                }
                isInit = false;
                break;
            case 2:
                unlockFood = false;
                for (int i = 0; i < applianceCard.Count; i++)
                {
                    level = meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.ApplianceUpgrade, applianceCard[i].cardDetails.ID);
                    if (meGameController.getInstance.getMarketUnlock(level) || level == 1)
                    {
                        // Falls back to the second card when the first is hidden, as the offer
                        // card can be.
                        if (applianceCard[0].gameObject.activeSelf)
                        {
                            applianceCard[0].SelectCard();
                        }
                        else
                        {
                            applianceCard[1].SelectCard();
                        }
                        applianceCard[i].NewTagState(false);
                        if (meGameController.getInstance.getMarketUnlock(level) && !meGameController.getInstance.getNewTagMarketState(UpgradeCardType.ApplianceUpgrade, applianceCard[i].cardDetails.ID))
                        {

                            if (!isInit)
                            {
                                isAppTabSeen = true;
                            }
                            // Only an active card can take the new-card selection, so a hidden
                            // offer card is passed over.
                            if (!unlockFood && applianceCard[i].gameObject.activeSelf)
                            {
                                applianceCard[i].SelectCard();
                                unlockFood = true;
                            }
                            if (!isInit)
                            {
                                if (isAppTabSeen)
                                {
                                    meGameController.getInstance.setNewTagMarket(UpgradeCardType.ApplianceUpgrade, applianceCard[i].cardDetails.ID, true);
                                    // In the equipment tab the notification is cleared as soon as
                                    // one new appliance is marked seen.
                                    meGameController.playerData.newUnlockNotificationMarket = false;
                                    isAppTabSeen = false;
                                }
                            }
                            applianceCard[i].NewTagState(true);
                            // The Automatic Machine card never keeps a NEW tag.
                            if (applianceCard[i].cardDetails.Name == "Automatic Machine")
                    {
                        applianceCard[i].NewTagState(false);
                    }
                    meGameController.getInstance.Save();
                        }
                    }
                }
                equipmentsScroll.verticalNormalizedPosition = 1;
                isInit = false;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Picks the thumbnail for the card's level, or the card's own thumbnail when no level sprites
    /// are set.
    /// </summary>
    Sprite setThumbnail(UIUpgradeCard card)
    {
        // With thumbnails set, upgradeLevel indexes them directly, so a card that reaches level 3
        // needs four thumbnails.
        if (card.thumbnail_Sprites.Length > 0)
        {
            return card.thumbnail_Sprites[card.cardDetails.upgradeLevel];
        }
        else
        {
            return card.cardDetails.Thumbnail.sprite;
        }
    }
    void sortAppliances()
    {
        for (int i = 0; i < Appliance_sortOrder.Count; i++)
        {
            for (int j = 1; j < Appliance_sortOrder.Count; j++)
            {

            }
        }
    }
    #region kitchenUpgradeProgress
    /// <summary>
    /// Returns overall kitchen progress as a whole percent: upgrade steps taken across food and
    /// appliance cards, divided by the steps available. Each card is assumed to have four levels
    /// (0–3), so it contributes three steps. Integer division truncates the result.
    /// </summary>
    public int getKitchenPercent()
    {
        int kitcheValue = 0;
        int foodvalue = 0;
        int totalkitchanvalue = 0;
        // Food steps available: three per item. For example, 5 items give 5*4-5 = 15.
        totalkitchanvalue = (itemStatus.Count * (4)) - itemStatus.Count;
        int totalappValue = 0;

        if (meCuisineController.instance.selectedCuisineController.cuisineId == 1)
        {
            // For cuisine 1, a list of exactly 8 appliance cards takes 3 more steps off the total.
            // Example: 8*4-3-8 = 21, and the -2 below brings it to 19.
            if (applianceCard.Count == 8)
            {
                totalappValue = (applianceCard.Count * 4) - 3 - applianceCard.Count;
            }
            else
            {
                totalappValue = (applianceCard.Count * 4) - applianceCard.Count;
            }


        }
        else
        {
            totalappValue = (applianceCard.Count * 4) - applianceCard.Count;
        }

        if (meCuisineController.instance.selectedCuisineController.cuisineId == 1)
        {
            // For cuisine 1, two more steps come off, matching the IDs 1 and 2 adjustments below.
            totalappValue -= 2;
        }

        // Appliance steps taken are summed per card, with the cuisine 1 adjustments below.
        for (int i = 0; i < applianceCard.Count; i++)
        {
            if (meCuisineController.instance.selectedCuisineController.cuisineId == 1)
            {
                // For cuisine 1, cards with IDs 1 and 2 at level 1 count nothing, because
                // UnlockConditions starts them there for free. The Automatic Machine card never
                // counts.
                if ((applianceCard[i].cardDetails.ID == 1 || applianceCard[i].cardDetails.ID == 2) && applianceCard[i].cardDetails.upgradeLevel == 1)
                {

                }
                else if (applianceCard[i].cardDetails.Name != "Automatic Machine")
                {
                    kitcheValue += applianceCard[i].cardDetails.upgradeLevel;
                }
                // Above level 1, cards with IDs 1 and 2 give back one step, so only paid levels
                // beyond the free one are counted.
                if (applianceCard[i].cardDetails.ID == 1 || applianceCard[i].cardDetails.ID == 2) {
                    if (applianceCard[i].cardDetails.upgradeLevel > 1)
                    {
                        kitcheValue -= 1;
                    }
                }


            }
            // For cuisine 2 every appliance card's level counts in full, the machine card
            // included. For a cuisine id other than 1 or 2, appliances add nothing to the
            // numerator.
            if (meCuisineController.instance.selectedCuisineController.cuisineId == 2)
            {
                kitcheValue += applianceCard[i].cardDetails.upgradeLevel;
            }


        }
        // Each food card's level counts as that many steps taken. A card at level 3 adds 3.
        for (int i = 0; i < foodCard.Count; i++)
        {
            foodvalue += foodCard[i].cardDetails.upgradeLevel;
        }
        // The denominator must be non-zero. Example: (10 + 7) * 100 / (15 + 19) = 1700 / 34 = 50.
        return (((foodvalue + kitcheValue) * 100) / (totalkitchanvalue + totalappValue));
    }
    #endregion

    #region premiumMarketRefill

    /// <summary>
    /// Refilling costs 2 gems and adds 8 premium items. The label cost comes from Remote Config,
    /// but 2 gems are always charged here.
    /// </summary>
    public void premiumMarketRefill()
    {
        // The check and the charge both use the fixed 2 gems, whatever updatePremiumCard shows.
        if (meGameController.playerData.playerCurrencyStack._gems >= 2)
        {
            meGameController.playerData.playerCurrencyStack._gems -= 2;
            meGameController.playerData.playerCurrencyStack._gemsSpent += 2;
            UIRoot.root.UpdateCoinsNGems();
            // The premium count grows by 8 and is saved, and the panel text is refreshed from the
            // saved value.
            meGameController.getInstance.CurrentCusineStack.TotalPremiumCount = meGameController.getInstance.CurrentCusineStack.TotalPremiumCount + 8;
            meGameController.getInstance.Save();
            updatePremiumCard();

            int levelindex = meGameController.getInstance.currentXpIndex+1;
            int LevelPlayed = meGameController.getInstance.CurrentCusineStack.lastPlayedLevel;
            meAnalyticsManager.instance.Set_Item_Refill_Event
                                        (levelindex,
                                         "Market_Screen",
                                         "GulabJamun",
                                         8,
                                         8,
                                         8,
                                         LevelPlayed,
                                         meCuisineController.instance.selectedCuisineController.cuisineId);
        }
        else
        {
            // Without 2 gems nothing is charged and the no-gems popup opens.
            UIRoot.root.UINoJems.manualShow();
        }

    }
    /// <summary>
    /// Shows the current premium item count and the refill cost label on the premium panel.
    /// </summary>
    public void updatePremiumCard()
    {
        marketProperties.premiumCountText.text = "" + meGameController.getInstance.CurrentCusineStack.TotalPremiumCount;
        // A Remote Config value of 0 or below shows the default cost of 2.
        if (meFireRemote.meFireremote.premiumItemGemCost > 0)
        {
            marketProperties.premiumGemsFillText.text = meFireRemote.meFireremote.premiumItemGemCost.ToString();
        }
        else
        {
            marketProperties.premiumGemsFillText.text = "2";
        }
      
    }
    #endregion

    #region automaticMachine
    /// <summary>
    /// Flips the stored toggle. Turning it on shows the machine's fixed stats and hides the
    /// upgrade. Turning it off restores the active card's panel.
    /// </summary>
    public void ToggleAumaticMachineUse()
    {
        IsAutoMachineEnabled = !IsAutoMachineEnabled;
        if (IsAutoMachineEnabled)
        {
            ToggleAutoMachine.rectTransform.localPosition = new Vector3(ToggleAutoMachine.rectTransform.localPosition.x, 18, 0);
            ToggleAutoMachine.sprite = ToggleSprites[0];
            marketProperties.Currentgain.text = "";
            marketProperties.GainOnUpg.text = "1";
            marketProperties.CurrentPrepTime.text = "";
            marketProperties.DecPrepTime.text = "3";
            marketProperties.upgradeButton.gameObject.SetActive(false);
            marketProperties.icon.gameObject.SetActive(false);
            marketProperties.AutoMachineIcon.gameObject.SetActive(true);
            textUpgradeLevel.gameObject.SetActive(false);
            marketProperties.name_Txt.text = "Automatic Machine";
            marketProperties.XpText.gameObject.SetActive(false);
        }
        else
        {
            // Turning the machine off moves the toggle to y -18 with the off sprite, then
            // UpdateDetails redraws the upgrade stats before the card's own name is shown again.
            ToggleAutoMachine.rectTransform.localPosition = new Vector3(ToggleAutoMachine.rectTransform.localPosition.x, -18, 0);
            ToggleAutoMachine.sprite = ToggleSprites[1];
            UpdateDetails(activeCard);
            marketProperties.name_Txt.text = activeCard.cardDetails.Name;
        }
        SetCoinsGemsPosition(activeCard);
    }
    #endregion
    #region coinsGemsPosition
    /// <summary>
    /// Places the cost labels: gems only, coins only, or both side by side. Maxed or locked cards
    /// hide both labels and the button, except the premium card, which keeps its button below level
    /// 3.
    /// </summary>
    void SetCoinsGemsPosition(UIUpgradeCard card)
    {
        // Gems only: coins hidden, gems label at x -26.1. Coins only: gems hidden, coins at x 72.
        // Anything else shows both side by side, so costs of 0 and 0 show two labels reading 0.
        if (card.cardDetails.coinsCost == 0 && card.cardDetails.gemsCost != 0)
        {
            marketProperties.coins_Txt.gameObject.SetActive(false);
            marketProperties.gems_Txt.gameObject.SetActive(true);
            marketProperties.gems_Txt.rectTransform.localPosition = new Vector3(-26.1f, 0);
            marketProperties.gems_Txt.text = "" + card.cardDetails.gemsCost;
            marketProperties.upgradeButton.gameObject.SetActive(true);
        }
        else if (card.cardDetails.gemsCost == 0 && card.cardDetails.coinsCost != 0)
        {
            marketProperties.gems_Txt.gameObject.SetActive(false);
            marketProperties.coins_Txt.gameObject.SetActive(true);
            marketProperties.coins_Txt.rectTransform.localPosition = new Vector3(72f, 0);
            marketProperties.coins_Txt.text = "" + card.cardDetails.coinsCost;
            marketProperties.upgradeButton.gameObject.SetActive(true);
        }
        else
        {
            marketProperties.coins_Txt.gameObject.SetActive(true);
            marketProperties.gems_Txt.gameObject.SetActive(true);
            marketProperties.coins_Txt.text = "" + card.cardDetails.coinsCost;
            marketProperties.gems_Txt.text = "" + card.cardDetails.gemsCost;
            marketProperties.coins_Txt.rectTransform.localPosition = new Vector3(19.7f, 0);
            marketProperties.gems_Txt.rectTransform.localPosition = new Vector3(25.6f, 0);
            marketProperties.upgradeButton.gameObject.SetActive(true);
        }

        // The exception checks activeCard's id, while the level and lock checks read the card
        // passed in.
        if (activeCard.cardDetails.ID != 9)
        {
            if (card.cardDetails.upgradeLevel >= 3 || card.lockIcon.gameObject.activeSelf)
            {
                marketProperties.coins_Txt.gameObject.SetActive(false);
                marketProperties.gems_Txt.gameObject.SetActive(false);
                marketProperties.upgradeButton.gameObject.SetActive(false);
            }
        }

       
        // A locked card also shrinks the panel icon to 0.55 and lowers it, and hides both stat
        // bars. An unlocked card restores scale 1 at the origin.
        if (card.lockIcon.gameObject.activeSelf)
        {
            marketProperties.upgradeButton.gameObject.SetActive(false);
            marketProperties.icon.rectTransform.localScale = new Vector3(0.55f, 0.55f, 0.55f);
            marketProperties.icon.rectTransform.localPosition = new Vector3(0.0f, -20.78f, 0);
            marketProperties.gainBar.SetActive(false);
            marketProperties.PrepBar.SetActive(false);
            
        }
        else
        {
            marketProperties.icon.rectTransform.localScale = new Vector3(1.0f, 1.0f, 1f);
            marketProperties.icon.rectTransform.localPosition = new Vector3(0, 0, 0);
            
        }

        // Kadai and Tawa show the toggle row only once the machine is bought. While it is enabled,
        // the cost labels and the object carrying the upgradeButton Animator are hidden.
        if ((activeCard.cardDetails.Name == "Kadai") || (activeCard.cardDetails.Name == "Tawa"))
        {
            ToggleAutoMachine.transform.parent.gameObject.SetActive(meGameController.getInstance.CurrentCusineStack.IsAutoMachinePurchased);
            if (IsAutoMachineEnabled)
            {
                marketProperties.coins_Txt.gameObject.SetActive(false);
                marketProperties.gems_Txt.gameObject.SetActive(false);
                upgradeButton.gameObject.SetActive(false);
            }
        }

        // The premium card keeps the animated button below level 3. At the top level its costs and
        // upgrade button are hidden.
        if (activeCard.cardDetails.ID == 9)
        {
            if (card.cardDetails.upgradeLevel < 3)
            {
                upgradeButton.gameObject.SetActive(true);
            }
            else
            {
                marketProperties.coins_Txt.gameObject.SetActive(false);
                marketProperties.gems_Txt.gameObject.SetActive(false);
                marketProperties.upgradeButton.gameObject.SetActive(false);
            }

        }
    }

    #endregion
}
