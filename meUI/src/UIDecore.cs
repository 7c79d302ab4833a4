/*
 * Runs the decor upgrade screen for the selected cuisine. Awake registers the object as the
 * singleton and on UIRoot, fits the layout to the camera aspect, copies the cuisine's decor data,
 * and sums per-stat totals from the decor controllers. Show then turns the player's saved decor
 * stats into slider fractions using those totals. The cards preview upgrades through
 * updateUpgradable_Stats, open the stats popup and receive the ad callback. Closing routes to the
 * market, level selection or world map; the world map path also unloads the decor scene. The
 * totals must be filled before Show, because every percent is divided by them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;

public class UIDecore : UIBaseProperty
{

    /// <summary>
    /// Set by Awake and by Init; whichever runs last wins.
    /// </summary>
    public static UIDecore instance;

    /// <summary>
    /// Filled by getDecoreData, which appends the cuisine's decores, and searched by ID in
    /// getDecoreUpg_Data.
    /// </summary>
    public List<DecoreUpgradeStatus> decoreItemsData;
    /// <summary>
    /// Card list walked by the timer check, deselection, open events, listener setup and the
    /// delayed instance registration.
    /// </summary>
    public meDecoreItem[] decoreCards;
    public meDecoreItem lastSelected;
    public meDecoreItem currentSelected;
    public List<meDecoreController> decoreControllers;

    /// <summary>
    /// Each entry links one stat to the controllers that feed it; getTotalParameters sums over
    /// these.
    /// </summary>
    public List<affectedData> affectedParameters = new List<affectedData>();

    /// <summary>
    /// The four totals are the denominators of every percent in update_Stats and
    /// updateUpgradable_Stats. The summing methods add to them with +=, so they grow each time
    /// those methods run.
    /// </summary>
    [HideInInspector]
    public float totalCustWaitTime;
    [HideInInspector]
    public float totalTipTime;
    [HideInInspector]
    public float totalTipAmount;
    [HideInInspector]
    public float totalExtraCust;

    /// <summary>
    /// Whole percents, truncated by the int cast. For example, 3 out of a total of 7 gives 300/7 =
    /// 42.86, stored as 42.
    /// </summary>
    private int extraCustomerpercent;
    private int tipTimneInc_Percent;
    private int tipAmtInc_Percent;
    private int customerWaitTime_Percent;

    [Space(10)]
    [Header("UI stats References")]
    public Slider Fill_ExtraClients;
    public Slider Fill_ExtraClients_Upg;
    public Slider Fill_Customer_waitingTime;
    public Slider Fill_Customer_waitingTime_Upg;
    public Slider Fill_TipAmountInc;
    public Slider Fill_TipAmountInc_Upg;
    public Slider Fill_TipTimeInc;
    public Slider Fill_TipTimeInc_Upg;
    public Text ExtraClients_text;
    public Text Customer_waitingTime_text;
    public Text TipAmountInc_text;
    public Text TipTimeInc_text;

    [Space(10)]
    public GameObject statepanel;
    public Animator MarketButtonAnim;
    public Animator LevelSelectionButtonAnim;
    public Animator DecorStateAnim;
    public Animator HomeButtonAnim;
    public ScrollRect decoreRect;
    public GameObject decorContent;
    [Space(10)]
    public string tryit = "";
    public GameObject Particalesystem;
    public GameObject ButtonsRoot;
    /// <summary>
    /// Card waiting on a rewarded video. It is consumed and cleared by watchVideoCallBack.
    /// </summary>
    public meDecoreItem decoreAdItem;
    /// <summary>
    /// Horizontal limit for the scroll content, equal to 940 - 300 * aspect. At 16:9 (aspect 1.778)
    /// this is about 406.7; at 4:3 (1.333) it is 540.
    /// </summary>
    public float Bound;
    public GameObject StatsPopup;
    /// <summary>
    /// Holds a second set of stat sliders, which update_Stats and updateUpgradable_Stats keep in
    /// step with this screen's sliders.
    /// </summary>
    public DecoreStatsPopup PopupStats;
    public GameObject menuUpgradeButton;

    /// <summary>
    /// Blink phase flags: down fades the dot toward black, up fades it back to origColor.
    /// </summary>
    private bool up;
    private bool down;
    private Color lerpedColor;
    /// <summary>
    /// Colour the blink returns to, read in Awake from the first child Image of upgrade slot 0.
    /// </summary>
    private Color origColor;
    private Image tempDot;

    void Awake()
    {
        instance = this;
        canvasRoot.worldCamera = UIRoot.root.mainCamera;

        UIRoot.root.uiDecore = this;
        // An aspect between 1.3 and 1.34 (about 4:3) shrinks the buttons to 78% and moves them
        // down 70 units. Bound uses the same formula in both branches.
        if (UIRoot.root.mainCamera.aspect > 1.3f && UIRoot.root.mainCamera.aspect < 1.34f)
        {
            ButtonsRoot.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);
            ButtonsRoot.transform.localPosition = new Vector3(0, -70, 0);
            Bound = 940 - 300 * UIRoot.root.mainCamera.aspect;
        }
        else
        {
            ButtonsRoot.transform.localScale = new Vector3(1, 1, 1);
            ButtonsRoot.transform.localPosition = new Vector3(0, 0, 0);
            Bound = 940 - 300 * UIRoot.root.mainCamera.aspect;
            print("........................." + Bound);
        }
        // The popup uses Camera.main's aspect with the same 1.3 to 1.34 range, not the UIRoot
        // camera.
        if(Camera.main.aspect > 1.3f && Camera.main.aspect < 1.34f)
        {
            StatsPopup.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);
        }
        else
        {
            StatsPopup.transform.localScale = new Vector3(1f, 1f, 1f);
        }
        // Starts a coroutine that waits 2 seconds, so card instance registration finishes after
        // getDecoreData below.
        initDecoreInstances();
        getDecoreData();
        // Needs PopupStats.upgradeSlots to have at least one slot with a child Image.
        origColor = PopupStats.upgradeSlots[0].transform.GetChild(0).GetComponent<Image>().color;
    }

    /// <summary>
    /// Looks the object up in the scene, for callers that run before Awake has set instance; logs
    /// an error if none exists.
    /// </summary>
    public static void Init()
    {
        UIDecore.instance = FindObjectOfType<UIDecore>();
        if (UIDecore.instance == null)
        {
            Debug.LogError("There is no Cuisine Controller in the Game!");
        }
    }

    /// <summary>
    /// Clamps only while the scroll rect has horizontal velocity, keeping the content x within
    /// [-Bound, Bound].
    /// </summary>
    void Update()
    {
        if (decoreRect.velocity.x != 0)
        {
            if (decoreRect.content.localPosition.x < -Bound)
            {
                Vector3 v = new Vector3(-Bound, decoreRect.content.localPosition.y, decoreRect.content.localPosition.z);
                decoreRect.content.localPosition = v;
            }
            else if (decoreRect.content.localPosition.x > Bound)
            {
                Vector3 v = new Vector3(Bound, decoreRect.content.localPosition.y, decoreRect.content.localPosition.z);
                decoreRect.content.localPosition = v;
            }
        }
    }

    /// <summary>
    /// The three button handlers share one pattern: clear the screen state, lower the ShowState
    /// bool if it is raised, then fire the ButtonTap trigger on their own button.
    /// </summary>
    public void MarketButtonClick()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        if (DecorStateAnim.GetBool("ShowState") == true)
        {
            DecorStateAnim.SetBool("ShowState", false);
        }
        MarketButtonAnim.SetTrigger("ButtonTap");
    }
    public void homeButtonClick()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        if (DecorStateAnim.GetBool("ShowState") == true)
        {
            DecorStateAnim.SetBool("ShowState", false);
        }
        HomeButtonAnim.SetTrigger("ButtonTap");
    }

    public void levelSelectionButtonClick()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        if (DecorStateAnim.GetBool("ShowState") == true)
        {
            DecorStateAnim.SetBool("ShowState", false);
        }
        LevelSelectionButtonAnim.SetTrigger("ButtonTap");
    }

    /// <summary>
    /// For each card, copies its ID and instance ID into its meTimer, then asks the cuisine stack
    /// for the update state, passing the card ID twice. Only when that returns false and the timer
    /// has started does it check the elapsed time.
    /// </summary>
    public void checkIfDecoreUpdateTimefinished()
    {
        meTimer _timer;
        for (int i = 0; i < UIRoot.root.uiDecore.decoreCards.Length; i++)
        {
            _timer = UIRoot.root.uiDecore.decoreCards[i].GetComponent<meTimer>();
            _timer.itemID = UIRoot.root.uiDecore.decoreCards[i].cardDetails.ID;
            _timer.instanceID = UIRoot.root.uiDecore.decoreCards[i].cardDetails.instanceID.ToString();
            if (_timer.instanceID != null)
            {
                if (!meGameController.getInstance.CurrentCusineStack.getDecoreWhenUpdatedState(_timer.itemID, UIRoot.root.uiDecore.decoreCards[i].cardDetails.ID))
                {
                    if (_timer.checkforTimer_Start())
                        _timer.CheckTime_Difference();
                }
            }
        }
    }
    
    /// <summary>
    /// When an FTUE controller exists, the call does anything only while no FTUE event is current;
    /// otherwise both branches do the same work. Opening refreshes the selected card's finished
    /// upgrades, starts the blink if its timer runs, hides the market and level buttons, and plays
    /// a click when SFX is on. Opening needs currentSelected to be set.
    /// </summary>
    public void OpenStatsPopup(bool ShouldOpen)
    {
        if (meFTUEController.getInstance != null)
        {
            if (meFTUEController.getInstance.currentEvent == null)
            {
                if (ShouldOpen)
                {
                    currentSelected.CheckForFinishedUpgrade();
                    StatsPopup.SetActive(true);
                    if (currentSelected.timerRef.checkforTimer_Start())
                    {
                        StartUpgradeBlinking();
                    }
                    UIRoot.root.uiDecore.MarketButtonAnim.gameObject.SetActive(false);
                    UIRoot.root.uiDecore.LevelSelectionButtonAnim.gameObject.SetActive(false);
                    if (meGameController.playerData.audioSettings.Sfx == true)
                    {
                        meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
                    }
                }
                else
                {
                    // Stops the repeating blink step so it does not keep changing the dot after
                    // the popup closes.
                    if (IsInvoking("startStatsUpgrade_Gratification"))
                    {
                        CancelInvoke("startStatsUpgrade_Gratification");
                    }
                    UIRoot.root.uiDecore.MarketButtonAnim.gameObject.SetActive(true);
                    UIRoot.root.uiDecore.LevelSelectionButtonAnim.gameObject.SetActive(true);
                }
                // The animator bool follows ShouldOpen on both open and close.
                PopupStats.DecorAnim.SetBool("GenericPopUp", ShouldOpen);
            }
        }
        else
        {
            if (ShouldOpen)
            {
                currentSelected.CheckForFinishedUpgrade();
                StatsPopup.SetActive(true);
                if (currentSelected.timerRef.checkforTimer_Start())
                {
                    StartUpgradeBlinking();
                }
                UIRoot.root.uiDecore.MarketButtonAnim.gameObject.SetActive(false);
                UIRoot.root.uiDecore.LevelSelectionButtonAnim.gameObject.SetActive(false);
                if (meGameController.playerData.audioSettings.Sfx == true)
                {
                    meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
                }
            }
            else
            {
                if (IsInvoking("startStatsUpgrade_Gratification"))
                {
                    CancelInvoke("startStatsUpgrade_Gratification");
                }
                UIRoot.root.uiDecore.MarketButtonAnim.gameObject.SetActive(true);
                UIRoot.root.uiDecore.LevelSelectionButtonAnim.gameObject.SetActive(true);
            }
            PopupStats.DecorAnim.SetBool("GenericPopUp", ShouldOpen);
        }
    }

    /// <summary>
    /// Blinks the slot at index currentSelected.upgLvl, so upgLvl must be inside upgradeSlots. It
    /// starts in the fade-to-black phase and steps every 0.05 s, 20 times a second. Nothing happens
    /// unless the popup is active.
    /// </summary>
    public void StartUpgradeBlinking()
    {
        if (StatsPopup.activeSelf == true)
        {
            PopupStats.upgradeSlots[currentSelected.upgLvl].transform.GetChild(0).gameObject.SetActive(true);
            tempDot = null;
            up = false;
            down = true;
            tempDot = PopupStats.upgradeSlots[currentSelected.upgLvl].transform.GetChild(0).GetComponent<Image>();
            tempDot.gameObject.SetActive(true);
            InvokeRepeating("startStatsUpgrade_Gratification", 0f, 0.05f);
        }
    }


    /// <summary>
    /// 0 opens the market, 1 opens level selection and 2 loads the world map; any other value only
    /// deselects the cards.
    /// </summary>
    public void OnDecorClose(int state)
    {
        deSelectItems();
        switch (state)
        {
            case 0:
                UIRoot.root.marketData.Show();
                Hide();
                break;
            case 1:
                UIRoot.root.levelSelection.Show();
                Hide();
                break;
            case 2:
                // Both screen states are set before loading. The market, decor and loaded cuisine
                // scenes are unloaded after Hide.
                meGameController.getInstance.screenstate = meGameController.ScreenState.WorldMap;
                meGameController.getInstance.tempScreenState = meGameController.ScreenState.WorldMap;
                meCuisineController.instance.clearSceneLoad();
                meCuisineController.instance.LoadWorldMap(1);
                meCuisineController.instance.IntermediateLoad();
                StartCoroutine(waitForWorldMap());
                meAudioController.instance.setBG_Music(BGStates.WORLDMAP_MUSIC);
                Hide();
                if (UIRoot.root.marketData != null)
                {
                    UIRoot.root.marketData.SceneUnload();
                }
                this.SceneUnload();
                if (meCuisineController.instance.LoadedCuisineSetup != null)
                {
                    meCuisineController.instance.LoadedCuisineSetup.SceneUnload();
                }
                break;

        }
    }
    /// <summary>
    /// Polls every frame until the world map registers on UIRoot, then sets its CuisineFocus to 2.
    /// </summary>
    IEnumerator waitForWorldMap()
    {
        yield return new WaitWhile(() => UIRoot.root.worldmap == null);
        UIRoot.root.worldmap.worldcuisine.SetInteger("CuisineFocus", 2);
    }

    /// <summary>
    /// Linear search where the first entry with a matching ID wins. Returns null when the list is
    /// empty or no ID matches. An upgLvl outside that entry's upgrades throws.
    /// </summary>
    public DecoreUpgrade getDecoreUpg_Data(int id, int upgLvl)
    {
        if (decoreItemsData.Count > 0)
        {
            for (int i = 0; i < decoreItemsData.Count; i++)
            {
                if (id == decoreItemsData[i].ID)
                {
                    return decoreItemsData[i].upgrades[upgLvl];
                }
            }
        }
        return null;
    }

    #region SCENE LOADING

    /// <summary>
    /// The scene name is "Decore" followed by the cuisine ID, so cuisine 3 gives "Decore3";
    /// unloading starts only if that scene is loaded.
    /// </summary>
    public void SceneUnload()
    {
        if (UnityEngine.SceneManagement.SceneManager.GetSceneByName("Decore" + meCuisineController.instance.selectedCuisineController.cuisineId).isLoaded)
        {
            StartCoroutine(unloadScene());
        }
    }

    /// <summary>
    /// Checks the load state again before unloading, then waits until the unload progress reaches
    /// 1.
    /// </summary>
    IEnumerator unloadScene()
    {
        AsyncOperation op = null;
        if (UnityEngine.SceneManagement.SceneManager.GetSceneByName("Decore" + meCuisineController.instance.selectedCuisineController.cuisineId).isLoaded)
        {
            op = UnityEngine.SceneManagement.SceneManager.UnloadSceneAsync("Decore" + meCuisineController.instance.selectedCuisineController.cuisineId);
        }

        yield return new WaitWhile(() => op.progress < 1);

    }

    #endregion

    /// <summary>
    /// Keeps the screen from showing while an FTUE event is current.
    /// </summary>
    public void statsDecoreShow()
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
    /// Refreshes the sliders from saved stats, hides the world map popup if one exists, runs each
    /// card's open events and then the decor FTUE event.
    /// </summary>
    public override void Show()
    {
        base.Show();
        meGameController.getInstance.screenstate = meGameController.ScreenState.decore;
        meGameController.getInstance.tempScreenState = meGameController.ScreenState.decore;
        update_Stats();
        if (UIRoot.root.worldmap != null)
        {
            UIRoot.root.worldmap.worldPopUp.SetActive(false);
        }
        checkForCard_Upgrades();
        checkDecor_FTUE();
        tryit = "ON";
    }

    public override void Hide()
    {
        base.Hide();
        tryit = "OFF";
    }

    /// <summary>
    /// Controllers are initialised before the totals are summed, since the summing reads values
    /// from them. The totals run only while totalCustWaitTime is zero or less; the other three
    /// totals are not checked.
    /// </summary>
    private void getDecoreData()
    {

        for (int i = 0; i < meCuisineController.instance.cuisineData.decores.Count; i++)
        {
            decoreItemsData.Add(meCuisineController.instance.cuisineData.decores[i]);
        }

        for (int i = 0; i < decoreControllers.Count; i++)
        {
            decoreControllers[i].Init();
        }
        if (totalCustWaitTime <= 0f)
        {
            getTotalParameters();
        }
    }

    public void initDecoreInstances()
    {
        StartCoroutine(startDecoreInit());
    }

    /// <summary>
    /// After 2 seconds, adds an instance for a card only while the cuisine stack holds fewer decor
    /// entries than there are cards. That count is read again on each pass. New entries take two
    /// zero values, the current local date and time, and two false flags, and the stack is saved
    /// afterwards.
    /// </summary>
    IEnumerator startDecoreInit()
    {
        yield return new WaitForSeconds(2);
        for (int i = 0; i < decoreCards.Length; i++)
        {
            if (meGameController.getInstance.CurrentCusineStack.decoreItemRef.Count < decoreCards.Length)
                meGameController.getInstance.CurrentCusineStack.addDecoreInstances(decoreCards[i].cardDetails.ID, decoreCards[i].cardDetails.instanceID, 0, 0, System.DateTime.Now.Year, System.DateTime.Now.Month, System.DateTime.Now.Day, System.DateTime.Now.Hour, System.DateTime.Now.Minute, System.DateTime.Now.Second, false, false);
        }
        meGameController.getInstance.Save();
    }

    /// <summary>
    /// During an unfinished FTUE, the cards close only if checkForButtonClick("BG2") is true.
    /// Otherwise they always close. Closing also resets the preview sliders and labels to the saved
    /// stats with zero deltas.
    /// </summary>
    public void deSelectItems()
    {
        if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
        {
            if (meFTUEController.getInstance.checkForButtonClick("BG2"))
            {
                for (int i = 0; i < decoreCards.Length; i++)
                {
                    decoreCards[i].closeOldItem();
                }
                updateUpgradable_Stats(0, 0, 0, 0);
            }
        }
        else
        {
            for (int i = 0; i < decoreCards.Length; i++)
            {
                decoreCards[i].closeOldItem();
            }
            updateUpgradable_Stats(0, 0, 0, 0);
        }
    }

    public void checkForCard_Upgrades()
    {
        for (int i = 0; i < decoreCards.Length; i++)
        {
            decoreCards[i].decoreOpenEvents();
        }
    }


    /// <summary>
    /// For each stat entry, adds the value each associated controller returns for index 0 to the
    /// matching total. Stats not named in the switch are ignored.
    /// </summary>
    public void getTotalParameters()
    {
        for (int i = 0; i < affectedParameters.Count; i++)
        {
            for (int j = 0; j < affectedParameters[i].associatedDecoreControllers.Count; j++)
            {
                switch (affectedParameters[i].affctedParam)
                {
                    case statsParam.customerWaitingTime:
                        totalCustWaitTime += affectedParameters[i].associatedDecoreControllers[j].getcustomerWait_Values(0);
                        break;
                    case statsParam.TipAmountIncreased:
                        totalTipAmount += affectedParameters[i].associatedDecoreControllers[j].getTipAmount_Values(0);
                        break;
                    case statsParam.TipTimeIncreased:
                        totalTipTime += affectedParameters[i].associatedDecoreControllers[j].getTipTime_Values(0);
                        break;
                    case statsParam.ExtraClient:
                        totalExtraCust += affectedParameters[i].associatedDecoreControllers[j].getExtraCust_Values(0);
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Same accumulation as getTotalParameters, and also prints the running wait-time total.
    /// </summary>
    private void getNext_UpgParameters()
    {
        for (int i = 0; i < affectedParameters.Count; i++)
        {
            for (int j = 0; j < affectedParameters[i].associatedDecoreControllers.Count; j++)
            {
                switch (affectedParameters[i].affctedParam)
                {
                    case statsParam.customerWaitingTime:
                        totalCustWaitTime += affectedParameters[i].associatedDecoreControllers[j].getcustomerWait_Values(0);
                        print("getnextUPg" + totalCustWaitTime);
                        break;
                    case statsParam.TipAmountIncreased:
                        totalTipAmount += affectedParameters[i].associatedDecoreControllers[j].getTipAmount_Values(0);
                        break;
                    case statsParam.TipTimeIncreased:
                        totalTipTime += affectedParameters[i].associatedDecoreControllers[j].getTipTime_Values(0);
                        break;
                    case statsParam.ExtraClient:
                        totalExtraCust += affectedParameters[i].associatedDecoreControllers[j].getExtraCust_Values(0);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Reads the saved stats at cuisineStack[cuisineId - 1], so cuisine IDs start at 1. Each
    /// percent is stat * 100 / total, truncated, and the slider gets percent / 100. For example,
    /// TipAmount 5 over a total of 20 gives 25, so the slider is 0.25. The upgrade-preview sliders
    /// and the text labels are not touched here.
    /// </summary>
    public void update_Stats()
    {
        customerWaitTime_Percent = (int)(((float)meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.custWaitTime * 100) / (float)UIRoot.root.uiDecore.totalCustWaitTime);
        tipAmtInc_Percent = (int)(((float)meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipAmount * 100) / (float)UIRoot.root.uiDecore.totalTipAmount);
        tipTimneInc_Percent = (int)(((float)meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipTime * 100) / (float)UIRoot.root.uiDecore.totalTipTime);
        extraCustomerpercent = (int)(((float)meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.ExtraCust * 100) / (float)UIRoot.root.uiDecore.totalExtraCust);

        Fill_ExtraClients.value = ((float)extraCustomerpercent) / 100f;
        PopupStats.Fill_ExtraClients.value = ((float)extraCustomerpercent) / 100f;

        Fill_Customer_waitingTime.value = ((float)customerWaitTime_Percent) / 100f;

        Fill_TipAmountInc.value = ((float)tipAmtInc_Percent) / 100f;
        PopupStats.Fill_TipAmountInc.value = ((float)tipAmtInc_Percent) / 100f;

        PopupStats.Fill_Customer_waitingTime.value = ((float)customerWaitTime_Percent) / 100f;
        PopupStats.Fill_TipTimeInc.value = ((float)tipTimneInc_Percent) / 100f;

        Fill_TipTimeInc.value = ((float)tipTimneInc_Percent) / 100f;
    }

    /// <summary>
    /// Works like update_Stats but adds each preview delta before dividing, and writes the _Upg
    /// sliders on both panels. For example, ExtraCust 2 plus extraCust 1 over a total of 10 gives
    /// 30, so the slider is 0.3. The labels show the raw sum, here "+3".
    /// </summary>
    public void updateUpgradable_Stats(int custWait, int tipAmt, int tipTime, int extraCust)
    {
        customerWaitTime_Percent = (int)((((float)meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.custWaitTime + custWait) * 100) / (float)UIRoot.root.uiDecore.totalCustWaitTime);
        tipAmtInc_Percent = (int)((((float)meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipAmount + tipAmt) * 100) / (float)UIRoot.root.uiDecore.totalTipAmount);
        tipTimneInc_Percent = (int)((((float)meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipTime + tipTime) * 100) / (float)UIRoot.root.uiDecore.totalTipTime);
        extraCustomerpercent = (int)((((float)meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.ExtraCust + extraCust) * 100) / (float)UIRoot.root.uiDecore.totalExtraCust);

        Fill_ExtraClients_Upg.value = ((float)extraCustomerpercent) / 100f;
        PopupStats.Fill_ExtraClients_Upg.value = ((float)extraCustomerpercent) / 100f;

        Fill_Customer_waitingTime_Upg.value = ((float)customerWaitTime_Percent) / 100f;
        PopupStats.Fill_Customer_waitingTime_Upg.value = ((float)customerWaitTime_Percent) / 100f;

        Fill_TipAmountInc_Upg.value = ((float)tipAmtInc_Percent) / 100f;
        PopupStats.Fill_TipAmountInc_Upg.value = ((float)tipAmtInc_Percent) / 100f;

        Fill_TipTimeInc_Upg.value = ((float)tipTimneInc_Percent) / 100f;
        PopupStats.Fill_TipTimeInc_Upg.value = ((float)tipTimneInc_Percent) / 100f;

        ExtraClients_text.text = "+" + (meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.ExtraCust + extraCust).ToString();
        Customer_waitingTime_text.text = "+" + (meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.custWaitTime + custWait).ToString();
        TipAmountInc_text.text = "+" + (meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipAmount + tipAmt).ToString();
        TipTimeInc_text.text = "+" + (meGameController.playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipTime + tipTime).ToString();
    }

    /// <summary>
    /// Plays the decor FTUE event only when an FTUE controller exists.
    /// </summary>
    void checkDecor_FTUE()
    {
        if (meFTUEController.getInstance != null)
        {
            meFTUEController.getInstance.PlayDecoreEvent();
        }
    }
    /// <summary>
    /// Forwards the reward to the waiting card once, then clears it, so a second callback reaches
    /// no card.
    /// </summary>
    public void watchVideoCallBack()
    {
        Debug.Log("uidecor Rewarded Video Ad Watched Successfully");
        if (decoreAdItem != null)
        {
            decoreAdItem.adCompleteCallback();
        }
        decoreAdItem = null;
    }

    /// <summary>
    /// Asks every card to attach its upgrade listener.
    /// </summary>
    public void setDecorCardListeners()
    {
        for(int i=0; i < decoreCards.Length;i++)
        {
            decoreCards[i].assignUpgradeListener();
        }
    }

    /// <summary>
    /// Each 0.05 s step lerps the dot toward black, using a fraction from Mathf.PingPong(Time.time,
    /// 1). That fraction follows absolute time, not the time since blinking began, and the lerp
    /// starts from the dot's current colour. The phase flips to up only when lerpedColor equals
    /// black. In the up phase the dot lerps from black toward origColor, and the phase flips back
    /// to down when lerpedColor equals origColor.
    /// </summary>
    public void startStatsUpgrade_Gratification()
    {
        if(lerpedColor != Color.black && down)
        {
            lerpedColor = Color.Lerp(tempDot.color, Color.black, Mathf.PingPong(Time.time, 1.0f));
            tempDot.color = lerpedColor;
        }
        else if(lerpedColor == Color.black && down)
        {
            down = false;
            up = true;
        }
        if (lerpedColor != origColor && up)
        {
            lerpedColor = Color.Lerp(Color.black, origColor, Mathf.PingPong(Time.time, 1.0f));
            tempDot.color = lerpedColor;
        }
        else if(lerpedColor == origColor && up)
        {
            up = false;
            down = true;
        }
    }
}
