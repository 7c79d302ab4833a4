/*
 * Runs the end-of-level result screen. DisplayResult decides win or fail by comparing the HUD's
 * collected coins, tips and bonus against the first star threshold. It then records stars and
 * progression, credits coins, fires analytics, and starts the ShowStars and text count-up
 * coroutines. MenuButton, ReplayButton and NextButton only play button animations; ResultHide
 * stores a ClickState, and OnClose dispatches it to Menu, Next or ReryLevel, each of which tears
 * down the level's scene objects and opens another screen. A rewarded-video path
 * (enableExtraCoins, clickExtraCoinsOnVideo, adCompleteCallback) grants ExtraCoins, which
 * DisplayResult must have computed beforehand along with lvlNo.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// A scene component that publishes itself through the static instance field; the result state in
/// its fields is only meaningful after DisplayResult has run.
/// </summary>
public class UIResultScreen : MonoBehaviour
{
    /// <summary>
    /// Parent of the whole result panel. DisplayResult activates and rescales it, and Menu, Next
    /// and ReryLevel deactivate it.
    /// </summary>
    public GameObject Root;

    [Space(5)]
    public GameObject[] StarsImages;

    [Space(5)]
    public TextReferences TextRefs;

    public GameObject PreLevelSelect_Obj;
    public GameObject[] LevelSelection_Obj;
    /// <summary>
    /// Level number passed to the last DisplayResult, 1-based. adCompleteCallback uses it as
    /// levelInfo[lvlNo - 1], and Next uses it to choose the decor or market screen.
    /// </summary>
    private int lvlNo;

    [Space(5)]
    public GameObject FailPanel, winPanel;

    /// <summary>
    /// Booster chosen for the level. Start and the end of DisplayResult reset it to NONE, after its
    /// name has been sent with the level-end analytics event.
    /// </summary>
    public BoosterData EquippedBooster;
    /// <summary>
    /// True from DisplayResult until Menu, Next or ReryLevel closes the screen. Those handlers
    /// flush the pending coin gratification only while it is true.
    /// </summary>
    public bool Levelfinished;
    public Animator ResultAnim, MenuButtonAnim, NextButtonAnim, ReplyButtonAnim;
    public Animator[] StarsAnim;
    public Animator earningsCoinImgAnimation, tipsCoinImgAnimation, timeBonusCoinImgAnimation;
    /// <summary>
    /// Written by ResultHide and read by OnClose: 0 opens the menu, 1 goes to the next screen, 2
    /// retries, and 3 or any other value does nothing.
    /// </summary>
    int ClickState;
    /// <summary>
    /// Set true by ShowStars after the last earned star appears, and set false by
    /// endSequenceWithDelay once the win count-up starts.
    /// </summary>
    bool doneShowingStars;
    /// <summary>
    /// Stars earned in the current result. Reset to 0 at each DisplayResult, then used by ShowStars
    /// for how many icons to reveal and by the level-end event.
    /// </summary>
    int noOfStars;
    /// <summary>
    /// Thirty percent of the level score, truncated by integer division. For example, a score of
    /// 157 gives 30 * 157 = 4710, and 4710 / 100 = 47.
    /// </summary>
    int ExtraCoins;
    public GameObject ExtraCoinsButton;
    /// <summary>
    /// Handle to the running ShowStars coroutine, kept so OnClose can stop star reveals that are
    /// still pending when the screen closes.
    /// </summary>
    Coroutine resultEnd;
    /// <summary>
    /// Cleared in Start and set by ReplayButton; nothing in this class clears it after a replay.
    /// </summary>
    public bool isReplayClick;
    /// <summary>
    /// Burnt-food count and amount for the level. DisplayResult reports them in the trash event and
    /// zeroes both, but only when the count is above zero.
    /// </summary>
    public int food_Burnt_Count, food_BUrnt_amount;
    /// <summary>
    /// Premium items served in the level. Reported in the level-end event and then zeroed.
    /// </summary>
    public int premium_Item_serveCount;
    /// <summary>
    /// Chooses between the win and the fail text sequences in DisplayResult. Only the threshold win
    /// branch sets it true; the useGameOverHack branch leaves it false.
    /// </summary>
    private bool hasWon;

    #region instance HIDDEN
    /// <summary>
    /// Assigned in Start, so if several instances exist it refers to whichever ran Start last.
    /// </summary>
    public static UIResultScreen instance;
    #endregion

    /// <summary>
    /// Clears the equipped booster, publishes the instance, and subscribes OnGameOver so it also
    /// runs on the game-over event, not only when DisplayResult calls it.
    /// </summary>
    void Start()
    {
        EquippedBooster.EquippedBooster = BoosterData.BoosterSelected.NONE;
        instance = this;
        Levelfinished = false;
        Events.onGameOver += new Events.OnGameOver(OnGameOver);
        isReplayClick = false;
    }
    /// <summary>
    /// Failure handler for the rewarded video. It only logs, so the Extra coins button and all
    /// balances stay as they were.
    /// </summary>
    void adcallBack()
    {
        Debug.Log("UIresultscreen video ad failed");
        int levelXP = meGameController.getInstance.currentXpIndex + 1;
        string currentScreen = "Result_Screen";
        string adPlacedarea = "30%Extra";
    }
    /// <summary>
    /// Reward handler for the video started from clickExtraCoinsOnVideo. It hides the button, pays
    /// out ExtraCoins, adds them to the stored score of level lvlNo, and plays the aggregated
    /// count-up. It then sends the milestone and per-watch analytics events.
    /// </summary>
    public void adCompleteCallback()
    {
        Debug.Log("UIResultScreen video addCoinWatch");
        ExtraCoinsButton.SetActive(false);
        // Passes the ExtraCoins amount to the shop's collect routine, using the Extra coins
        // button's position on this result screen.
        UIRoot.root.uiShop.CollectCoinNGem(ExtraCoins, 1, UIRoot.root.result.ExtraCoinsButton.transform.position, true);
        // Levels are 1-based and levelInfo is 0-based, so level 3 maps to levelInfo[2]. The stored
        // score grows by the bonus but ExtraCoins itself is not recomputed.
        meGameController.getInstance.CurrentCusineStack.levelInfo[lvlNo - 1].levelScore += ExtraCoins;
        UIRoot.root.UpdateCoinsNGems();
        // The aggregated counter shows only the bonus amount, counting up on top of the totals
        // already displayed.
        UITextSequencer.instance.winAggregatedText.AggregatedTotal = ExtraCoins;
        UITextSequencer.instance.winAggregatedText.StartTheCountUp();
        //------------------------------------------------------------------------------
        //analytics with firebase
        int levelXP = meGameController.getInstance.currentXpIndex + 1;

        string currentScreen = "Result_Screen";
        string adPlacedarea = "30%Extra";
        int reward = ExtraCoins;

        int boosterXP = 0;
        int curr_level = meGameController.playerData.lastlevelplayed;

        // Milestone events test for exact equality, so each fires only on the success that brings
        // the counter to 3, 5, 10, 25 or 50. Video_Ad_Watched fires on every success.
        meGameController.playerData.sumVideoAdSuccess++;
        Debug.Log(" video ad success count " + meGameController.playerData.sumVideoAdSuccess);
        if (meGameController.playerData.sumVideoAdSuccess == 3)
        {
            meAnalyticsManager.instance.Set_Video_Ads_3Plus_Event(levelXP, currentScreen, adPlacedarea, curr_level, meGameController.playerData.lastCuisineplayed);
        }
        else if (meGameController.playerData.sumVideoAdSuccess == 5)
        {
            meAnalyticsManager.instance.Set_Video_Ads_5Plus_Event(levelXP, currentScreen, adPlacedarea, curr_level, meGameController.playerData.lastCuisineplayed);
        }
        else if (meGameController.playerData.sumVideoAdSuccess == 10)
        {
            meAnalyticsManager.instance.Set_Video_Ads_10Plus_Event(levelXP, currentScreen, adPlacedarea, curr_level, meGameController.playerData.lastCuisineplayed);
        }
        else if (meGameController.playerData.sumVideoAdSuccess == 25)
        {
            meAnalyticsManager.instance.Set_Video_Ads_25Plus_Event(levelXP, currentScreen, adPlacedarea, curr_level, meGameController.playerData.lastCuisineplayed);
        }
        else if (meGameController.playerData.sumVideoAdSuccess == 50)
        {
            meAnalyticsManager.instance.Set_Video_Ads_50Plus_Event(levelXP, currentScreen, adPlacedarea, curr_level, meGameController.playerData.lastCuisineplayed);
        }
        meAnalyticsManager.instance.Set_Video_Ad_Watched_Event(levelXP, currentScreen, adPlacedarea, reward, boosterXP, curr_level, meGameController.playerData.lastCuisineplayed);

    }
    /// <summary>
    /// Requests the level-end rewarded video. When an FTUE controller exists, the ad is shown only
    /// if no tutorial event is current; with no FTUE controller it is always requested.
    /// </summary>
    public void clickExtraCoinsOnVideo()
    {
        int levelXP = meGameController.getInstance.currentXpIndex + 1;
        int curr_level = meGameController.playerData.lastlevelplayed;
        string currentScreen = "Result_Screen";
        string adPlacedarea = "30%Extra";

        if (meFTUEController.getInstance != null)
        {
            if (meFTUEController.getInstance.currentEvent == null)
            {
                meVideoAdController.instance.ShowAds(AdsType.LevelEndAds);

                // The request analytics event is sent only if the ad controller is not still
                // fetching after ShowAds returns.
                if (!meVideoAdController.instance.AdFetching)
                {
                    meAnalyticsManager.instance.Set_Video_Ad_Requested_Event(levelXP, currentScreen, curr_level, adPlacedarea, meGameController.playerData.lastCuisineplayed);
                }
            }
        }
        else
        {
            meVideoAdController.instance.ShowAds(AdsType.LevelEndAds);

            if (!meVideoAdController.instance.AdFetching)
            {
                meAnalyticsManager.instance.Set_Video_Ad_Requested_Event(levelXP, currentScreen, curr_level, adPlacedarea, meGameController.playerData.lastCuisineplayed);
            }
        }


    }

    /// <summary>
    /// Builds the result for a finished level. It sends first-time milestone events, resets
    /// gameplay flags, and decides win or fail against StarThresholds[0]. It then counts stars and
    /// updates progression, credits coins, fills the texts and starts the count-ups, stores the
    /// score and ExtraCoins, clears per-level references, saves twice, and sends the level-end
    /// event.
    /// </summary>
    public void DisplayResult(int LevelNo, int CustServed, int CustLost, int patience, int Earnings, int Tips, float TimeLeft)
    {

        // Invoked by method name after one second, so the string must match a method on uiDecore
        // exactly.
        UIRoot.root.uiDecore.Invoke("checkIfDecoreUpdateTimefinished", 1f);
        hasWon = false;

        #region FUNCTION CALL TIMING
        // First-time milestone events run before the win check, so a failed attempt at one of
        // these levels also sends its event. Each PlayerPrefs flag reads 0 until set, so each
        // event fires once per stored profile.
        if (LevelNo == 4)
        {
            int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_4");
            if (firstTimeLevelCheck == 0)
            {
                meAnalyticsManager.instance.SetFTUE_Complete_Level4_Event();
                PlayerPrefs.SetInt("is_Complete_Level_4", 1);
            }
        }
        else if (LevelNo == 6)
        {
            // Levels 6 and 10 use separate flags per cuisine; levels 20, 30 and 40 report only for
            // cuisine 2; the other listed levels report regardless of cuisine.
            if (meCuisineController.instance.selectedCuisineController.cuisineId == 1)
            {
                int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_6");
                if (firstTimeLevelCheck == 0)
                {
                    meAnalyticsManager.instance.SetFTUE_Complete_Level6_Event();
                    PlayerPrefs.SetInt("is_Complete_Level_6", 1);
                }
            }
            else if (meCuisineController.instance.selectedCuisineController.cuisineId == 2)
            {
                int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_6_Cuisine2");
                if (firstTimeLevelCheck == 0)
                {
                    meAnalyticsManager.instance.SetFirebaseEvent(meAnalyticsManager.EventName.FT_C2_level6Completed);
                    PlayerPrefs.SetInt("is_Complete_Level_6_Cuisine2", 1);
                }
            }
        }
        else if (LevelNo == 8)
        {
            int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_8");
            if (firstTimeLevelCheck == 0)
            {
                meAnalyticsManager.instance.SetFTUE_Complete_Level8_Event();
                PlayerPrefs.SetInt("is_Complete_Level_8", 1);
            }
        }
        else if (LevelNo == 10)
        {
            if (meCuisineController.instance.selectedCuisineController.cuisineId == 1)
            {
                int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_10");
                if (firstTimeLevelCheck == 0)
                {
                    meAnalyticsManager.instance.SetFTUE_Complete_Level10_Event();
                    PlayerPrefs.SetInt("is_Complete_Level_10", 1);
                }
            }
            else if (meCuisineController.instance.selectedCuisineController.cuisineId == 2)
            {
                int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_10_Cuisine2");
                if (firstTimeLevelCheck == 0)
                {
                    meAnalyticsManager.instance.SetFirebaseEvent(meAnalyticsManager.EventName.FT_C2_level10Completed);
                    PlayerPrefs.SetInt("is_Complete_Level_10_Cuisine2", 1);
                }
            }

        }
        else if (LevelNo == 11)
        {
            int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_11");
            if (firstTimeLevelCheck == 0)
            {
                meAnalyticsManager.instance.SetFTUE_Complete_Level11_Event();
                PlayerPrefs.SetInt("is_Complete_Level_11", 1);
            }
        }
        else if (LevelNo == 13)
        {
            int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_13");
            if (firstTimeLevelCheck == 0)
            {
                meAnalyticsManager.instance.SetFTUE_Complete_Level13_Event();
                PlayerPrefs.SetInt("is_Complete_Level_13", 1);
            }
        }
        else if (LevelNo == 18)
        {
            int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_18");
            if (firstTimeLevelCheck == 0)
            {
                meAnalyticsManager.instance.SetFTUE_Complete_Level18_Event();
                PlayerPrefs.SetInt("is_Complete_Level_18", 1);
            }
        }
        else if (LevelNo == 20)
        {
            if (meCuisineController.instance.selectedCuisineController.cuisineId == 2)
            {
                int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_20_Cuisine2");
                if (firstTimeLevelCheck == 0)
                {
                    meAnalyticsManager.instance.SetFirebaseEvent(meAnalyticsManager.EventName.FT_C2_level20Completed);
                    PlayerPrefs.SetInt("is_Complete_Level_20_Cuisine2", 1);
                }
            }
        }
        else if (LevelNo == 21)
        {
            int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_21");
            if (firstTimeLevelCheck == 0)
            {
                meAnalyticsManager.instance.SetFTUE_Complete_Level21_Event();
                PlayerPrefs.SetInt("is_Complete_Level_21", 1);
            }
        }
        else if (LevelNo == 23)
        {
            int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_23");
            if (firstTimeLevelCheck == 0)
            {
                meAnalyticsManager.instance.SetFTUE_Complete_Level23_Event();
                PlayerPrefs.SetInt("is_Complete_Level_23", 1);
            }
        }
        else if (LevelNo == 30)
        {
            if (meCuisineController.instance.selectedCuisineController.cuisineId == 2)
            {
                int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_30_Cuisine2");
                if (firstTimeLevelCheck == 0)
                {
                    meAnalyticsManager.instance.SetFirebaseEvent(meAnalyticsManager.EventName.FT_C2_level30Completed);
                    PlayerPrefs.SetInt("is_Complete_Level_30_Cuisine2", 1);
                }
            }
        }
        else if (LevelNo == 40)
        {
            if (meCuisineController.instance.selectedCuisineController.cuisineId == 2)
            {
                int firstTimeLevelCheck = PlayerPrefs.GetInt("is_Complete_Level_40_Cuisine2");
                if (firstTimeLevelCheck == 0)
                {
                    meAnalyticsManager.instance.SetFirebaseEvent(meAnalyticsManager.EventName.FT_C2_level40Completed);
                    PlayerPrefs.SetInt("is_Complete_Level_40_Cuisine2", 1);
                }
            }
        }


        #endregion

        // Called directly as well as through the event subscription; its GameOverFTUE flag keeps
        // the tutorial from replaying.
        OnGameOver();
        //make sure music notes are off  
        meBoostersController.instance.HipnoTipMusicNotes.SetActive(false);
        UIRoot.root.hud.TrashTextReset();
        UIRoot.root.UpdateCoinsNGems();

        // An aspect between 1.3 and 1.34 covers 4:3 screens (1.333), which get a 0.9 scale; every
        // other aspect gets 1.2 on x and y with z left at 1.
        if (Camera.main.aspect > 1.3f && Camera.main.aspect < 1.34f)
        {
            this.Root.transform.localScale = new Vector3(.9f, .9f, .9f);
        }
        else
        {
            this.Root.transform.localScale = new Vector3(1.2f, 1.2f, 1);
        }

        Levelfinished = true;
        meCustomerController.instance.StopLevelTimer();
        meCustomerController.instance.stopEntry();
        // Cleared before counting so a previous level's stars do not carry over.
        noOfStars = 0;
        lvlNo = LevelNo;
        Root.SetActive(true);
        string levelEndStatus = string.Empty;
        // Forces a successful result in which every star image counts, so noOfStars becomes
        // StarsImages.Length whatever was collected.
        if (meCuisineController.instance.useGameOverHack)
        {

            levelEndStatus = "Success";
            TextRefs.LevelResult_Text.text = ("Level " + LevelNo + " Completed");
            winPanel.SetActive(true);
            FailPanel.SetActive(false);
            // Hides every star so that ShowStars can reveal them in order.
            for (int i = 0; i < StarsImages.Length; i++)
            {
                StarsImages[i].SetActive(false);
                noOfStars++;
            }
            // Progression changes only when this result beats the stored star count, and
            // totalstars holds only the gain. For example, stored 1 and earned 3 gives totalstars
            // 2, and totalStar_count rises by 2.
            if (meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].levelStars < noOfStars)
            {
                meGameController.getInstance.totalstars = noOfStars - meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].levelStars;
                meGameController.getInstance.CurrentCusineStack.total_stars_Earned.totalStar_count += meGameController.getInstance.totalstars;

                if (UIRoot.root.uiWorldPopUp != null)
                {
                    UIRoot.root.uiWorldPopUp.Addtotalstars();
                }

                // SetLevelProgression takes the 0-based index, while unlockLevel is called with
                // LevelNo itself whenever getUserLevel returns null for it.
                meGameController.getInstance.SetLevelProgression(LevelNo - 1, noOfStars);
                if (meGameController.getInstance.getUserLevel(LevelNo) == null)
                    meGameController.getInstance.unlockLevel(LevelNo);
            }

            // Runs after the progression update, so whether it fires depends on the star value
            // SetLevelProgression stored.
            if (meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].levelStars < 1)
            {
                meGameController.getInstance.updateCompletedLevel();
                TaskConfiguration.getInstance.CheckLevelStars();
            }

        }
        else
        {

            // The level fails when coins + tips + bonus is below the first threshold. With
            // thresholds 100/200/300, a total of 60 + 20 + 10 = 90 fails, while 250 wins with two
            // stars.
            if (UIRoot.root.hud.collectedCoins + UIRoot.root.hud.collectedTips + UIRoot.root.hud.collectedBonus < UIRoot.root.hud.StarThresholds[0])
            {
                levelEndStatus = "failed";
                TextRefs.LevelResult_Text_Fail.text = ("Level " + LevelNo + " Failed");
                winPanel.SetActive(false);
                // LevelWonInRaw is zeroed on a fail and incremented on a win, and
                // Task_CheckNumberOFLevelWonInRaw reads it further down.
                FailPanel.SetActive(true); meGameController.getInstance.CurrentCusineStack.LevelWonInRaw = 0;
                int firstTimelevelFailed = PlayerPrefs.GetInt("is_FT_Level_Failed");
                if (firstTimelevelFailed == 0)
                {
                    meAnalyticsManager.instance.SetFTUE_FT_Level_Failed_Event();
                    PlayerPrefs.SetInt("is_FT_Level_Failed", 1);
                }

                int levelXP = meGameController.getInstance.currentXpIndex + 1;
                meAnalyticsManager.instance.Set_Level_Fail_Event(levelXP, LevelNo, meGameController.getInstance.CurrentCusineStack.cuisineID);

            }
            else
            {

                levelEndStatus = "Success";

                hasWon = true;
                TextRefs.LevelResult_Text.text = ("Level " + LevelNo + " Completed");
                winPanel.SetActive(true);
                FailPanel.SetActive(false);
                meGameController.getInstance.CurrentCusineStack.LevelWonInRaw++;
                // Each threshold met adds a star, whether or not the thresholds are in ascending
                // order.
                for (int i = 0; i < StarsImages.Length; i++)
                {
                    StarsImages[i].SetActive(false);
                    if (UIRoot.root.hud.collectedCoins + UIRoot.root.hud.collectedTips + UIRoot.root.hud.collectedBonus >= UIRoot.root.hud.StarThresholds[i])
                    {
                        noOfStars++;
                    }
                }
                if (meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].levelStars < noOfStars)
                {
                    meGameController.getInstance.totalstars = noOfStars - meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].levelStars;
                    meGameController.getInstance.CurrentCusineStack.total_stars_Earned.totalStar_count += meGameController.getInstance.totalstars;
                    if (UIRoot.root.uiWorldPopUp != null)
                    {
                        UIRoot.root.uiWorldPopUp.Addtotalstars();
                    }
                    meGameController.getInstance.SetLevelProgression(LevelNo - 1, noOfStars);
                    if (meGameController.getInstance.getUserLevel(LevelNo) == null)
                        meGameController.getInstance.unlockLevel(LevelNo);

                    // Reached only when the star count improved, and evaluated after
                    // SetLevelProgression.
                    if (meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].levelStars < 1)
                    {
                        meGameController.getInstance.updateCompletedLevel();
                        TaskConfiguration.getInstance.CheckLevelStars();
                    }

                }
                // Sets the market notification flag if any food card's unlock level is reached and
                // its new-tag state is false. The break ends only this loop; the appliance loop
                // below still runs and can set the same flag.
                for (int i = 0; i < UIRoot.root.marketData.foodCard.Count; i++)
                {
                    if (meGameController.getInstance.getMarketUnlock(meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.FoodUpgrade, UIRoot.root.marketData.foodCard[i].cardDetails.ID))
                        && !meGameController.getInstance.getNewTagMarketState(UpgradeCardType.FoodUpgrade, UIRoot.root.marketData.foodCard[i].cardDetails.ID))
                    {
                        meGameController.playerData.newUnlockNotificationMarket = true;
                        break;
                    }
                }
                for (int i = 0; i < UIRoot.root.marketData.applianceCard.Count; i++)
                {
                    if (meGameController.getInstance.getMarketUnlock(meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.ApplianceUpgrade, UIRoot.root.marketData.applianceCard[i].cardDetails.ID))
                        && !meGameController.getInstance.getNewTagMarketState(UpgradeCardType.ApplianceUpgrade, UIRoot.root.marketData.applianceCard[i].cardDetails.ID))
                    {
                        meGameController.playerData.newUnlockNotificationMarket = true;
                        break;
                    }
                }

                // The first win ever recorded in PlayerPrefs sends the first-completion event
                // once.
                int firstTimeLevelCheck = PlayerPrefs.GetInt("is_FT_Level_Completed");
                if (firstTimeLevelCheck == 0)
                {
                    meAnalyticsManager.instance.SetFTUE_FT_Level_Completed_Event();
                    PlayerPrefs.SetInt("is_FT_Level_Completed", 1);
                }


                int levelXP = meGameController.getInstance.currentXpIndex + 1;
                meAnalyticsManager.instance.Set_Level_Win_Event(levelXP, LevelNo, meGameController.getInstance.CurrentCusineStack.cuisineID);


            }
        }
        // Plays the result animation; ResultHide sets the same bool back to false to close it.
        ResultAnim.SetBool("ResultScreen", true);
        TaskConfiguration.getInstance.Task_CheckNumberOFLevelWonInRaw();
        // The coroutine handle is kept so OnClose can stop star reveals that are still pending.
        resultEnd = StartCoroutine(ShowStars());
        // Texts start at "0" and the sequencer counts them up to each TargetCount: earnings, tips,
        // then whole seconds left.
        if (hasWon)
        {
            TextRefs.Earnings_Text.text = "0";
            TextRefs.Tips_Text.text = "0";
            TextRefs.TimeLeft_Text.text = "0";

            UITextSequencer.instance.winTextSequences[0].TargetCount = Earnings;
            UITextSequencer.instance.winTextSequences[1].TargetCount = Tips;
            UITextSequencer.instance.winTextSequences[2].TargetCount = (int)TimeLeft;

            // The credited total uses the HUD's collected coins and tips plus truncated time, and
            // leaves out collectedBonus. For example, 120 + 30 + 14.7 s gives 164, which is added
            // to both the balance and the lifetime earned total.
            UITextSequencer.instance.TotalEarnings = UIRoot.root.hud.collectedCoins + UIRoot.root.hud.collectedTips + (int)TimeLeft;

            meGameController.playerData.playerCurrencyStack._coins += UITextSequencer.instance.TotalEarnings;
            meGameController.playerData.playerCurrencyStack._coinsTotalEarned += UITextSequencer.instance.TotalEarnings;


            // On a win, sequence 1 starts after resultSequenceDelay; on a fail, sequence 0 starts
            // immediately.
            StartCoroutine(endSequenceWithDelay());
        }
        else
        {
            TextRefs.Earnings_Text_fail.text = "0";
            TextRefs.Tips_Text_fail.text = "0";
            TextRefs.TimeLeft_Text_fail.text = "0";

            UITextSequencer.instance.failTextSequences[0].TargetCount = Earnings;
            UITextSequencer.instance.failTextSequences[1].TargetCount = Tips;
            UITextSequencer.instance.failTextSequences[2].TargetCount = (int)TimeLeft;

            // A failed level still credits its earnings to the coin balance, just as a win does.
            UITextSequencer.instance.TotalEarnings = UIRoot.root.hud.collectedCoins + UIRoot.root.hud.collectedTips + (int)TimeLeft;

            meGameController.playerData.playerCurrencyStack._coins += UITextSequencer.instance.TotalEarnings;
            meGameController.playerData.playerCurrencyStack._coinsTotalEarned += UITextSequencer.instance.TotalEarnings;

            UITextSequencer.instance.startSequences(0);

        }

        TextRefs.CustServed_Text.text = "" + CustServed;
        TextRefs.CustServed_Text_Fail.text = "" + CustServed;
        // Totals above 9 have two digits, so they get wider leading padding to keep the "/ total"
        // text aligned with the served count.
        if (meCustomerController.instance.TotalCustomers > 9)
        {
            TextRefs.TotalCustServed_Text.text = "       / " + meCustomerController.instance.TotalCustomers;
            TextRefs.TotalCustServed_Text_Fail.text = "      / " + meCustomerController.instance.TotalCustomers;
        }
        else
        {
            TextRefs.TotalCustServed_Text.text = "  / " + meCustomerController.instance.TotalCustomers;
            TextRefs.TotalCustServed_Text_Fail.text = " / " + meCustomerController.instance.TotalCustomers;
        }
        
        TextRefs.CustPatience_Text.text = "" + patience;
        // Truncates toward zero, so 14.9 seconds counts as 14.
        int savedTimeLeft = (int)TimeLeft;

        // Overwritten on every play, not kept as a best. For example, 120 + 30 + 14 = 164, which
        // makes ExtraCoins 4920 / 100 = 49.
        meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].levelScore = Earnings + Tips + savedTimeLeft;
        ExtraCoins = (int)((30 * meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].levelScore) / 100);// 30% of earnings in level


        // Only prints a message, and only for level numbers divisible by 5.
        CheckforBonuses(LevelNo);
        // This first save stores the score and progression; a second save follows once
        // timesLevelPlayed has been incremented.
        meGameController.getInstance.Save();

        // Only AutoStart and RefreshProduct automations are reset and lose their object reference;
        // other types keep their state. Unlike the close handlers, this pass does not call
        // resetVFX_Ref.
        meAutomation[] toResetAutomationArray = GameObject.FindObjectsOfType<meAutomation>();

        foreach (meAutomation item in toResetAutomationArray)
        {
            if (item.automationType == AutomationType.AutoStart)
            {
                item.ResetAutomation();
                item.objectReference = null;
            }
            if (item.automationType == AutomationType.RefreshProduct)
            {
                item.ResetAutomation();
                item.objectReference = null;
            }
        }
        welmeVanController.vfxController.resetVFX_Pool();
        //Timer BUsy station
        for (int i = 0; i < meCuisineController.instance.selectedCuisineController.cuisineStations.Count; i++)
        {
            // For every station still processing, reports its ID and its processing time truncated
            // to whole units to the busy-station task. Menu, Next and ReryLevel run the same loop
            // when the screen closes.
            if (meCuisineController.instance.selectedCuisineController.cuisineStations[i].ProcessingStations.Count > 0)
            {
                TaskConfiguration.getInstance.Task_CheckBusyStations(meCuisineController.instance.selectedCuisineController.cuisineStations[i].stationID, (int)meCuisineController.instance.selectedCuisineController.cuisineStations[i].processingTime);
            }

        }
        UIRoot.root.hud.goalBoardBoosterIcon_IS.SetActive(false);
        UIRoot.root.hud.goalBoardBoosterIcon_HT.SetActive(false);
        UIRoot.root.hud.goalBoardBoosterIcon_TA.SetActive(false);


        // Clears input references and the per-level delivery and burnt-item lists so the next
        // level starts empty.
        meInputController.instance.ResetAllRef();
        meBoostersController.instance.DeliveryGuysInScene.Clear();
        meTrashController.trashController.burntRawItem.Clear();
        meTrashController.trashController.burntProductItem.Clear();

        // The play count is incremented after the score save and persisted by the save that
        // follows, so the level-end event reports the updated count.
        meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].timesLevelPlayed++;
        meGameController.getInstance.Save();

        //------------------------------------------------------------------------------
        //Firebase Analytics

        int levelXP1 = meGameController.getInstance.currentXpIndex + 1;
        // The amount is captured before the counters are zeroed, so the reward below still
        // includes it.
        int trash_item_amount = food_BUrnt_amount;
        {
            if (food_Burnt_Count > 0)
            {
                meAnalyticsManager.instance.Set_Trash_Item_Event(levelXP1, LevelNo, trash_item_amount, food_Burnt_Count);
                Debug.Log("###### sink for LEVEL trash items  " + trash_item_amount);
                food_BUrnt_amount = 0;
                food_Burnt_Count = 0;
            }
            // Reward combines earnings, tips, truncated seconds and the trash amount. When the
            // burnt count is 0, the amount is whatever food_BUrnt_amount currently holds.
            int reward = Earnings + Tips + savedTimeLeft + trash_item_amount;
            int premium_item_serve = premium_Item_serveCount;


            meAnalyticsManager.instance.Set_Level_End_Event(levelXP1, meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].timesLevelPlayed, LevelNo
                                                        , EquippedBooster.EquippedBooster.ToString(), levelEndStatus, noOfStars, meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].levelScore
                                                        , meGameController.playerData.sumVideoAdSuccess
                                                        , meGameController.playerData.playerCurrencyStack._coinsTotalEarned, meGameController.playerData.playerCurrencyStack._coinsSpent
                                                        , meGameController.playerData.playerCurrencyStack._gemsTotalEarned, meGameController.playerData.playerCurrencyStack._gemsSpent
                                                        , reward, premium_item_serve, Earnings, Tips, TimeLeft, CustServed, meCustomerController.instance.rev_levelTime, meGameController.getInstance.CurrentCusineStack.levelInfo[LevelNo - 1].levelXP, meGameController.getInstance.CurrentCusineStack.cuisineID);

            Debug.Log("Premium item served Count is :: " + premium_Item_serveCount);
            premium_Item_serveCount = 0;


        }

        // Resets the booster through UIRoot.root.result rather than through this object's own
        // field.
        UIRoot.root.result.EquippedBooster.EquippedBooster = BoosterData.BoosterSelected.NONE;
    }

    /// <summary>
    /// Waits resultSequenceDelay seconds, then starts the win count-up sequence 1.
    /// </summary>
    IEnumerator endSequenceWithDelay()
    {
        yield return new WaitForSeconds(meGameController.instance.globalData.resultSequenceDelay);
        UITextSequencer.instance.startSequences(1);
        doneShowingStars = false;
    }
    /// <summary>
    /// Waits resultStartStarsDelay seconds, then reveals stars 0 to noOfStars - 1, pausing
    /// resultStarsDelay after each one. Sounds play for the first three stars only, and only while
    /// SFX is enabled.
    /// </summary>
    IEnumerator ShowStars()
    {
        yield return new WaitForSeconds(meGameController.instance.globalData.resultStartStarsDelay);
        // StarsAnim must have at least noOfStars entries, just as StarsImages does.
        for (int i = 0; i < noOfStars; i++)
        {
            StarsImages[i].SetActive(true);
            StarsAnim[i].SetBool("ActiveStar", true);
            if (meGameController.playerData.audioSettings.Sfx)
            {
                if (i == 0)
                {
                    meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.LevelEndStars1);
                }
                else if (i == 1)
                {
                    meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.LevelEndStars2);

                }
                else if (i == 2)
                {
                    meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.LevelEndStars3);

                }
            }
            yield return new WaitForSeconds(meGameController.getInstance.globalData.resultStarsDelay);
        }
        doneShowingStars = true;
    }
    void checkWinLose_Cond()
    {

    }
    /// <summary>
    /// Entry point that runs the Extra coins reveal after its delay.
    /// </summary>
    public void enableExtraCoins()
    {
        StartCoroutine(extraCoinsWithDelay());
    }

    /// <summary>
    /// After resultExtraCoinsDelay, shows the Extra coins button only if the rewarded video reports
    /// loaded. Both connectivity branches make the same IsLoaded test, and the button's State
    /// animator bool is set either way.
    /// </summary>
    IEnumerator extraCoinsWithDelay()
    {
        yield return new WaitForSeconds(meGameController.getInstance.globalData.resultExtraCoinsDelay);

        if (meVideoAdController.instance.checkInternetAvailability())
        {
            // checking if video is loaded before enabling the extra coin ui
            if (meVideoAdController.instance.rewardBasedVideoAd.IsLoaded())
            {
                ExtraCoinsButton.SetActive(true);
            }
            else
            {
                ExtraCoinsButton.SetActive(false);
            }
        }
        else
        {
            if (meVideoAdController.instance.rewardBasedVideoAd.IsLoaded())
            {
                ExtraCoinsButton.SetActive(true);
            }
            else
            {
                ExtraCoinsButton.SetActive(false);
            }
        }
        ExtraCoinsButton.GetComponent<Animator>().SetBool("State", true);
    }
    /// <summary>
    /// Prints a bonus message when the level number is a multiple of 5; no currency changes here.
    /// </summary>
    void CheckforBonuses(int levelNumber)
    {
        if (levelNumber % 5 == 0)
        {
            print("Give 5th Level Bonus");
        }

    }

    /// <summary>
    /// Retry path chosen when ClickState is 2. It tears down the level like Menu and Next, then
    /// loads and shows the pre-level screen for preLevelSelect.currentLevel together with the world
    /// map.
    /// </summary>
    public void ReryLevel()
    {

        // If the count-up has not ended, this calls CollectCoinNGem with 0 and marks gratification
        // ended, so this step is skipped once it has run.
        if (Levelfinished && !UITextSequencer.instance.hasgratificationended)
        {
            UIRoot.root.uiShop.CollectCoinNGem(0, 1, UIRoot.root.result.TextRefs.TotalEarnings_Text.transform.position, false);
            UITextSequencer.instance.hasgratificationended = true;
        }
        for (int i = 0; i < meCuisineController.instance.selectedCuisineController.cuisineStations.Count; i++)
        {
            if (meCuisineController.instance.selectedCuisineController.cuisineStations[i].ProcessingStations.Count > 0)
            {
                TaskConfiguration.getInstance.Task_CheckBusyStations(meCuisineController.instance.selectedCuisineController.cuisineStations[i].stationID, (int)meCuisineController.instance.selectedCuisineController.cuisineStations[i].processingTime);
            }

        }

        welmeVanController.vfxController.LevelEndVFXState(0);
        // Restores world time to playing and the game state to idle before the scene objects are
        // reset.
        meGameController.getInstance.setTimeState((int)WORLD_TIME_STATE.playing);
        meGameController.getInstance.gameState = meGameController.GameState.idle;

        meCustomerController.instance.StopLevelTimer();
        meCustomerController.instance.stopEntry();
        meCustomerController.instance.StopResultDisp();

        // A premium item still held in the container is added back to TotalPremiumCount and the
        // holder is cleared.
        if (mePremiumContainer.instance.ItemHolding != null)
        {
            meGameController.getInstance.CurrentCusineStack.TotalPremiumCount++;
            mePremiumContainer.instance.ItemHolding = null;
        }



        // AutoStart and RefreshProduct automations are reset and lose their reference, and every
        // automation has its VFX reference reset.
        meAutomation[] toResetAutomationArray = GameObject.FindObjectsOfType<meAutomation>();

        foreach (meAutomation item in toResetAutomationArray)
        {
            if (item.automationType == AutomationType.AutoStart)
            {
                item.ResetAutomation();
                item.objectReference = null;
            }
            if (item.automationType == AutomationType.RefreshProduct)
            {
                item.ResetAutomation();
                item.objectReference = null;
            }
            item.resetVFX_Ref();
        }
        // For each customer still in the scene, stops its move-in coroutine and resets its product
        // and premium product positions before ResetCustomers_InScene runs.
        for (int i = 0; i < meCustomerController.instance.customerInScene.Count; i++)
        {
            if (meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveinRef != null)
            {
                meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine( meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveinRef);
            }
            else
            {
                meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine( meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().MovesIn());
            }
            meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().ResetProductPos();
            meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().ResetPremProd();
        }

        // Stops in-game SFX, resets customers and the object and VFX pools, and clears input
        // references and per-level lists.
        meGameController.getInstance.StopAllInGameSfx();
        meCustomerController.instance.ResetCustomers_InScene();
        meObjectPoolController.objectPool.resetPool();
        welmeVanController.vfxController.resetVFX_Pool();
        meInputController.instance.ResetAllRef();
        meBoostersController.instance.DeliveryGuysInScene.Clear();
        meTrashController.trashController.burntRawItem.Clear();
        meTrashController.trashController.burntProductItem.Clear();
        if (meBoostersController.instance.HipnotipRef != null)
        {
            meBoostersController.instance.StopCoroutine(meBoostersController.instance.HipnotipRef);
        }
        else
        {
            meBoostersController.instance.StopCoroutine(meBoostersController.instance.enableHappyCustomer());
        }
        meAudioController.instance.setBG_Music(BGStates.LEVELSELECT_MUSIC_1);
        UIRoot.root.hud.root.SetActive(false);//Hide INGAME HUD

        UIRoot.root.preLevelSelect.Geometry.SetActive(false);//Hide PRELEVEL FUN STUFF
        UIRoot.root.preLevelSelect.CommonHUD.SetActive(true);//Show PRELEVEL SCREEN HUD
        // The pre-level UI is loaded for preLevelSelect.currentLevel before Show is called, so it
        // displays that level's data.
        LevelConfigure.getInstance.LoadLevel_UI(UIRoot.root.preLevelSelect.currentLevel);

        UIRoot.root.preLevelSelect.Show();//Show PRELEVEL SCREEN
        if (UIRoot.root.worldmap != null)
        {
            UIRoot.root.worldmap.Show();
        }

        Levelfinished = false;
        Root.SetActive(false);

        // Forces a full garbage collection after the teardown, as the other close handlers do.
        System.GC.Collect();
    }
    /// <summary>
    /// Because of the &amp;&amp;, the wait ends as soon as either the VFX count or the object
    /// pool's scene count reaches zero. It then shows the same screens that ReryLevel shows at its
    /// end.
    /// </summary>
    IEnumerator waitForPoolBack()
    {
        yield return new WaitWhile(()=>(welmeVanController.vfxController.getVFX_SceneObjectsCount() > 0 && meObjectPoolController.objectPool.getPool_SceneObjectsCount() > 0));
        UIRoot.root.hud.root.SetActive(false);//Hide INGAME HUD

        UIRoot.root.preLevelSelect.Geometry.SetActive(false);//Hide PRELEVEL FUN STUFF
        UIRoot.root.preLevelSelect.CommonHUD.SetActive(true);//Show PRELEVEL SCREEN HUD
        LevelConfigure.getInstance.LoadLevel_UI(UIRoot.root.preLevelSelect.currentLevel);

        UIRoot.root.preLevelSelect.Show();//Show PRELEVEL SCREEN
        if (UIRoot.root.worldmap != null)
        {
            UIRoot.root.worldmap.Show();
        }

        Root.SetActive(false);
        System.GC.Collect();

    }


    /// <summary>
    /// Stops the level-end VFX, clears the screen state and plays the tap animation. The screen
    /// itself closes later, through ResultHide and OnClose.
    /// </summary>
    public void MenuButton()
    {
        welmeVanController.vfxController.LevelEndVFXState(0);
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        MenuButtonAnim.SetTrigger("ButtonTap");
        System.GC.Collect();
    }
    /// <summary>
    /// Same as MenuButton, and also sets isReplayClick.
    /// </summary>
    public void ReplayButton()
    {
        welmeVanController.vfxController.LevelEndVFXState(0);
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        ReplyButtonAnim.SetTrigger("ButtonTap");
        isReplayClick = true;
        System.GC.Collect();
    }
    public void NextButton()
    {
        welmeVanController.vfxController.LevelEndVFXState(0);
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        NextButtonAnim.SetTrigger("ButtonTap");
        System.GC.Collect();
    }

    /// <summary>
    /// Records which screen to open (0 menu, 1 next, 2 retry) and starts the close animation by
    /// clearing the ResultScreen bool.
    /// </summary>
    public void ResultHide(int state)
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        ClickState = state;
        ResultAnim.SetBool("ResultScreen", false);
        System.GC.Collect();
    }
    /// <summary>
    /// Runs the handler recorded by ResultHide, then stops ShowStars if it is still running so no
    /// stars appear after the close.
    /// </summary>
    public void OnClose()
    {
        switch (ClickState)
        {
            case 0:
                Menu();
                break;
            case 1:
                Next();
                break;
            case 2:
                ReryLevel();
                break;
            case 3:
                break;
            default:
                break;
        }
        if (resultEnd != null)
        {
            StopCoroutine(resultEnd);
            resultEnd = null;
        }
    }
    /// <summary>
    /// Menu path chosen when ClickState is 0. It performs the shared level teardown, then shows the
    /// world map and the level selection screen and switches to level-select music.
    /// </summary>
    public void Menu()
    {

        if (Levelfinished && !UITextSequencer.instance.hasgratificationended)
        {
            UIRoot.root.uiShop.CollectCoinNGem(0, 1, UIRoot.root.result.TextRefs.TotalEarnings_Text.transform.position, false);
            UITextSequencer.instance.hasgratificationended = true;
        }
        for (int i = 0; i < meCuisineController.instance.selectedCuisineController.cuisineStations.Count; i++)
        {
            if (meCuisineController.instance.selectedCuisineController.cuisineStations[i].ProcessingStations.Count > 0)
            {
                TaskConfiguration.getInstance.Task_CheckBusyStations(meCuisineController.instance.selectedCuisineController.cuisineStations[i].stationID, (int)meCuisineController.instance.selectedCuisineController.cuisineStations[i].processingTime);
            }

        }
        welmeVanController.vfxController.LevelEndVFXState(0);
        meGameController.getInstance.setTimeState((int)WORLD_TIME_STATE.playing);
        meGameController.getInstance.gameState = meGameController.GameState.idle;

        meCustomerController.instance.StopLevelTimer();
        meCustomerController.instance.stopEntry();
        meCustomerController.instance.StopResultDisp();

        if (mePremiumContainer.instance.ItemHolding != null)
        {
            meGameController.getInstance.CurrentCusineStack.TotalPremiumCount++;
            mePremiumContainer.instance.ItemHolding = null;
        }

        for (int i = 0; i < meCustomerController.instance.customerInScene.Count; i++)
        {
            if (meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveinRef != null)
            {
                meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine(meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveinRef);
            }
            else
            {
                meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine(meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().MovesIn());

            }
            meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().ResetProductPos();
            meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().ResetPremProd();
        }

        meAutomation[] toResetAutomationArray = GameObject.FindObjectsOfType<meAutomation>();

        foreach (meAutomation item in toResetAutomationArray)
        {
            if (item.automationType == AutomationType.AutoStart)
            {
                item.ResetAutomation();
                item.objectReference = null;
            }
            if (item.automationType == AutomationType.RefreshProduct)
            {
                item.ResetAutomation();
                item.objectReference = null;
            }
            item.resetVFX_Ref();
        }
        meGameController.getInstance.StopAllInGameSfx();
        meCustomerController.instance.ResetCustomers_InScene();
        meObjectPoolController.objectPool.resetPool();

        welmeVanController.vfxController.resetVFX_Pool();
        meInputController.instance.ResetAllRef();
        if (meBoostersController.instance.HipnotipRef != null)
        {
            meBoostersController.instance.StopCoroutine(meBoostersController.instance.HipnotipRef);
        }
        else
        {
            meBoostersController.instance.StopCoroutine(meBoostersController.instance.enableHappyCustomer());
        }
        meBoostersController.instance.DeliveryGuysInScene.Clear();
        meTrashController.trashController.burntRawItem.Clear();
        meTrashController.trashController.burntProductItem.Clear();

        // Hides the pre-level geometry and the in-game HUD and shows the common HUD before the
        // level selection screen opens.
        UIRoot.root.preLevelSelect.Geometry.SetActive(false);//Hide PRELEVEL FUN STUFF
        UIRoot.root.preLevelSelect.InGameHUD.SetActive(false);
        UIRoot.root.preLevelSelect.CommonHUD.SetActive(true);//Show PRELEVEL SCREEN HUD

        if (UIRoot.root.worldmap != null)
        {
            UIRoot.root.worldmap.Show();
        }
        UIRoot.root.levelSelection.Show();//Show LEVEL SELECTION SCREEN
        meAudioController.instance.setBG_Music(BGStates.LEVELSELECT_MUSIC_1);
        Levelfinished = false;
        Root.SetActive(false);
        System.GC.Collect();
    }
    /// <summary>
    /// Next path chosen when ClickState is 1. It performs the shared teardown, then opens the decor
    /// screen or the market depending on the level just finished.
    /// </summary>
    public void Next()
    {
        if (Levelfinished && !UITextSequencer.instance.hasgratificationended)
        {
            UIRoot.root.uiShop.CollectCoinNGem(0, 1, UIRoot.root.result.TextRefs.TotalEarnings_Text.transform.position, false);
            UITextSequencer.instance.hasgratificationended = true;
        }
        for (int i = 0; i < meCuisineController.instance.selectedCuisineController.cuisineStations.Count; i++)
        {
            if (meCuisineController.instance.selectedCuisineController.cuisineStations[i].ProcessingStations.Count > 0)
            {
                TaskConfiguration.getInstance.Task_CheckBusyStations(meCuisineController.instance.selectedCuisineController.cuisineStations[i].stationID, (int)meCuisineController.instance.selectedCuisineController.cuisineStations[i].processingTime);
            }

        }
        welmeVanController.vfxController.LevelEndVFXState(0);
        meGameController.getInstance.setTimeState((int)WORLD_TIME_STATE.playing);
        meGameController.getInstance.gameState = meGameController.GameState.idle;
        // Level-select music is set early in this path; Menu sets it last.
        meAudioController.instance.setBG_Music(BGStates.LEVELSELECT_MUSIC_1);
        if (mePremiumContainer.instance.ItemHolding != null)
        {
            meGameController.getInstance.CurrentCusineStack.TotalPremiumCount++;
            mePremiumContainer.instance.ItemHolding = null;
        }
        for (int i = 0; i < meCustomerController.instance.customerInScene.Count; i++)
        {
            if (meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveinRef != null)
            {
                meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine( meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().moveinRef);
            }
            else
            {
                meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().StopCoroutine( meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().MovesIn());
            }
            meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().ResetProductPos();
            meCustomerController.instance.customerInScene[i].GetComponent<meCustomer>().ResetPremProd();
        }
        meAutomation[] toResetAutomationArray = GameObject.FindObjectsOfType<meAutomation>();

        foreach (meAutomation item in toResetAutomationArray)
        {
            if (item.automationType == AutomationType.AutoStart)
            {
                item.ResetAutomation();
                item.objectReference = null;
            }
            if (item.automationType == AutomationType.RefreshProduct)
            {
                item.ResetAutomation();
                item.objectReference = null;
            }
            item.resetVFX_Ref();
        }

        UIRoot.root.preLevelSelect.CommonHUD.SetActive(true);//Show PRELEVEL SCREEN HUD
        UIRoot.root.preLevelSelect.Geometry.SetActive(false);//Hide PRELEVEL FUN STUFF
        UIRoot.root.preLevelSelect.InGameHUD.SetActive(false);//Hide INGAME HUD
        meGameController.getInstance.StopAllInGameSfx();
        meCustomerController.instance.ResetCustomers_InScene();
        meObjectPoolController.objectPool.resetPool();
        meInputController.instance.ResetAllRef();
        if (meBoostersController.instance.HipnotipRef != null)
        {
            meBoostersController.instance.StopCoroutine(meBoostersController.instance.HipnotipRef);
        }
        else
        {
            meBoostersController.instance.StopCoroutine(meBoostersController.instance.enableHappyCustomer());
        }
        meBoostersController.instance.DeliveryGuysInScene.Clear();
        meTrashController.trashController.burntRawItem.Clear();
        meTrashController.trashController.burntProductItem.Clear();
        if (UIRoot.root.worldmap != null)
        {
            UIRoot.root.worldmap.Show();
        }
        Levelfinished = false;
        Root.SetActive(false);
        // Levels divisible by 5 open the decor screen, others the market. For example, lvlNo 10
        // opens decor and 11 opens the market.
        if ((lvlNo % 5) == 0)
        {
            UIRoot.root.uiDecore.Show();
        }
        else
        {
            UIRoot.root.marketData.Show();
        }
        System.GC.Collect();
    }



    /// <summary>
    /// Marks gameplay as stopped. On cuisine 1, while the GameOverFTUE flag is 0, it plays the
    /// first step of the first non-gameplay FTUE group tagged "RESULT_SCREEN" that has any steps.
    /// </summary>
    void OnGameOver()
    {
        meGameController.getInstance.gamePlayStarted = false;
        if (PlayerPrefs.GetInt("GameOverFTUE") == 0 && meCuisineController.instance.selectedCuisineController.cuisineId == 1)
        {
            if (meFTUEController.getInstance != null)
            {
                for (int i = 0; i < meFTUEController.getInstance.NonGameplay_Events.Count; i++)
                {
                    if (meFTUEController.getInstance.NonGameplay_Events[i].LevelNumber == "RESULT_SCREEN")
                    {
                        if (meFTUEController.getInstance.NonGameplay_Events[i].FTUE_Sequence.Count > 0)
                        {
                            // The step becomes both the queued and the current FTUE event;
                            // clickExtraCoinsOnVideo will not show an ad while a current event is
                            // set.
                            meFTUEController.getInstance.queuedEvent = meFTUEController.getInstance.NonGameplay_Events[i].FTUE_Sequence[0];
                            meFTUEController.getInstance.currentEvent = meFTUEController.getInstance.queuedEvent;
                            meFTUEController.getInstance.queuedEvent.gameObject.SetActive(true);
                            if (meFTUEController.getInstance.queuedEvent != null)
                            {
                                meFTUEController.getInstance.queuedEvent.playThisEvent();
                            }

                            // The flag is set only after a matching group is found, so if there is
                            // none the check repeats on the next game over.
                            PlayerPrefs.SetInt("GameOverFTUE", 1);
                            break;
                        }
                    }
                }
            }
        }
    }

    private IEnumerator PlaySFXLvlEnd()
    {
        yield return null;
    }

    private IEnumerator PlaySFXLvlEndExtraCoins()
    {
        yield return null;
    }
}
