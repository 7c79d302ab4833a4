/*
 * Runs one decor item card on the decor screen. It shows the card's sprite, upgrade dots, cost
 * texts and buttons, and takes an upgrade from payment through a timed wait to the level rise.
 * Init wires the buttons and loads the level data. Selecting the card closes the item previously
 * stored in UIRoot.root.uiDecore and fills the shared stats popup. startUpgrade pays, grants XP
 * and starts the meTimer, which Update polls every frame to refresh the countdown and start the
 * dot blink. StoptimeAndUpgrade or FinishedWithGems ends the wait, and upgradeItem raises the
 * level; upgLvl, upgLvl_temp and the cuisine stack's "when updated" flag keep the shown and saved
 * levels in step.
 */
using System;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// One instance per decor card. Several methods write to UIRoot.root.uiDecore's shared popup, so
/// the card marked currentSelected there owns what the popup shows.
/// </summary>
public class meDecoreItem : MonoBehaviour
{
    /// <summary>
    /// Sprite for the current level. setAlpha and setUpgradeData copy its colour and sprite onto
    /// every dependant decor item, so the dependants always mirror this image.
    /// </summary>
    public Image imageRef;

    /// <summary>
    /// Completed upgrade count shown by this card. It indexes upgradeDots (the dot being upgraded
    /// is upgradeDots[upgLvl]) and the next entry in the controller's upgrade list.
    /// </summary>
    public int upgLvl;
    /// <summary>
    /// Saved level, which can run ahead of upgLvl when upgradeItem_whileDecoreIsntActive raises it.
    /// upgradeItem later copies it back into upgLvl instead of upgrading a second time.
    /// </summary>
    public int upgLvl_temp;

    [Space(5)]
    public DecoreCard cardDetails;
    /// <summary>
    /// Supplies the per-level sprites (their count is the maximum level), the per-level upgrade
    /// data and the dependant items that mirror this card.
    /// </summary>
    public meDecoreController decoreController;

    [Space(10)]
    [Header("Navigational Events")]
    public Button _upgradeButton;
    public Button _finishWithGems;
    public Button _watchVideo;
    /// <summary>
    /// The card's own select button. If it is not assigned, Init takes the first Button found among
    /// the children.
    /// </summary>
    public Button but;

    /// <summary>
    /// Countdown for the running upgrade. Init and decoreOpenEvents fetch it from this GameObject
    /// the first time and pass this card to it through AssignRef.
    /// </summary>
    public meTimer timerRef;

    /// <summary>
    /// Colour state for the blink coroutine. origColor is captured in Init from the first dot and
    /// is the colour every blinking dot is restored to.
    /// </summary>
    Color lerpedColor;
    Color origColor;
    /// <summary>
    /// Direction flags for the blink: down fades towards black and up fades back towards origColor.
    /// </summary>
    bool up = false, down = false;

    /// <summary>
    /// Handle of the running blink coroutine. While it is non-null, startUpgrade_Timer will not
    /// start another one, so it must be cleared wherever the blink is stopped for good.
    /// </summary>
    Coroutine startUpgradeBlink = null;

    public GameObject DecoreName;
    public GameObject Shadow;
    public Animator ItemAnim;
    public Animator UpgradeButtonAnim;
    public GameObject ps;

    public GameObject infoButton;

    public GameObject FreeText;

    public bool isupdatedwhileinactive = false;
	/// <summary>
	/// Decides whether the info button of a fully upgraded card sits at y = 54 (true) or y = -54
	/// (false).
	/// </summary>
	public bool isInfobuttonBelow = false;

    void Start()
    {
    }

    private void OnEnable()
    {

    }

    void OnDisable()
    {
    }
    #region adcallback
    public void adcallBack()
    {
        int xp_index = meGameController.getInstance.currentXpIndex + 1;
    }
    /// <summary>
    /// Runs after a rewarded video for this decor finishes. It first halves the remaining upgrade
    /// time through ReduceTime, then counts the success and sends analytics.
    /// </summary>
    public void adCompleteCallback()
    {
        ReduceTime();
        int xpInxdex = meGameController.getInstance.currentXpIndex + 1;
        string screen = "Decor_Screen";
        string trigger = "Decor_Time_Reduces_By_50%";
        int coinAmt = 0;
        int gemAmt = 0;
        int level = meGameController.playerData.lastlevelplayed; ;

        // The success counter lives in player data, so it is shared across every ad placement and
        // not just decor.
        meGameController.playerData.sumVideoAdSuccess = meGameController.playerData.sumVideoAdSuccess + 1;
        Debug.Log(" video ad success count " + meGameController.playerData.sumVideoAdSuccess);
        // The milestone events fire only when the incremented count equals exactly 3, 5, 10, 25 or
        // 50. A count of 4 or 6, for example, sends only the general event below.
        if(meGameController.playerData.sumVideoAdSuccess == 3)
        {
            meAnalyticsManager.instance.Set_Video_Ads_3Plus_Event(xpInxdex, screen, trigger, level, meGameController.playerData.lastCuisineplayed);
        }else if (meGameController.playerData.sumVideoAdSuccess == 5)
        {
            meAnalyticsManager.instance.Set_Video_Ads_5Plus_Event(xpInxdex, screen, trigger, level, meGameController.playerData.lastCuisineplayed);
        }
        else if(meGameController.playerData.sumVideoAdSuccess == 10)
        {
            meAnalyticsManager.instance.Set_Video_Ads_10Plus_Event(xpInxdex, screen, trigger, level, meGameController.playerData.lastCuisineplayed);
        }
        else if(meGameController.playerData.sumVideoAdSuccess == 25)
        {
            meAnalyticsManager.instance.Set_Video_Ads_25Plus_Event(xpInxdex, screen, trigger, level, meGameController.playerData.lastCuisineplayed);
        }
        else if(meGameController.playerData.sumVideoAdSuccess == 50)
        {
            meAnalyticsManager.instance.Set_Video_Ads_50Plus_Event(xpInxdex, screen, trigger, level, meGameController.playerData.lastCuisineplayed);
        }

       
        // General watched event. The coin and gem amounts stay zero because a video reward pays no
        // currency here.
        meAnalyticsManager.instance.Set_Video_Ad_Watched_Event(xpInxdex, screen, trigger, coinAmt, gemAmt, level, meGameController.playerData.lastCuisineplayed);

        string _name = cardDetails.name;
        int _level = upgLvl;
        int lastlevelplayed = meGameController.getInstance.CurrentCusineStack.lastPlayedLevel;
        int gemSpendt = 0;
        // "yes" is the market type for a skip paid by video. The gem skip in FinishedWithGems
        // sends string.Empty with its real gem cost, while this one sends zero gems.
        string marketType = "yes";
        meAnalyticsManager.instance.Set_Decor_Time_Skipped_Event(xpInxdex,screen, _name, _level, gemSpendt,marketType, lastlevelplayed);
    }

    #endregion
    /// <summary>
    /// Prepares the card for its decor controller and saved state. Child 1 must carry the item
    /// Animator, and cardDetails.instanceID must already be set, because the saved level is looked
    /// up by ID and instanceID.
    /// </summary>
    public void Init(DecoreUpgrade cardstatus, meDecoreController decorecont)
    {
        ItemAnim = transform.GetChild(1).GetComponent<Animator>();
        this.decoreController = decorecont;
        // The ID is copied before getUpgradeLevel, which reads it. Both level fields start equal,
        // so no upgrade made while inactive is pending right after Init.
        this.cardDetails.ID = this.decoreController.decoreProperties.ID;
        this.cardDetails.name = this.decoreController.decoreProperties.name;
        upgLvl = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.DecorUpgrade, cardDetails.ID, cardDetails.instanceID);
        upgLvl_temp = upgLvl;

        // cardstatus is the starting upgrade data. getUpgradeData below replaces it only when the
        // level is above 0.
        cardDetails.decoreUpgData = cardstatus;
        cardDetails.ID = decoreController.decoreProperties.ID;

        if (but == null)
        {
            but = this.GetComponentInChildren<Button>();
        }

        // Listeners are cleared before they are added, so calling Init again does not stack
        // handlers that would run twice per click.
        but.onClick.RemoveAllListeners();
        _watchVideo.onClick.RemoveAllListeners();
        _upgradeButton.onClick.RemoveAllListeners();
        _finishWithGems.onClick.RemoveAllListeners();

        but.onClick.AddListener(selectDecoreItem);
        _watchVideo.onClick.AddListener(watchVideo_Decore);
        _upgradeButton.onClick.AddListener(startUpgrade);
        _finishWithGems.onClick.AddListener(finishNow_WithGems);

        UpgradeButtonAnim = _upgradeButton.transform.GetComponent<Animator>();

        // The timer is fetched and bound only once. Its duration is reset to the full upgrade time
        // only when the halftime flag is false, so a duration halved by a video is not
        // overwritten.
        if (timerRef == null)
        {
            timerRef = GetComponent<meTimer>();
            timerRef.AssignRef(this);

            if (meGameController.getInstance.CurrentCusineStack.getDecoreHalftimeBool(cardDetails.ID, cardDetails.instanceID) == false)
            {
                timerRef.BuildingGen_Time = cardDetails.decoreUpgData.upgradeTime;
            }

        }

        if (timerRef.checkforTimer_Start())
        {
        }

        DecoreName.GetComponent<Text>().text = decoreController.name;
        // Order matters: getUpgradeData loads the data for the current level, setUpgradeData draws
        // the sprite, dots and maxed layout from it, and closeOldItem leaves the card in the
        // unselected look.
        getUpgradeData();
        setUpgradeData();
        closeOldItem();
        // Read after setUpgradeData has switched on the lit dots. This is the colour that
        // StoptimeAndUpgrade, FinishedWithGems and CheckForFinishedUpgrade put back.
        origColor = cardDetails.upgradeDots[0].transform.GetChild(0).GetComponent<Image>().color;
        // PlayerPrefs.GetInt returns 0 when the key is missing, so the dot row's button is enabled
        // only after the "DecorFTUE" key is stored as non-zero.
        if (PlayerPrefs.GetInt("DecorFTUE") != 0)
        {
            cardDetails.upgradeDots[0].transform.parent.gameObject.GetComponent<Button>().enabled = true;
        }
    }

    /// <summary>
    /// Points the card's upgrade button back at startUpgrade only, dropping any other listener that
    /// was added.
    /// </summary>
    public void assignUpgradeListener()
    {
        _upgradeButton.onClick.RemoveAllListeners();
        _upgradeButton.onClick.AddListener(startUpgrade);
    }

    /// <summary>
    /// Polls the timer every frame. startUpgrade_Timer refreshes the countdown text and starts the
    /// blink only when none is running.
    /// </summary>
    void Update()
    {
        startUpgrade_Timer(timerRef.checkforTimer_Start());
    }

    #region events
    /// <summary>
    /// Makes this the selected card. If a tutorial controller with an active event exists, the
    /// click counts only when that event expects this button's name; the item is then selected with
    /// the upgrade button hidden, the free label shown and the coin row hidden. Without an active
    /// event the coin row is shown, and with no tutorial controller at all it is left as it is.
    /// </summary>
    public void selectDecoreItem()
    {
        if (meFTUEController.getInstance != null)
        {
            if (meFTUEController.getInstance.currentEvent != null)
            {
                if (meFTUEController.getInstance.checkForButtonClick(but.name))
                {
                    // The previous selection is remembered so it can be closed. Closing is skipped
                    // when the same card is tapped again, so a reselect does not shrink itself.
                    UIRoot.root.uiDecore.lastSelected = UIRoot.root.uiDecore.currentSelected;
                    UIRoot.root.uiDecore.currentSelected = this;
                    // A selected card's dot row is scaled to 1.7; closeOldItem sets it back to
                    // 1.2.
                    cardDetails.upgradeDots[0].transform.parent.gameObject.transform.localScale = new Vector3(1.7f, 1.7f, 1f);
                    _upgradeButton.gameObject.SetActive(false);
                    if (FreeText != null)
                    {

                        FreeText.gameObject.SetActive(true);
                    }
                    if (UIRoot.root.uiDecore.lastSelected != null)
                    {
                        if (UIRoot.root.uiDecore.lastSelected != UIRoot.root.uiDecore.currentSelected)
                        {
                            UIRoot.root.uiDecore.lastSelected.closeOldItem();
                        }
                    }

                    // setStatPopup reads currentSelected, so it must run after the assignment
                    // above. setCoinData(1) and setNavigations(1) choose costs or skip buttons by
                    // whether the timer is running.
                    setAlpha(1f);
                    setCoinData(1);
                    setNavigations(1);
                    setNextUpg_Stats();
                    setStatPopup();

                    // During the tutorial step the coin row is hidden so that only the free label
                    // remains.
                    cardDetails.coinsText.transform.parent.gameObject.SetActive(false);

                    if (meGameController.playerData.audioSettings.Sfx)
                    {
                        meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
                    }
                }
            }
            else
            {
                UIRoot.root.uiDecore.lastSelected = UIRoot.root.uiDecore.currentSelected;
                UIRoot.root.uiDecore.currentSelected = this;
                cardDetails.upgradeDots[0].transform.parent.gameObject.transform.localScale = new Vector3(1.7f, 1.7f, 1f);

                if (UIRoot.root.uiDecore.lastSelected != null)
                {
                    if (UIRoot.root.uiDecore.lastSelected != UIRoot.root.uiDecore.currentSelected)
                    {
                        UIRoot.root.uiDecore.lastSelected.closeOldItem();
                    }
                }

                setAlpha(1f);
                setCoinData(1);
                setNavigations(1);
                setNextUpg_Stats();
                setStatPopup();
                cardDetails.coinsText.transform.parent.gameObject.SetActive(true);

                if (meGameController.playerData.audioSettings.Sfx)
                {
                    meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
                }
            }                
        }
        else
        {
            UIRoot.root.uiDecore.lastSelected = UIRoot.root.uiDecore.currentSelected;
            UIRoot.root.uiDecore.currentSelected = this;
            cardDetails.upgradeDots[0].transform.parent.gameObject.transform.localScale = new Vector3(1.7f, 1.7f, 1f);

            if (UIRoot.root.uiDecore.lastSelected != null)
            {
                if (UIRoot.root.uiDecore.lastSelected != UIRoot.root.uiDecore.currentSelected)
                {
                    UIRoot.root.uiDecore.lastSelected.closeOldItem();
                }
            }

            setAlpha(1f);
            setCoinData(1);
            setNavigations(1);
            setNextUpg_Stats();
            setStatPopup();

            if (meGameController.playerData.audioSettings.Sfx)
            {
                meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
            }

        }

        // Level 3 is the fixed cap here. The maxed layout is applied after any branch, including
        // when an active tutorial step did not accept the click.
        if(upgLvl == 3)
        {
            setNavigations(2);
            cardDetails.coinsText.gameObject.SetActive(false);
            cardDetails.GemText.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Selection reached by tapping the dot row. A single condition ignores the tap only when a
    /// tutorial event is active and does not expect this button's GameObject name; otherwise it
    /// selects the card like selectDecoreItem.
    /// </summary>
    public void SelectDecoreFromDots()
    {
        if (meFTUEController.getInstance != null && meFTUEController.getInstance.currentEvent != null && !meFTUEController.getInstance.checkForButtonClick(but.gameObject.name))
        {
        }
        else
        {
            UIRoot.root.uiDecore.lastSelected = UIRoot.root.uiDecore.currentSelected;
            UIRoot.root.uiDecore.currentSelected = this;
            cardDetails.upgradeDots[0].transform.parent.gameObject.transform.localScale = new Vector3(1.7f, 1.7f, 1f);

            if (UIRoot.root.uiDecore.lastSelected != null)
            {
                if (UIRoot.root.uiDecore.lastSelected != UIRoot.root.uiDecore.currentSelected)
                {
                    UIRoot.root.uiDecore.lastSelected.closeOldItem();
                }
            }

            setAlpha(1f);
            setCoinData(1);
            setNavigations(1);
            setNextUpg_Stats();
            setStatPopup();

            // Unlike the other paths, this click sound is not gated by the Sfx setting.
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
            if (upgLvl == 3)
            {               
                setNavigations(2);
                cardDetails.coinsText.gameObject.SetActive(false);
                cardDetails.GemText.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Fills the shared stats popup from currentSelected: name, XP of the next upgrade, sprite and
    /// an overall stat percentage. It also points the popup's three buttons at this card so they
    /// act on the latest selection.
    /// </summary>
    void setStatPopup()
    {
        UIRoot.root.uiDecore.PopupStats.Name.text = UIRoot.root.uiDecore.currentSelected.cardDetails.name;
        UIRoot.root.uiDecore.PopupStats.XPValue.transform.parent.gameObject.SetActive(true);
        UIRoot.root.uiDecore.PopupStats.XPValue.gameObject.SetActive(true);
        UIRoot.root.uiDecore.PopupStats.XPValue.text = UIRoot.root.uiDecore.currentSelected.cardDetails.nextDecoreUpgData.xpGainOnUpgrade.ToString();
        UIRoot.root.uiDecore.PopupStats.ItemImage.sprite = UIRoot.root.uiDecore.currentSelected.imageRef.sprite;

        infoButton.SetActive(true);
        setNextUpg_Stats();

        //Watch Upgrade

        UIDecore.instance.PopupStats.upgradeWatchVideoButton.onClick.RemoveAllListeners();
        UIDecore.instance.PopupStats.upgradeWithGemsButton.onClick.RemoveAllListeners();
        UIDecore.instance.PopupStats.upgradeButton.onClick.RemoveAllListeners();

        UIDecore.instance.PopupStats.upgradeWatchVideoButton.onClick.AddListener(watchVideo_Decore);
        UIDecore.instance.PopupStats.upgradeWithGemsButton.onClick.AddListener(finishNow_WithGems);
        UIDecore.instance.PopupStats.upgradeButton.onClick.AddListener(startUpgrade);

        int custPer;
        int tipAmtPer;
        int tipTimePer;
        int extraCustPer;
        int totalPer;
        // cuisineId is treated as 1-based here. Each part is that stat's total as a whole
        // percentage of the screen's maximum, for example custWaitTime 30 of 120 gives 3000 / 120
        // = 25.
        custPer = (int)((meGameController.playerData.cuisineStack[(meCuisineController.instance.selectedCuisineController.cuisineId) - 1].cuisineDecorStatsData.custWaitTime
            * 100) / UIRoot.root.uiDecore.totalCustWaitTime);

        tipAmtPer = (int)((meGameController.playerData.cuisineStack[(meCuisineController.instance.selectedCuisineController.cuisineId) - 1].cuisineDecorStatsData.TipAmount
            * 100) / UIRoot.root.uiDecore.totalTipAmount);

        tipTimePer = (int)((meGameController.playerData.cuisineStack[(meCuisineController.instance.selectedCuisineController.cuisineId) - 1].cuisineDecorStatsData.TipTime
            * 100) / UIRoot.root.uiDecore.totalTipTime);

        extraCustPer=( (int)((meGameController.playerData.cuisineStack[(meCuisineController.instance.selectedCuisineController.cuisineId) - 1].cuisineDecorStatsData.ExtraCust
            * 100) / UIRoot.root.uiDecore.totalExtraCust));

        // The overall value is the integer mean of the four parts, for example (25 + 50 + 10 + 15)
        // / 4 = 25. It is capped at 100 because a single part can go above 100.
        totalPer = (extraCustPer + custPer + tipTimePer + tipAmtPer) / 4;
        if(totalPer > 100)
        {
            totalPer = 100;
        }
        UIDecore.instance.PopupStats.OverallPerc.text = totalPer + "%";
        // The cast to float before dividing keeps the fraction, so 25 gives a fill of 0.25 instead
        // of 0.
        UIDecore.instance.PopupStats.OverallFill.fillAmount = (float)totalPer /100;
        UIDecore.instance.PopupStats.Particalesystem.SetActive(false);

    }

    /// <summary>
    /// Redraws the popup's upgrade slots: it clears every slot, then lights the first upgLvl slots
    /// in origColor so no slot keeps a blink colour. At level 3 it also hides the purchase controls
    /// and places the info button.
    /// </summary>
    public void CheckForFinishedUpgrade()
    {
        for (int i = 0; i < UIDecore.instance.PopupStats.upgradeSlots.Length; i++)
        {
            // Clearing all slots first matters because the popup is shared and may still show the
            // slots of a card with a higher level.
            UIDecore.instance.PopupStats.upgradeSlots[i].transform.GetChild(0).gameObject.SetActive(false);
        }
        for (int i = 0; i < upgLvl; i++)
        {


            UIDecore.instance.PopupStats.upgradeSlots[i].transform.GetChild(0).gameObject.SetActive(true);
            UIDecore.instance.PopupStats.upgradeSlots[i].transform.GetChild(0).GetComponent<Image>().color = origColor;
        }
        UIRoot.root.uiDecore.PopupStats.ItemImage.sprite = UIRoot.root.uiDecore.currentSelected.imageRef.sprite;
        if (upgLvl == 3)
        {

            UIDecore.instance.PopupStats.upgradeButton.gameObject.SetActive(false);
            UIRoot.root.uiDecore.PopupStats.GemsText.gameObject.SetActive(false);
            UIRoot.root.uiDecore.PopupStats.CoinsText.gameObject.SetActive(false);
            UIRoot.root.uiDecore.PopupStats.XPValue.gameObject.SetActive(false);
            UIRoot.root.uiDecore.PopupStats.XPValue.transform.parent.gameObject.SetActive(false);
            if (upgLvl >= 3)
            {
				if(isInfobuttonBelow)
                {
                    infoButton.GetComponent<RectTransform>().localPosition = new Vector3(0, 54, 0);
                }
                else
                {
                    infoButton.GetComponent<RectTransform>().localPosition = new Vector3(0,-54, 0);
                }

            }
        }
    }

    /// <summary>
    /// Puts a card back in its unselected look: normal dot scale, info button hidden, half
    /// transparency when nothing is bought yet (level 0 or below), and costs and buttons hidden.
    /// setNavigations(0) keeps the countdown visible while a timer runs.
    /// </summary>
    public void closeOldItem() //when a new one is selected
    {

        cardDetails.upgradeDots[0].transform.parent.gameObject.transform.localScale = new Vector3(1.2f, 1.2f, 1f);

        infoButton.SetActive(false);


        if (upgLvl <= 0)
        {
            setAlpha(.5f);
        }
        else
        {
            setAlpha(1f);
        }

        setCoinData(0);
        setNavigations(0);
    }
    #endregion

    #region upgrade_events
    /// <summary>
    /// Buys the next upgrade. Both coins and gems must cover the cost. On success the currency is
    /// taken, XP is granted right away, the timer starts and the skip buttons appear; the level
    /// itself rises only later through upgradeItem. On failure a shortage popup opens.
    /// </summary>
    public void startUpgrade()
    {
        if (FreeText != null)
        {
            if (FreeText.activeSelf)
                FreeText.SetActive(false);
        }

        if (meGameController.playerData.playerCurrencyStack._coins >= cardDetails.decoreUpgData.upgradeCost._coins &&
            meGameController.playerData.playerCurrencyStack._gems >= cardDetails.decoreUpgData.upgradeCost._gems)
        {
            // The spent totals grow by the same amounts, and the game saves before any UI or timer
            // work.
            meGameController.playerData.playerCurrencyStack._coins -= cardDetails.decoreUpgData.upgradeCost._coins;
            meGameController.playerData.playerCurrencyStack._gems -= cardDetails.decoreUpgData.upgradeCost._gems;

            meGameController.playerData.playerCurrencyStack._coinsSpent += cardDetails.decoreUpgData.upgradeCost._coins;
            meGameController.playerData.playerCurrencyStack._gemsSpent += cardDetails.decoreUpgData.upgradeCost._gems;
            meGameController.getInstance.Save();

            UIRoot.root.UpdateCoinsNGems();
            UpgradeButtonAnim.SetTrigger("Clicked");
            setCoinData(0);

            UIRoot.root.uiDecore.StartUpgradeBlinking();

            // The full duration is set before StartTimer, so a duration halved by an earlier video
            // does not carry into this run.
            timerRef.BuildingGen_Time = cardDetails.decoreUpgData.upgradeTime;
            // XP is added when the upgrade starts, not when it completes, and getXPlevel
            // recomputes the player level from the new total.
            meGameController.getInstance.TotalPlayer_XP = meGameController.getInstance.TotalPlayer_XP + cardDetails.decoreUpgData.xpGainOnUpgrade;
            meGameController.getInstance.getXPlevel();
            // The effect is configured while inactive: target (the shared XP counter), speed and
            // the move flag are all set before it is re-enabled and Init is called.
            GameObject VFX =  welmeVanController.PlayEffects("ME_VFX_XPCollection", new Vector3(UpgradeButtonAnim.transform.position.x, UpgradeButtonAnim.transform.position.y , 0));
            VFX.SetActive(false);
            VFX.transform.localPosition = new Vector3(UpgradeButtonAnim.transform.position.x, UpgradeButtonAnim.transform.position.y, 0);
            meStarCollection col = VFX.GetComponent<meStarCollection>();
            col._target = meUIReferences.instance.commomXP_Anim.gameObject;
            col.speed = 1;
            col.StartVFXMove = true;
            VFX.SetActive(true);
            col.Init();
            timerRef.StartTimer();
            // These flags are cleared for the new run. FinishedWithGems leaves TimerFinsihed set
            // to true after an earlier skip.
            timerRef.TimerFinsihed = false;
            timerRef.activateNotification = false;
            // Called at once so the countdown text and dot blink start this frame instead of on
            // the next Update.
            startUpgrade_Timer(timerRef.checkforTimer_Start());
            // The upgrade button is hidden by the Clicked trigger; AfterUpgradeClick swaps in the
            // gems and video buttons 0.2 s later.
            StartCoroutine(AfterUpgradeClick());

            int _xpIndex = meGameController.getInstance.currentXpIndex + 1;
            int _levelPlayed = meGameController.getInstance.CurrentCusineStack.lastPlayedLevel; ;
            int _lastLevelNonFTUE = meGameController.getInstance.CurrentCusineStack.lastPlayedLevel;
            string screen = "Decor_Screen";
            string shopName = cardDetails.name;
            int level = upgLvl;
            int CoinAmt = 0;
            int GemAmt = 0;
            // The reported amounts match the non-zero parts of the cost. For example, 500 coins
            // and 0 gems reports CoinAmt 500 and GemAmt 0, and a free upgrade reports both as 0.
            if(cardDetails.decoreUpgData.upgradeCost._coins > 0 && cardDetails.decoreUpgData.upgradeCost._gems == 0)
            {
                CoinAmt = cardDetails.decoreUpgData.upgradeCost._coins;
            }
            else if(cardDetails.decoreUpgData.upgradeCost._coins == 0 && cardDetails.decoreUpgData.upgradeCost._gems > 0)
            {
                GemAmt = cardDetails.decoreUpgData.upgradeCost._gems;
            }
            else if (cardDetails.decoreUpgData.upgradeCost._coins > 0 && cardDetails.decoreUpgData.upgradeCost._gems > 0)
            {
                CoinAmt = cardDetails.decoreUpgData.upgradeCost._coins;
                GemAmt = cardDetails.decoreUpgData.upgradeCost._gems;
            }

            int xpGained = cardDetails.decoreUpgData.xpGainOnUpgrade;
            // upgLvl has not risen yet, so the event carries the level the item is upgrading from.
            meAnalyticsManager.instance.Set_Decor_Upgrade_Event(_xpIndex, screen, shopName, upgLvl, CoinAmt, GemAmt, xpGained, _lastLevelNonFTUE);


            if (meGameController.playerData.audioSettings.Sfx)
            {
                meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
            }
        }
        else
        {
            // Coins are checked first, so when both currencies are short the coin popup is the one
            // that opens.
            if (cardDetails.decoreUpgData.upgradeCost._coins > meGameController.playerData.playerCurrencyStack._coins)
            {
                UIRoot.root.OpenNoCoins_PopUp();
            }
            else if (cardDetails.decoreUpgData.upgradeCost._gems > meGameController.playerData.playerCurrencyStack._gems)
            {
                UIRoot.root.OpenNoGems_PopUp();
            }
            else
            {
                UIRoot.root.OpenNoCoins_PopUp();
            }
            if (meGameController.playerData.audioSettings.Sfx)
            {
                meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
            }
        }
    }

    /// <summary>
    /// Waits 0.2 s and then redraws the selected buttons. Because the timer is running by then,
    /// setNavigations(1) shows finish-with-gems and watch-video.
    /// </summary>
    IEnumerator AfterUpgradeClick()
    {
        yield return new WaitForSeconds(0.2f);
        setNavigations(1);
    }

    /// <summary>
    /// Completes an upgrade once its wait is over. It plays the pop animation and either raises the
    /// level and adds the stats, or adopts a level already saved while the card was inactive. The
    /// card then takes the maxed layout until PopInAnim reselects it.
    /// </summary>
    public void upgradeItem()
    {
        if (FreeText != null)
        {
            if (FreeText.activeSelf)
                FreeText.SetActive(false);
        }
       
        // The number of upgrade sprites is the maximum level, so nothing happens on a card that is
        // already maxed.
        if (upgLvl < decoreController.decoreProperties.upgradeAssets.Length)
        {

            // With the stats popup closed, the shared particle system is moved onto this card at
            // its local origin.
            if (UIRoot.root.uiDecore.StatsPopup.activeSelf == false)
            {
                ps = UIRoot.root.uiDecore.Particalesystem;
                ps.transform.SetParent(transform);
                Vector3 dot = new Vector3(0, 0, 0);
                ps.transform.localPosition = dot;
            }

            // A pending stats gratification call on UIDecore is cancelled so it cannot play over
            // this upgrade.
            if (UIRoot.root.uiDecore.IsInvoking("startStatsUpgrade_Gratification"))
            {
                UIRoot.root.uiDecore.CancelInvoke("startStatsUpgrade_Gratification");

            }


            // PopOutAnim runs only up to its first wait here. The increment below finishes first,
            // so 0.09 s later setUpgradeData draws the new level's sprite.
            StartCoroutine(PopOutAnim());

            // The normal case is when nothing was saved while the card was inactive. SetStats_Data
            // must run before the increment because it adds the stats of the current level's data,
            // and getUpgradeData then loads the data for the new level.
            if (upgLvl_temp <= upgLvl && meGameController.getInstance.CurrentCusineStack.getDecoreWhenUpdatedState(cardDetails.ID, cardDetails.instanceID) == false)
            {
                SetStats_Data();
                setNextUpg_Stats();

                upgLvl++;
                upgLvl_temp++;
                meGameController.getInstance.CurrentCusineStack.updateDecoreInstance(cardDetails.ID, cardDetails.instanceID, upgLvl);
                TaskConfiguration.getInstance.Task_DecoreUpgrades(cardDetails.ID, cardDetails.instanceID);
                // The flag is cleared so that getUpgradeData below reads upgLvl rather than
                // upgLvl_temp.
                meGameController.getInstance.CurrentCusineStack.setDecoreWhenUpdatedState(cardDetails.ID, cardDetails.instanceID, false);
                getUpgradeData();
                meGameController.getInstance.Save();
                UIRoot.root.uiDecore.update_Stats();
            }
            else
            {
                // The level was already raised and its stats already added while inactive, so only
                // the shown level catches up. For example, upgLvl 1 and upgLvl_temp 2 become 2 and
                // 2, with no second stat gain.
                upgLvl = upgLvl_temp;
                meGameController.getInstance.CurrentCusineStack.setDecoreWhenUpdatedState(cardDetails.ID, cardDetails.instanceID, false);
            }

            setCoinData(0);
            // All buttons and costs are hidden here; PopInAnim's reselect brings them back when
            // the card is not maxed.
            setNavigations(2);

            if (meFTUEController.getInstance != null)
            {
                if (meFTUEController.getInstance.BoosterEvents != null)
                {
                    if (meFTUEController.getInstance.currentEvent != null)
                    {
                        // Only during the decor tutorial does completing an upgrade move the
                        // tutorial to its next step and log the free button tap.
                        if(meFTUEController.getInstance.isDecoreFTUE)
                        {
                            meFTUEController.getInstance.currentEvent.playNextStep();
                            if (FreeText != null)
                            {
                                FreeText.gameObject.SetActive(false);
                            }
                            meAnalyticsManager.instance.SetFTUE_Tap_On_Free_Button_Decor_Event();

                        }
                    }

                }
            }

        }
    }

    /// <summary>
    /// Records an upgrade that completes while the card is not active. Only upgLvl_temp, the saved
    /// level, the stats and the tasks change; upgLvl waits for upgradeItem. The flag is set first,
    /// so a second call before upgradeItem does nothing.
    /// </summary>
    public void upgradeItem_whileDecoreIsntActive()
    {
        if ((upgLvl_temp < decoreController.decoreProperties.upgradeAssets.Length) && meGameController.getInstance.CurrentCusineStack.getDecoreWhenUpdatedState(cardDetails.ID, cardDetails.instanceID) == false)
        {
            meGameController.getInstance.CurrentCusineStack.setDecoreWhenUpdatedState(cardDetails.ID, cardDetails.instanceID, true);
            SetStats_Data();
            setNextUpg_Stats();

            upgLvl_temp++;
            // The saved level is written from upgLvl_temp, so the cuisine stack stays ahead of the
            // shown level until upgradeItem catches up.
            meGameController.getInstance.CurrentCusineStack.updateDecoreInstance(cardDetails.ID, cardDetails.instanceID, upgLvl_temp);
            TaskConfiguration.getInstance.Task_DecoreUpgrades(cardDetails.ID, cardDetails.instanceID);
            getUpgradeData();
            meGameController.getInstance.Save();
            UIRoot.root.uiDecore.update_Stats();
        }
    }

    /// <summary>
    /// First half of the upgrade pop. It lowers itemPop on this card and on each dependant, waits
    /// 0.09 s, swaps in the new sprite and dots through setUpgradeData, and then starts PopInAnim.
    /// </summary>
    IEnumerator PopOutAnim()
    {
        ItemAnim.SetBool("itemPop", false);
        if (decoreController.DependantDecoreItem.Count > 0)
        {
            for (int i = 0; i < decoreController.DependantDecoreItem.Count; i++)
            {
                decoreController.DependantDecoreItem[i]._ref_Aniamtor.SetBool("itemPop", false);
            }
        }


        yield return new WaitForSeconds(0.09f);
        setUpgradeData();
        StartCoroutine(PopInAnim());
    }

    /// <summary>
    /// Second half of the pop. It raises itemPop again, plays the popup's particles when the stats
    /// popup is open, or otherwise spawns an upgrade effect at child 0 and at each dependant's
    /// particle anchor, and plays the upgrade sound.
    /// </summary>
    IEnumerator PopInAnim()
    {
        ItemAnim.SetBool("itemPop", true);
        if (decoreController.DependantDecoreItem.Count > 0)
        {
            for (int i = 0; i < decoreController.DependantDecoreItem.Count; i++)
            {
                decoreController.DependantDecoreItem[i]._ref_Aniamtor.SetBool("itemPop", true);
            }
        }
        if (UIRoot.root.uiDecore.StatsPopup.activeSelf)
        {
            UIRoot.root.uiDecore.PopupStats.Particalesystem.SetActive(true);
        }
        else
        {
            GameObject VFX = welmeVanController.PlayEffects("ME_VFX_DecorUpgrade", transform.GetChild(0).transform.position);
            VFX.SetActive(true);
            if (decoreController.DependantDecoreItem.Count > 0)
            {
                for (int i = 0; i < decoreController.DependantDecoreItem.Count; i++)
                {
                    GameObject VFX2 = welmeVanController.PlayEffects("ME_VFX_DecorUpgrade", decoreController.DependantDecoreItem[i]._ref_ps.transform.position);
                    VFX2.SetActive(true);
                }
            }
        }
        if (meGameController.playerData.audioSettings.Sfx)
        {
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.MarketItemUpgrade);
        }
        // After 0.3 s the card reselects itself when it is not maxed, which restores the cost and
        // button layout for the next level.
        yield return new WaitForSeconds(0.3f);
        if (upgLvl < decoreController.decoreProperties.upgradeAssets.Length)
        {
            selectDecoreItem();
        }
    }

    /// <summary>
    /// Brings the card up to date when the decor screen opens. It stops any old blink and clears
    /// its handle so a new one can start, binds the timer to this item's IDs, and catches up on
    /// time passed while the screen was closed. It ends in the unselected layout.
    /// </summary>
    public void decoreOpenEvents()
    {
        if (startUpgradeBlink != null)
        {
            // The handle is cleared so that startUpgrade_Timer's null check allows a fresh blink.
            StopCoroutine(startUpgradeBlink);
            startUpgradeBlink = null;
        }
        if (timerRef == null)
        {
            timerRef = GetComponent<meTimer>();
            timerRef.AssignRef(this);

        }
        // The timer is keyed by item ID and by instanceID as a string.
        timerRef.itemID = cardDetails.ID;
        timerRef.instanceID = cardDetails.instanceID.ToString();
        // As in Init, the full duration is applied only when the halftime flag is false, so a
        // video-halved wait keeps its shorter length.
        if (meGameController.getInstance.CurrentCusineStack.getDecoreHalftimeBool(cardDetails.ID, cardDetails.instanceID) == false)
        {
            timerRef.BuildingGen_Time = cardDetails.decoreUpgData.upgradeTime;
        }

        if (timerRef.checkforTimer_Start())
        {
            // The elapsed time is reconciled first; the countdown and blink restart only when that
            // reconciliation did not finish the timer.
            timerRef.CheckTime_Difference();
            if (!timerRef.timerFinished_Check())
                startUpgrade_Timer(timerRef.checkforTimer_Start());
        }

        setNavigations(0);
            setCoinData(0);

    }
    #endregion

    #region reSTYLING
    /// <summary>
    /// Sets only the alpha of the card image, then copies the whole resulting colour to every
    /// dependant so they match exactly.
    /// </summary>
    void setAlpha(float alphaState)
    {
        imageRef.color = new Color(imageRef.color.r, imageRef.color.g, imageRef.color.b, alphaState);
        if (decoreController.DependantDecoreItem.Count > 0)
        {
            for (int i = 0; i < decoreController.DependantDecoreItem.Count; i++)
            {
                decoreController.DependantDecoreItem[i]._ref_Image.color = imageRef.color;
            }
        }
    }

    /// <summary>
    /// State 1 shows the upgrade cost for a selected card, but only when no timer is running; state
    /// 0 hides every cost text. Any other value changes nothing.
    /// </summary>
    void setCoinData(int state) //sets upgrade cost -> coins and gems
    {

        switch (state)
        {
            case 1:
                if (!timerRef.checkforTimer_Start())
                {
                    cardDetails.coinsText.gameObject.SetActive(true);
                    UIRoot.root.uiDecore.PopupStats.CoinsText.gameObject.SetActive(true);
                    cardDetails.GemText.gameObject.SetActive(true);
                    UIRoot.root.uiDecore.PopupStats.GemsText.gameObject.SetActive(true);
                    // When gems are part of the cost, both amounts are shown with the coin text at
                    // the left position. When the cost is coins only, the gem texts are hidden and
                    // the coin text moves right (60 on the card, 119 in the popup) into the freed
                    // space.
                    if (cardDetails.decoreUpgData.upgradeCost._gems > 0)
                     {
                        Vector3 positon = new Vector3(0, 0, 0);
                        Vector3 positionPopup = new Vector3(40.7f, -41.81f, 0);
                        cardDetails.coinsText.transform.localPosition = positon;
                        UIRoot.root.uiDecore.PopupStats.CoinsText.transform.localPosition = positionPopup;
                        // In this branch the shown amounts come from nextDecoreUpgData, while the
                        // coin-only branch below reads decoreUpgData.
                        cardDetails.coinsText.text = cardDetails.nextDecoreUpgData.upgradeCost._coins.ToString();
                        UIRoot.root.uiDecore.PopupStats.CoinsText.text = cardDetails.coinsText.text;
                        cardDetails.GemText.gameObject.SetActive(true);
                        UIRoot.root.uiDecore.PopupStats.GemsText.gameObject.SetActive(true);
                        cardDetails.GemText.text = cardDetails.nextDecoreUpgData.upgradeCost._gems.ToString();
                        UIRoot.root.uiDecore.PopupStats.GemsText.text = cardDetails.GemText.text;
                    }
                    else
                     {
                        Vector3 positon = new Vector3(60, 0, 0);
                        Vector3 positionPopup = new Vector3(119f, -41.81f, 0);
                        cardDetails.coinsText.transform.localPosition = positon;
                        UIRoot.root.uiDecore.PopupStats.CoinsText.transform.localPosition = positionPopup;
                        cardDetails.GemText.gameObject.SetActive(false);
                        UIRoot.root.uiDecore.PopupStats.GemsText.gameObject.SetActive(false);
                        cardDetails.coinsText.text = cardDetails.decoreUpgData.upgradeCost._coins.ToString();
                        UIRoot.root.uiDecore.PopupStats.CoinsText.text = cardDetails.coinsText.text;
                        cardDetails.GemText.text = cardDetails.decoreUpgData.upgradeCost._gems.ToString();
                        UIRoot.root.uiDecore.PopupStats.GemsText.text = cardDetails.GemText.text;
                    }
                }

                else
                {
                    cardDetails.coinsText.gameObject.SetActive(false);
                    UIRoot.root.uiDecore.PopupStats.CoinsText.gameObject.SetActive(false);
                    cardDetails.GemText.gameObject.SetActive(false);
                    UIRoot.root.uiDecore.PopupStats.GemsText.gameObject.SetActive(false);
                }
                break;
            case 0:
                cardDetails.coinsText.gameObject.SetActive(false);
                UIRoot.root.uiDecore.PopupStats.CoinsText.gameObject.SetActive(false);
                cardDetails.GemText.gameObject.SetActive(false);
                UIRoot.root.uiDecore.PopupStats.GemsText.gameObject.SetActive(false);
                break;

        }
    }

    /// <summary>
    /// State 2 is the finished or maxed layout with every button hidden and the info button shown.
    /// State 1 is the selected layout: upgrade when idle, or gems and video while the timer runs.
    /// State 0 is the unselected layout, which keeps only the countdown while the timer runs.
    /// </summary>
    void setNavigations(int state) //this Sets the Upgrade button and it's supporting text
    {
        switch (state)
        {
            case 2:
                _upgradeButton.gameObject.SetActive(false);
                UIRoot.root.uiDecore.PopupStats.upgradeButton.gameObject.SetActive(false);
                _finishWithGems.gameObject.SetActive(false);
                UIRoot.root.uiDecore.PopupStats.upgradeWithGemsButton.gameObject.SetActive(false);
                _watchVideo.gameObject.SetActive(false);
                UIRoot.root.uiDecore.PopupStats.upgradeWatchVideoButton.gameObject.SetActive(false);

                DecoreName.SetActive(false);
                Shadow.SetActive(false);
                cardDetails.timerText_repos.gameObject.SetActive(false);
                UIRoot.root.uiDecore.PopupStats.TimerText.gameObject.SetActive(false);
                infoButton.SetActive(true);
                // At level 3 or above the info button moves to 54 or -54 on y, depending on
                // isInfobuttonBelow.
                if (upgLvl >= 3)
                {
					if(isInfobuttonBelow)
                    {
                        infoButton.GetComponent<RectTransform>().localPosition = new Vector3(0, 54, 0);
                    }
                    else
                    {
                        infoButton.GetComponent<RectTransform>().localPosition = new Vector3(0,-54, 0);
                    }
                }


                break;
            case 1:
                if (!timerRef.checkforTimer_Start())
                {
                    _upgradeButton.gameObject.SetActive(true);
                    UIRoot.root.uiDecore.PopupStats.upgradeButton.gameObject.SetActive(true);
                    _finishWithGems.gameObject.SetActive(false);
                    UIRoot.root.uiDecore.PopupStats.upgradeWithGemsButton.gameObject.SetActive(false);
                    _watchVideo.gameObject.SetActive(false);
                    UIRoot.root.uiDecore.PopupStats.upgradeWatchVideoButton.gameObject.SetActive(false);
                    cardDetails.timerText.gameObject.SetActive(false);
                    UIRoot.root.uiDecore.PopupStats.TimerText.gameObject.SetActive(false);
                }
                else
                {
                    _upgradeButton.gameObject.SetActive(false);
                    UIRoot.root.uiDecore.PopupStats.upgradeButton.gameObject.SetActive(false);
                    _finishWithGems.gameObject.SetActive(true);
                    UIRoot.root.uiDecore.PopupStats.upgradeWithGemsButton.gameObject.SetActive(true);
                    // Child 1 of each gems button holds the price label, and both labels show the
                    // finish cost of the current level's data.
                    _finishWithGems.transform.GetChild(1).GetComponent<Text>().text = cardDetails.decoreUpgData.finishGemsCost.ToString();
                    UIRoot.root.uiDecore.PopupStats.upgradeWithGemsButton.transform.GetChild(1).GetComponent<Text>().text = cardDetails.decoreUpgData.finishGemsCost.ToString();
                    _watchVideo.gameObject.SetActive(true);
                    UIRoot.root.uiDecore.PopupStats.upgradeWatchVideoButton.gameObject.SetActive(true);
                    cardDetails.timerText_repos.gameObject.SetActive(true);
                    cardDetails.timerText.gameObject.SetActive(false);
                    UIRoot.root.uiDecore.PopupStats.TimerText.gameObject.SetActive(true);
                }

                DecoreName.SetActive(true);
                Shadow.SetActive(true);
                break;
            case 0:
                _upgradeButton.gameObject.SetActive(false);
                UIRoot.root.uiDecore.PopupStats.upgradeButton.gameObject.SetActive(false);
                _finishWithGems.gameObject.SetActive(false);
                UIRoot.root.uiDecore.PopupStats.upgradeWithGemsButton.gameObject.SetActive(false);
                _watchVideo.gameObject.SetActive(false);
                UIRoot.root.uiDecore.PopupStats.upgradeWatchVideoButton.gameObject.SetActive(false);

                DecoreName.SetActive(false);
                Shadow.SetActive(false);
                if (!timerRef.checkforTimer_Start())
                {
                    UIRoot.root.uiDecore.PopupStats.TimerText.gameObject.SetActive(false);
                    cardDetails.timerText_repos.gameObject.SetActive(false);
                }
                else
                {
                    UIRoot.root.uiDecore.PopupStats.TimerText.gameObject.SetActive(true);
                    cardDetails.timerText_repos.gameObject.SetActive(true);
                }

                break;
        }
    }
    #endregion

    #region retrievers
    /// <summary>
    /// Draws the sprite for the current level and lights its dots. Levels 0 and 1 both use sprite
    /// 0, and level n uses sprite n - 1. For example, with 3 sprites, level 2 shows sprite 1, and
    /// level 3 shows sprite 2 and also switches to the maxed layout.
    /// </summary>
    public void setUpgradeData()
    {
        if (upgLvl <= decoreController.decoreProperties.upgradeAssets.Length)
        {
            if (upgLvl == 0 || upgLvl == 1)
            {
                imageRef.sprite = decoreController.decoreProperties.upgradeAssets[0];
            }
            else
            {
                imageRef.sprite = decoreController.decoreProperties.upgradeAssets[upgLvl - 1];
            }
            if (decoreController.DependantDecoreItem.Count > 0)
            {
                for (int i = 0; i < decoreController.DependantDecoreItem.Count; i++)
                {
                    decoreController.DependantDecoreItem[i]._ref_Image.sprite = imageRef.sprite;
                }
            }
            // The popup image is refreshed from currentSelected, which may be a different card
            // from this one.
            if (UIRoot.root.uiDecore.StatsPopup.activeSelf)
            {
                UIRoot.root.uiDecore.PopupStats.ItemImage.sprite = UIRoot.root.uiDecore.currentSelected.imageRef.sprite;
            }
            if (upgLvl == decoreController.decoreProperties.upgradeAssets.Length)
            {
                setCoinData(0);
                setNavigations(2);
            }
        }

        else
        {
            setCoinData(0);
            setNavigations(2);
        }
        meGameController.getInstance.Save();

        // Dots are only switched on and never off, and upgradeDots must hold at least upgLvl
        // entries.
        for (int i = 0; i < upgLvl; i++)
        {
            cardDetails.upgradeDots[i].transform.GetChild(0).gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Loads the upgrade data for the level that counts. That is upgLvl normally, and upgLvl_temp
    /// while an upgrade saved during inactivity is still pending. Both data fields receive the same
    /// getDecoreUpg_Data result, and at level 0 the current data keeps what Init was given.
    /// </summary>
    void getUpgradeData()
    {

        if (meGameController.getInstance.CurrentCusineStack.getDecoreWhenUpdatedState(cardDetails.ID, cardDetails.instanceID) == false)
        {
            if (upgLvl <= decoreController.decoreProperties.upgradeAssets.Length)
            {
                if (upgLvl > 0)
                {
                    cardDetails.decoreUpgData = decoreController.getDecoreUpg_Data(upgLvl);
                }
                cardDetails.nextDecoreUpgData = decoreController.getDecoreUpg_Data(upgLvl);
            }
        }
        else if (upgLvl_temp <= decoreController.decoreProperties.upgradeAssets.Length)
        {
            if (upgLvl_temp > 0)
            {
                cardDetails.decoreUpgData = decoreController.getDecoreUpg_Data(upgLvl_temp);
            }
            cardDetails.nextDecoreUpgData = decoreController.getDecoreUpg_Data(upgLvl_temp);
        }


    }

    /// <summary>
    /// Player-data index of the selected cuisine; SetStats_Data rewrites it on every call.
    /// </summary>
    int cuisineIndex = 0;
    /// <summary>
    /// Adds the current level's stat gains to the selected cuisine's totals and recomputes their
    /// whole percentages against UIDecore's maximums, then saves. For example, a TipAmount of 40
    /// against a maximum of 160 gives 4000 / 160 = 25.
    /// </summary>
    void SetStats_Data()
    {
        cuisineIndex = meCuisineController.instance.selectedCuisineController.cuisineId;

        // The ID is made 0-based, so IDs 1 and 0 both map to index 0.
        if (cuisineIndex > 0)
        {
            cuisineIndex = cuisineIndex - 1;
        }

        meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.custWaitTime += cardDetails.decoreUpgData.customerPatience;
        meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.TipAmount += cardDetails.decoreUpgData.tipAmount;
        meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.TipTime += cardDetails.decoreUpgData.tipTime;
        meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.ExtraCust += cardDetails.decoreUpgData.extraCustomer;

        meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.custWaitTimePercent = (int)((meGameController.playerData.cuisineStack[cuisineIndex].
            cuisineDecorStatsData.custWaitTime * 100) / UIRoot.root.uiDecore.totalCustWaitTime);

        meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.TipAmountPercent = (int)((meGameController.playerData.cuisineStack[cuisineIndex].
           cuisineDecorStatsData.TipAmount * 100) / UIRoot.root.uiDecore.totalTipAmount);

        meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.TipTimePercent = (int)((meGameController.playerData.cuisineStack[cuisineIndex].
          cuisineDecorStatsData.TipTime * 100) / UIRoot.root.uiDecore.totalTipTime);

        meGameController.playerData.cuisineStack[cuisineIndex].cuisineDecorStatsData.ExtraCustPercent = (int)((meGameController.playerData.cuisineStack[cuisineIndex].
          cuisineDecorStatsData.ExtraCust * 100) / UIRoot.root.uiDecore.totalExtraCust);

        meGameController.getInstance.Save();

    }

    /// <summary>
    /// Shows the gains of the next upgrade. With n upgrades done, upgrades[n] is the next one, and
    /// there is none once upgLvl reaches the sprite count.
    /// </summary>
    void setNextUpg_Stats()
    {
        if (upgLvl < decoreController.decoreProperties.upgradeAssets.Length)
        {
            UIRoot.root.uiDecore.updateUpgradable_Stats(decoreController.decoreProperties.decoreUpgData.upgrades[upgLvl].customerPatience,
                                                        decoreController.decoreProperties.decoreUpgData.upgrades[upgLvl].tipAmount,
                                                        decoreController.decoreProperties.decoreUpgData.upgrades[upgLvl].tipTime,
                                                        decoreController.decoreProperties.decoreUpgData.upgrades[upgLvl].extraCustomer);
        }
    }

    #endregion

    #region timer

    /// <summary>
    /// Called every frame and right after an upgrade starts. The countdown text is refreshed
    /// whenever the card has a timer label. The blink starts only when the card is active in the
    /// hierarchy (Unity cannot start coroutines on inactive objects), the timer is running, and no
    /// blink is already stored.
    /// </summary>
    void startUpgrade_Timer(bool state)
    {
        if (cardDetails.timerText_repos != null)
        {
            updateTimerText();

            if (this.gameObject.activeInHierarchy && state == true && startUpgradeBlink == null)
            {
                startUpgradeBlink = StartCoroutine(startUpgrade_Gratification());
            }

        }
    }

    /// <summary>
    /// Blinks the dot at index upgLvl, the one being earned, between its colour and black. It steps
    /// every 0.05 s with Mathf.PingPong of Time.time and ends when the timer stops reporting as
    /// running.
    /// </summary>
    IEnumerator startUpgrade_Gratification()
    {
        Image tempDot = null;
        up = false;
        down = true;
        // upgradeDots needs an entry at index upgLvl, one past the last lit dot.
        tempDot = cardDetails.upgradeDots[upgLvl].transform.GetChild(0).GetComponent<Image>();

        cardDetails.upgradeDots[upgLvl].transform.GetChild(0).gameObject.SetActive(true);


        while (timerRef.checkforTimer_Start())
        {
            // Phases switch only when the lerped colour equals black or origColor exactly; until
            // then each step keeps easing towards that end.
            if (lerpedColor != Color.black && down)
            {
                lerpedColor = Color.Lerp(tempDot.color, Color.black, Mathf.PingPong(Time.time, 1));
                tempDot.color = lerpedColor;
            }
            else if (lerpedColor == Color.black && down)
            {
                down = false;
                up = true;
            }
            if (lerpedColor != origColor && up)
            {
                lerpedColor = Color.Lerp(Color.black, origColor, Mathf.PingPong(Time.time, 1));
                tempDot.color = lerpedColor;
            }
            else if (lerpedColor == origColor && up)
            {
                up = false;
                down = true;
            }
            yield return new WaitForSeconds(0.05f);
        }
    }

    /// <summary>
    /// Requests a rewarded video for decor and stores this card on UIDecore as decoreAdItem. The
    /// first tap ever is logged once through a PlayerPrefs flag, and a request event is sent when
    /// the ad controller is not already fetching.
    /// </summary>
    public void watchVideo_Decore()
    {
        meVideoAdController.instance.ShowAds(AdsType.DecoreUpgradeAds);
        UIRoot.root.uiDecore.decoreAdItem = this;
        Debug.Log("Tap on WAtch video Decor triggered");
        int isWatchVideoTrigger = PlayerPrefs.GetInt("is_Tap_On_Video_Decor");
        if (isWatchVideoTrigger == 0)
        {
            meAnalyticsManager.instance.SetFTUE_Is_Tap_On_Video_Decor_Event();
            PlayerPrefs.SetInt("is_Tap_On_Video_Decor", 1);
        }

        int xpIndex = meGameController.getInstance.currentXpIndex + 1;
        string screen = "Decor_Screen";
        string trigger = "Decor_Time_Reduces_By_50%";
        int level = meGameController.playerData.lastlevelplayed;

        if(meVideoAdController.instance.AdFetching == false)
        {
            meAnalyticsManager.instance.Set_Video_Ad_Requested_Event(xpIndex, screen, level, trigger, meGameController.playerData.lastCuisineplayed);
        }
        
    }

    /// <summary>
    /// Halves both the timer's duration and totalSecondsTemp, then saves the difference with the
    /// current local time. For example, 600 and 200 become 300 and 100, and 200 is stored. The int
    /// casts drop any fractional seconds.
    /// </summary>
    void ReduceTime()
    {
        timerRef.BuildingGen_Time = timerRef.BuildingGen_Time / 2;
        timerRef.totalSecondsTemp = timerRef.totalSecondsTemp / 2;
        int secondsToMeggo = (int)timerRef.BuildingGen_Time - (int)timerRef.totalSecondsTemp;
        DateTime now = DateTime.Now;
        // The final true is written with the timer record; StoptimeAndUpgrade and FinishedWithGems
        // write false in that place when they clear it.
        meGameController.getInstance.CurrentCusineStack.setdecoreTimer(cardDetails.ID, cardDetails.instanceID, secondsToMeggo, now.Year, now.Month, now.Day, now.Hour, now.Minute, now.Second, true);
        meGameController.getInstance.Save();
    }

    /// <summary>
    /// Skips the wait by paying the current level's finish cost in gems. The first tap ever is
    /// logged once. With too few gems only the shortage popup opens and nothing changes.
    /// </summary>
    void finishNow_WithGems()
    {
        int isGemTrigger = PlayerPrefs.GetInt("is_Tap_On_Gems_Decor");
        if (isGemTrigger == 0)
        {
            meAnalyticsManager.instance.SetFTUE_Is_Tap_On_Gems_Decor_Event();
            PlayerPrefs.SetInt("is_Tap_On_Gems_Decor", 1);
            Debug.Log("Tap on Gems Decor triggered");
        }
        if (meGameController.playerData.playerCurrencyStack._gems >= cardDetails.decoreUpgData.finishGemsCost)
        {
            meGameController.playerData.playerCurrencyStack._gems -= cardDetails.decoreUpgData.finishGemsCost;
            meGameController.playerData.playerCurrencyStack._gemsSpent += cardDetails.decoreUpgData.finishGemsCost;
            meGameController.getInstance.Save();

            UIRoot.root.UpdateCoinsNGems();
            FinishedWithGems();
        }
        else
        {
            UIRoot.root.OpenNoGems_PopUp();
        }
    }

    /// <summary>
    /// Ends a running upgrade and applies it. It stops the timer and blink, restores the blinking
    /// dot and the matching popup slot to origColor, resets the stored timer to the full duration
    /// with a zero date, and then calls upgradeItem.
    /// </summary>
    public void StoptimeAndUpgrade()
    {
        timerRef.stopTimer();
        if (startUpgradeBlink != null)
        {
            StopCoroutine(startUpgradeBlink);
        }
        // The blinking dot is upgradeDots[upgLvl]. When upgLvl already equals the dot count, the
        // last dot is used instead, so the index stays in range.
        if (upgLvl < cardDetails.upgradeDots.Count)
        {
            cardDetails.upgradeDots[upgLvl].transform.GetChild(0).GetComponent<Image>().color = origColor;
        }
        else
        {
            cardDetails.upgradeDots[upgLvl - 1].transform.GetChild(0).GetComponent<Image>().color = origColor;
        }

        // Popup slots are touched only when the popup is open and showing this card, because the
        // popup is shared.
        if (UIRoot.root.uiDecore.StatsPopup.activeSelf && UIRoot.root.uiDecore.currentSelected == this)
        {
            if (upgLvl < UIDecore.instance.PopupStats.upgradeSlots.Length)
            {
                UIDecore.instance.PopupStats.upgradeSlots[upgLvl].transform.GetChild(0).GetComponent<Image>().color = origColor;
            }
            else
            {
                UIDecore.instance.PopupStats.upgradeSlots[upgLvl - 1].transform.GetChild(0).GetComponent<Image>().color = origColor;
            }
        }

        meGameController.getInstance.CurrentCusineStack.setdecoreTimer(cardDetails.ID, cardDetails.instanceID, cardDetails.decoreUpgData.upgradeTime, 0, 0, 0, 0, 0, 0, false);
        upgradeItem();
    }

    /// <summary>
    /// The inactive counterpart, which only raises the saved level and its stats through
    /// upgradeItem_whileDecoreIsntActive.
    /// </summary>
    public void StoptimeAndUpgrade_whileDecoreIsntActive()
    {
        upgradeItem_whileDecoreIsntActive();
    }

    /// <summary>
    /// Completes the upgrade after the gem payment. It marks the timer finished, stops it and the
    /// blink, clears the blink handle, and restores the dot and popup slot at index upgLvl to
    /// origColor. It then resets the stored timer, upgrades, and logs the skip.
    /// </summary>
    private void FinishedWithGems()
    {
        timerRef.TimerFinsihed = true;
        timerRef.activateNotification = false;
        timerRef.stopTimer();
        if (startUpgradeBlink != null)
        {
            StopCoroutine(startUpgradeBlink);
        }
        startUpgradeBlink = null;
        // This index has no fallback to the last dot, so upgLvl must be below the dot count when a
        // gem finish is possible.
        cardDetails.upgradeDots[upgLvl].transform.GetChild(0).GetComponent<Image>().color = origColor;

        if (UIRoot.root.uiDecore.StatsPopup.activeSelf && UIRoot.root.uiDecore.currentSelected == this)
        {
            UIDecore.instance.PopupStats.upgradeSlots[upgLvl].transform.GetChild(0).GetComponent<Image>().color = origColor;
        }

        meGameController.getInstance.CurrentCusineStack.setdecoreTimer(cardDetails.ID, cardDetails.instanceID, cardDetails.decoreUpgData.upgradeTime, 0, 0, 0, 0, 0, 0, false);
        // The gems paid are read before upgradeItem moves decoreUpgData on to the next level.
        int gemSpendt = cardDetails.decoreUpgData.finishGemsCost;
        upgradeItem();

        int xpIndex = meGameController.getInstance.currentXpIndex + 1;
        string screen = "Decor_Screen";
        string _name = cardDetails.name;
        // The level is read from the cuisine stack after upgradeItem has run, so the event carries
        // the new level.
        int _level = meGameController.getInstance.CurrentCusineStack.getDecoreCurrentLevel(cardDetails.ID, cardDetails.instanceID);
        int levelPlayed = meGameController.getInstance.CurrentCusineStack.lastPlayedLevel;
        // string.Empty marks a gem skip, whereas the video skip sends "yes" with zero gems.
        meAnalyticsManager.instance.Set_Decor_Time_Skipped_Event(xpIndex,screen, _name,_level, gemSpendt, string.Empty,levelPlayed);
    }
    /// <summary>
    /// Formats the timer's remaining time as HH:MM:SS, padding each part below 10 with a leading
    /// zero. For example, 1 h 5 m 9 s gives "01:05:09", and 120 hours stays "120".
    /// </summary>
    void updateTimerText()
    {
        int hours = (int)timerRef.rem_hours;
        int mins = (int)timerRef.rem_minutes;
        int secs = (int)timerRef.rem_seconds;

        if (hours == 0 && mins == 0 && secs < 1)
        {
            cardDetails.timerText_repos.text = "00:00:00";
        }
        string _hours = null;
        string _mins = null;
        string _secs = null;
        _hours = hours.ToString();
        _mins = mins.ToString();
        _secs = secs.ToString();
        if (hours < 10)
        {
            _hours = "0" + _hours;
        }
        if (mins < 10)
        {
            _mins = "0" + _mins;
        }
        if (secs < 10)
        {
            _secs = "0" + _secs;
        }

        cardDetails.timerText_repos.text = _hours + ":" + _mins + ":" + _secs;

        // The popup countdown is updated only when this card is the selected one, matched by name
        // and instanceID, so cards with a running timer do not overwrite each other's popup text.
        if (UIRoot.root.uiDecore.currentSelected != null && cardDetails.name == UIRoot.root.uiDecore.currentSelected.cardDetails.name && cardDetails.instanceID == UIRoot.root.uiDecore.currentSelected.cardDetails.instanceID)
        {
            UIRoot.root.uiDecore.PopupStats.TimerText.text = _hours + ":" + _mins + ":" + _secs;
        }
    }
    #endregion
}
