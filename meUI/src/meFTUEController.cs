/*
 * Drives the tutorial: a first-run chain of sequential chunks, per-level chains of
 * FTUE_EventHandler steps played during gameplay, and one-off screen flows (decor, market, tasks,
 * XP level-up, boosters, daily reward, auto machine) built from the child handlers of a root
 * object. Every flow points currentEvent at the step being shown, and checkForButtonClick asks
 * that step whether a button may be pressed. Progress is kept in PlayerPrefs keys read with
 * GetInt, which returns 0 for a missing key, so 0 means a flow has not been finished. Each screen
 * flow is advanced by calling its NextStep method again, and the call after its last step hides
 * the UIAnchoring panel and clears the flow's flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;
using Firebase.RemoteConfig;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// One level's tutorial chain; an empty LevelNumber marks an entry that Awake skips, which is the
/// state ClearNonSeq_FTUE leaves behind.
/// </summary>
[System.Serializable]
public class LevelSequence
{
    public string LevelNumber;
    public List<FTUE_EventHandler> FTUE_Sequence;
}

public class meFTUEController : MonoBehaviour
{
    #region Variables
    public GameObject sequentialRef;
    public GameObject nonSequentialRef;

    /// <summary>
    /// First-run steps played in array order while the FtueStart key is 0; Awake shows index 0, and
    /// waitforGameScene sends the player back there from index 3.
    /// </summary>
    [SerializeField]
    private FTUE_EventHandler[] sequentialChunks;
    /// <summary>
    /// Steps prepared by InitNonSeq_FTUE when cuisine id 1 is passed; inGameCuisine2 below serves
    /// id 2.
    /// </summary>
    [SerializeField]
    private FTUE_EventHandler[] inGameCuisine1;

    [SerializeField]
    private FTUE_EventHandler[] inGameCuisine2;
    /// <summary>
    /// Handler arrays gathered from the child objects of each flow's root object every time that
    /// flow starts.
    /// </summary>
    FTUE_EventHandler[] decoreEvents;
    FTUE_EventHandler[] marketEvents;
    FTUE_EventHandler[] TaskEvents;
    FTUE_EventHandler[] xpLevelUpEvents;
    FTUE_EventHandler[] dailyClaimEvents;
    FTUE_EventHandler[] boosterEvents;
    FTUE_EventHandler[] AutoMachineEvents;

    [Header("Event Lists")]
    public List<LevelSequence> levelSequence;
    /// <summary>
    /// Only the first step of entry 0 is used, by checkForScreenBasedFTUE.
    /// </summary>
    public List<LevelSequence> NonGameplay_Events;

    public FTUE_EventHandler burntEvent;
    public FTUE_EventHandler[] bhajiBurntEvent;
    public FTUE_EventHandler[] vadaBurntEvent;
    public FTUE_EventHandler[] uttapaBurntEvent;
    /// <summary>
    /// Indexed by cuisine id minus one in checkForPremiumFTUE.
    /// </summary>
    public List<FTUE_EventHandler> Cuisine_PremiumEvent;

    public GameObject DecoreEvent;
    public GameObject MarketEvent;
    public GameObject TaskEvent;
    /// <summary>
    /// One root object per booster; PlayBoosterFTUE picks one by index.
    /// </summary>
    public GameObject[] BoosterEvents;
    public List<FTUE_EventHandler> BoosterInGame_Events;
    public GameObject XpLevelUpEvent;
    public GameObject DailyRewardClaimEvent;
    public GameObject AutoMachineUnlockEvents;
    public GameObject AutoMachinePurchaseEvents;

    [Header("Events")]
    public FTUE_EventHandler currentEvent;
    /// <summary>
    /// While set, playNextFTUE_Sequence outside gameplay replays this event instead of advancing
    /// the first-run chain.
    /// </summary>
    public FTUE_EventHandler queuedEvent;
    /// <summary>
    /// Filled by checkForLevelFTUE with the step after the current one, or null when the current
    /// one is last.
    /// </summary>
    public FTUE_EventHandler nextProductEvent;
    public FTUE_EventHandler nextProduct_beforeCust;

    #region "Singleton"
    private static meFTUEController instance;

    /// <summary>
    /// Index into sequentialChunks of the chunk being shown.
    /// </summary>
    public int sequenceNo;
    public Seat productServeSeatRef;

    public bool doneWithFTUE;
    /// <summary>
    /// Index of the next level step to play; playNextFTUE_Sequence raises it after each level step.
    /// </summary>
    public int levelFTUESequence_No;
    /// <summary>
    /// Once true, gameplay calls to playNextFTUE_Sequence no longer play level steps.
    /// </summary>
    public bool doneWithLevelFTUE;
    /// <summary>
    /// One-shot request consumed and cleared by checkForPremiumFTUE.
    /// </summary>
    public bool queuePremiumFTUE;
    public bool ftueCustomer;
    public bool isDecoreFTUE;
    public bool isMarketFTUE;
    public bool isTaskFTUE;
    public bool isAutoMachineUnlockFTUE;
    public bool isAutoMachinePurchaseFTUE;
    public bool isIndieFTUE;
    public bool isBoosterEquipFTUE;


    /// <summary>
    /// Set in Awake or by Initialize; null before either has run.
    /// </summary>
    public static meFTUEController getInstance
    {
        get
        {
            return instance;
        }
    }
    #endregion


    #endregion


    #region "Monobehavior functions"
    // Use this for initialization
    void Awake()
    {
        instance = this;

        instance = this;

        // Hides every sequential chunk and every step of the named level chains so nothing shows
        // until a flow activates it.
        for (int sequnceIndex = 0; sequnceIndex < sequentialChunks.Length; sequnceIndex++)
        {
            if (sequentialChunks[sequnceIndex] != null)
            {
                sequentialChunks[sequnceIndex].gameObject.SetActive(false);
            }
        }

        for (int levelIndex = 0; levelIndex < levelSequence.Count; levelIndex++)
        {
            // Entries blanked by ClearNonSeq_FTUE are skipped.
            if (levelSequence[levelIndex].LevelNumber == string.Empty)
            {
                continue;
            }
            for (int nsequnceIndex = 0; nsequnceIndex < levelSequence[levelIndex].FTUE_Sequence.Count; nsequnceIndex++)
            {
                levelSequence[levelIndex].FTUE_Sequence[nsequnceIndex].gameObject.SetActive(false);
            }
        }

        // A fresh install has no doneWithFTUE key, so GetInt yields 0 and the flag starts false.
        if (PlayerPrefs.GetInt("doneWithFTUE") == 1)
        {
            doneWithFTUE = true;
        }
        else
        {
            doneWithFTUE = false;
        }

        // Chunk 0 is shown only while the first-run chain is unfinished, and currentEvent is set
        // at once so button gating applies from the first frame.
        if (sequentialChunks[0] != null)
        {
            if (PlayerPrefs.GetInt("FtueStart") == 0)
            {
                sequentialChunks[0].gameObject.SetActive(true);
                currentEvent = sequentialChunks[0];
            }
        }
    }

    void Start()
    {

    }
    #endregion


    /// <summary>
    /// Finds the meFTUEController instance in the scene
    /// </summary>
    /// <returns>returns the meFTUEController instance</returns>
    public static meFTUEController Initialize()
    {
        // Replaces the stored instance with whichever controller FindObjectOfType finds in the
        // scene.
        instance = FindObjectOfType<meFTUEController>();
        return instance;
    }


    public void playNextFTUE_Sequence()
    {
        // Outside active play (state not Playing, or gameplay not yet started) this moves the
        // first-run chain on; during play it plays the next level step.
        if (meGameController.getInstance.gameState != meGameController.GameState.Playing || !meGameController.getInstance.gamePlayStarted)
        {
            if (queuedEvent == null)
            {
                // condition for sequential chunks 
                if (PlayerPrefs.GetInt("FtueStart") == 0)
                {
                    // The index is raised before the bound check: with 5 chunks and sequenceNo 4
                    // it becomes 5, fails the check, and the chain is closed by saving FtueStart
                    // as 1 and setting canAccess.
                    sequenceNo++;
                    if (sequenceNo < sequentialChunks.Length)
                    {
                        sequentialChunks[sequenceNo].gameObject.SetActive(true);
                        currentEvent = sequentialChunks[sequenceNo];
                    }
                    else
                    {
                        PlayerPrefs.SetInt("FtueStart", 1);

                        meGameController.getInstance.canAccess = true;
                    }
                }
            }
            else if (queuedEvent != null)
            {
                // A queued event takes priority, and the first-run chain does not advance while
                // one is set.
                queuedEvent.playThisEvent();
            }
        }
        else
        {
            if (!doneWithLevelFTUE)
            {
                // Plays the step at the current index, then the increment readies the next one:
                // index 0 plays the first step and leaves 1.
                checkForLevelFTUE();

                levelFTUESequence_No++;
            }
        }
    }

    #region "public Functions"
    public bool checkForButtonClick(string butName)
    {
        // With no current event every button is allowed; otherwise the active step decides.
        bool _canAccess = false;
        if (currentEvent != null)
        {
            _canAccess = currentEvent.validateButtonClick(butName);
        }
        else
        {
            _canAccess = true;
        }

        return _canAccess;
    }

    #region "FTUE Level Controlls"
    /// <summary>
    /// Inits the non sequential FTUE.
    /// </summary>
    /// <param name="cuisineID">Cuisine identifier.</param>
    public void InitNonSeq_FTUE(int cuisineID)
    {
        // Restarts level step counting, then prepares and hides each non-null step of the chosen
        // cuisine's array; ids other than 1 and 2 only reset the counter.
        levelFTUESequence_No = 0;

        switch (cuisineID)
        {
            case 1:
                for (int fe_Index = 0; fe_Index < inGameCuisine1.Length; fe_Index++)
                {
                    if (inGameCuisine1[fe_Index] != null)
                    {
                        inGameCuisine1[fe_Index].setFTUE_sequence();
                        inGameCuisine1[fe_Index].gameObject.SetActive(false);
                    }
                }
                break;

            case 2:
                for (int fe_Index = 0; fe_Index < inGameCuisine2.Length; fe_Index++)
                {
                    if (inGameCuisine2[fe_Index] != null)
                    {
                        inGameCuisine2[fe_Index].setFTUE_sequence();
                        inGameCuisine2[fe_Index].gameObject.SetActive(false);
                    }
                }
                break;
            default:
                break;
        }
    }

    public void ClearNonSeq_FTUE()
    {
        levelFTUESequence_No = 0;

        // Empties every level chain and blanks its number, so isthereLevelFTUE then reports none
        // and checkForLevelFTUE falls through to the premium check.
        for (int levelSequnceIndex = 0; levelSequnceIndex < levelSequence.Count; levelSequnceIndex++)
        {
            getInstance.levelSequence[levelSequnceIndex].FTUE_Sequence.Clear();
            getInstance.levelSequence[levelSequnceIndex].LevelNumber = string.Empty;
        }
    }

    public void InitLevelFTUE()
    {
        // Points currentEvent at the first step of the current level's chain without playing it;
        // currentLevelNumber is expected to be at least 1.
        levelFTUESequence_No = 0;
        if (levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence.Count > 0)
        {
            if (levelFTUESequence_No < levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence.Count)
            {
                currentEvent = levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence[levelFTUESequence_No];
            }
            else
            {
                levelFTUESequence_No = 0;
            }
        }
    }

    public bool isthereLevelFTUE()
    {
        // A level number of 0 or below reports no chain rather than reading entry -1.
        if (meCustomerController.instance.currentLevelNumber > 0)
        {
            if (levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence.Count > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }

    public void checkForLevelFTUE()
    {
        // When the index has already reached the chain length nothing is played here;
        // checkLastFTUE handles that state.
        if (levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence.Count > 0)
        {
            if (levelFTUESequence_No < levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence.Count)
            {
                currentEvent = levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence[levelFTUESequence_No];

                //For FTUE event which destroyed the existing game object, need to create the Game object even after the initial creation. 
                currentEvent.gameObject.SetActive(false);
                currentEvent.gameObject.SetActive(true);
                currentEvent.playThisEvent();


                // Looks one step ahead: with 3 steps and index 1, nextProductEvent becomes step 2;
                // at index 2 it becomes null.
                if ((levelFTUESequence_No + 1) < levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence.Count)
                {
                    nextProductEvent = levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence[levelFTUESequence_No + 1];
                }
                else
                {
                    nextProductEvent = null;
                }
            }
        }
        else
        {
            // A level with an empty chain goes straight to any queued premium event.
            checkForPremiumFTUE();
        }
    }

    //a function that detects last stage of FTUE chain and flags levelFTUE completed.
    public void checkLastFTUE()
    {
        // True once the increment in playNextFTUE_Sequence has carried the index past the last
        // step; with 3 steps, that is when the index reaches 3.
        if (levelFTUESequence_No >= levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence.Count)
        {
            for (int lIndex = 0; lIndex < levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence.Count; lIndex++)
            {
                // Each step saves its state before the list is cleared below, since the clear
                // drops these references.
                levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence[lIndex].saveStateData();
            }
            // Set before calling playNextFTUE_Sequence so that call cannot start another level
            // step during play.
            doneWithLevelFTUE = true;
            playNextFTUE_Sequence();
            // After this, count checks for the level see an empty chain and fall through to the
            // premium check.
            levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence.Clear();
        }
    }

    public void checkForPremiumFTUE()
    {
        if (queuePremiumFTUE)
        {
            // Cuisine id 1 plays entry 0; the flag and the PremiumFTUE key are then set so one
            // request plays the event once.
            Cuisine_PremiumEvent[meCuisineController.instance.selectedCuisineController.cuisineId - 1].playThisEvent();
            queuePremiumFTUE = false;
            PlayerPrefs.SetInt("PremiumFTUE", 1);
        }
    }

    public void checkForFTUEType()
    {
        // The count test only ensures the chain is not empty; the current index must still be
        // below its length. A step flagged to run before customers enter is played at once.
        if (levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence.Count > 0 && levelSequence[meCustomerController.instance.currentLevelNumber - 1].FTUE_Sequence[levelFTUESequence_No].beforeCustomersEnter)
        {
            playNextFTUE_Sequence();
        }
    }
    #endregion


    #region "Non Sequential FTUEs"
    public void checkForScreenBasedFTUE()
    {
        // Setting queuedEvent means later playNextFTUE_Sequence calls outside gameplay replay this
        // step.
        if (NonGameplay_Events[0].FTUE_Sequence.Count > 0)
        {
            queuedEvent = NonGameplay_Events[0].FTUE_Sequence[0];
            queuedEvent.gameObject.SetActive(true);
            currentEvent = queuedEvent;
            queuedEvent.playThisEvent();
        }
    }

    public void playNonSequentialEvent(FTUE_EventHandler nonseqEvent)
    {
        // Also sets queuedEvent, so the same replay rule applies to this event.
        nonseqEvent.gameObject.SetActive(true);
        currentEvent = nonseqEvent;
        queuedEvent = nonseqEvent;
        currentEvent.playThisEvent();

    }

    public void PlayDecoreEvent()
    {
        // Runs only while DecorFTUE is 0 and cuisine 1 is selected; decor content is moved to x
        // -270 and decoreRect stays disabled until the flow's closing call re-enables it.
        if (PlayerPrefs.GetInt("DecorFTUE") == 0 && meCuisineController.instance.selectedCuisineController.cuisineId == 1)
        {
            UIRoot.root.uiDecore.decorContent.transform.localPosition = new Vector3(-270, 0, 0);
            UIRoot.root.uiDecore.decoreRect.enabled = false;
            // GetComponentsInChildren collects the active handlers under the root in hierarchy
            // order, and that order is the step order.
            decoreEvents = DecoreEvent.gameObject.transform.GetComponentsInChildren<FTUE_EventHandler>();
            isDecoreFTUE = true;
            PlayDecoreEvent_NextStep();
        }
    }

    /// <summary>
    /// Step index of the decor flow, kept apart from indieEventStep.
    /// </summary>
    int decoreFTUEStep;
    public void PlayDecoreEvent_NextStep()
    {
        // Each call plays one step: with 3 steps, calls 1 to 3 play them and call 4 takes the else
        // branch, which ends the flow, re-enables decoreRect, saves DecorFTUE and restores the
        // card listeners.
        if (decoreFTUEStep < decoreEvents.Length)
        {
            currentEvent = decoreEvents[decoreFTUEStep];
            currentEvent.playThisEvent();
            decoreFTUEStep++;

            if (decoreFTUEStep > decoreEvents.Length)
            {
                currentEvent = null;
                indieEventStep = 0;
                isDecoreFTUE = false;
                UIAnchoring.getInstance.Panel.SetActive(false);
                PlayerPrefs.SetInt("DecorFTUE", 1);

                UIRoot.root.uiDecore.setDecorCardListeners();
            }
        }
        else
        {
            currentEvent = null;
            indieEventStep = 0;
            isDecoreFTUE = false;
            UIRoot.root.uiDecore.decoreRect.enabled = true;
            UIAnchoring.getInstance.Panel.SetActive(false);
            PlayerPrefs.SetInt("DecorFTUE", 1);

            UIRoot.root.uiDecore.setDecorCardListeners();
        }
    }

    public void PlayMarketEvent()
    {
        if (PlayerPrefs.GetInt("MarketFTUE") == 0)
        {
            // The shared counter is reset because it may still hold another flow's value.
            marketEvents = MarketEvent.gameObject.transform.GetComponentsInChildren<FTUE_EventHandler>();
            UIRoot.root.marketData.equipmentsScroll.enabled = false;
            indieEventStep = 0;
            isMarketFTUE = true;
            PlayMarketEvent_NextStep();
        }
    }

    public void PlayMarketEvent_NextStep()
    {
        if (indieEventStep < marketEvents.Length)
        {          
            currentEvent = marketEvents[indieEventStep];
            currentEvent.playThisEvent();
            indieEventStep++;

            // The key is saved as soon as the last step starts, so PlayMarketEvent will not
            // restart the flow even if the closing call never comes.
            if (indieEventStep == marketEvents.Length)
            {
                PlayerPrefs.SetInt("MarketFTUE", 1);
            }

            if (indieEventStep > marketEvents.Length)
            {
                indieEventStep = 0;
                UIRoot.root.marketData.equipmentsScroll.enabled = true;
                UIAnchoring.getInstance.Panel.SetActive(false);
                PlayerPrefs.SetInt("MarketFTUE", 1);
                isMarketFTUE = false;
            }
        }
        else
        {
            // The call after the last step closes the flow and gives scrolling back to the
            // equipment list.
            indieEventStep = 0;
            UIRoot.root.marketData.equipmentsScroll.enabled = true;
            PlayerPrefs.SetInt("MarketFTUE", 1);
            isMarketFTUE = false;
            UIAnchoring.getInstance.Panel.SetActive(false);
        }
    }

    public void PlayTaskEvent()
    {
        if (PlayerPrefs.GetInt("TaskFTUE") == 0)
        {
            // The task list cannot scroll until the closing call re-enables it.
            TaskEvents = TaskEvent.gameObject.transform.GetComponentsInChildren<FTUE_EventHandler>();
            UITasks.instance.TaskScroll.enabled = false;
            indieEventStep = 0;
            isTaskFTUE = true;
            PlayTaskEvent_NextStep();
        }
    }

    public void PlayTaskEvent_NextStep()
    {
        // With n steps, calls 1 to n play them and call n+1 takes the else branch, saving TaskFTUE
        // and re-enabling the scroll.
        if (indieEventStep < TaskEvents.Length)
        {
            currentEvent = TaskEvents[indieEventStep];
            currentEvent.playThisEvent();
            indieEventStep++;

            if (indieEventStep > TaskEvents.Length)
            {
                indieEventStep = 0;
                UITasks.instance.TaskScroll.enabled = true;
                UIAnchoring.getInstance.Panel.SetActive(false);
                PlayerPrefs.SetInt("TaskFTUE", 1);
                isTaskFTUE = false;
            }
        }
        else
        {
            indieEventStep = 0;
            
            PlayerPrefs.SetInt("TaskFTUE", 1);
            UITasks.instance.TaskScroll.enabled = true;
            isTaskFTUE = false;
            UIAnchoring.getInstance.Panel.SetActive(false);
        }
    }

    /// <summary>
    /// Step index shared by the market, task, XP, booster, daily reward and auto machine flows;
    /// each start method zeroes it, so starting one flow while another runs restarts the count.
    /// </summary>
    int indieEventStep;
    public void PlayXpLevelUpEvent()
    {
        if (PlayerPrefs.GetInt("XpLevelUpFTUE") == 0)
        {
            isIndieFTUE = true;
            indieEventStep = 0;
            // Runs only while XpLevelUpFTUE is 0; the step list is gathered afresh on each start.
            xpLevelUpEvents = XpLevelUpEvent.gameObject.transform.GetComponentsInChildren<FTUE_EventHandler>();
            PlayXPLevelUp_NextStep();
        }
    }

    public void PlayXPLevelUp_NextStep()
    {
        if (indieEventStep < xpLevelUpEvents.Length)
        {
            currentEvent = xpLevelUpEvents[indieEventStep];
            currentEvent.playThisEvent();
            indieEventStep++;

            if (indieEventStep > xpLevelUpEvents.Length)
            {
                indieEventStep = 0;
                UIAnchoring.getInstance.Panel.SetActive(false);
                PlayerPrefs.SetInt("XpLevelUpFTUE", 1);
                isIndieFTUE = false;
                int tutCollect = PlayerPrefs.GetInt("is_Tap_On_Collect_Button");
                if (tutCollect == 0)
                {
                    meAnalyticsManager.instance.SetFTUE_Tap_On_Collect_Button_Event();
                    PlayerPrefs.SetInt("is_Tap_On_Collect_Button", 1);
                }
            }
        }
        else
        {
            indieEventStep = 0;
            
            isIndieFTUE = false;
            PlayerPrefs.SetInt("XpLevelUpFTUE", 1);
            UIAnchoring.getInstance.Panel.SetActive(false);
            // The analytics event is sent at most once across sessions, guarded by its own key.
            int tutCollect = PlayerPrefs.GetInt("is_Tap_On_Collect_Button");
            if (tutCollect == 0)
            {
                meAnalyticsManager.instance.SetFTUE_Tap_On_Collect_Button_Event();
                PlayerPrefs.SetInt("is_Tap_On_Collect_Button", 1);
            }
        }
    }

    public void PlayBoosterFTUE(int index)
    {
        // Only cuisine 1 runs booster steps; the index chooses the root object and is kept for the
        // completion key.
        if (meCuisineController.instance.selectedCuisineController.cuisineId == 1)
        {
            isBoosterEquipFTUE = true;
            indieEventStep = 0;
            boosterEvents = BoosterEvents[index].gameObject.transform.GetComponentsInChildren<FTUE_EventHandler>();
            boosterIndex = index;
            PlayBooster_NextStep();
        }
    }

    int boosterIndex;
    public void PlayBooster_NextStep()
    {
        if (indieEventStep < boosterEvents.Length)
        {
            currentEvent = boosterEvents[indieEventStep];
            currentEvent.playThisEvent();
            indieEventStep++;

            if (indieEventStep > boosterEvents.Length)
            {
                indieEventStep = 0;
                isBoosterEquipFTUE = false;
                PlayerPrefs.SetInt("Booster_" + boosterIndex + "PreLevel", 1);
                UIAnchoring.getInstance.Panel.SetActive(false);
            }
        }
        else
        {
            indieEventStep = 0;
            isBoosterEquipFTUE = false;
            // The key embeds the booster index: index 2 saves "Booster_2PreLevel" as 1.
            PlayerPrefs.SetInt("Booster_" + boosterIndex + "PreLevel", 1);
            UIAnchoring.getInstance.Panel.SetActive(false);
        }
    }

    public void PlayDailyClaimEvent()
    {
        // Starts only after the first-run chain has finished (FtueStart 1) and while
        // DailyRewardFTUE is still 0.
        if (PlayerPrefs.GetInt("DailyRewardFTUE") == 0 && PlayerPrefs.GetInt("FtueStart") == 1)
        {
            isIndieFTUE = true;
            indieEventStep = 0;
            dailyClaimEvents = DailyRewardClaimEvent.gameObject.transform.GetComponentsInChildren<FTUE_EventHandler>();
            PlayDailyClaim_NextStep();
        }
    }

    public void PlayDailyClaim_NextStep()
    {
        if (indieEventStep < dailyClaimEvents.Length)
        {
            currentEvent = dailyClaimEvents[indieEventStep];
            currentEvent.playThisEvent();
            indieEventStep++;

            if (indieEventStep > dailyClaimEvents.Length)
            {
                indieEventStep = 0;
                
                UIAnchoring.getInstance.Panel.SetActive(false);

                isIndieFTUE = false;
            }
        }
        else
        {
            indieEventStep = 0;

            isIndieFTUE = false;
            UIAnchoring.getInstance.Panel.SetActive(false);
        }
    }


    public void PlayAMUnlockEvent()
    {
        // The unlock and purchase flows fill the same AutoMachineEvents array, so starting one
        // replaces the other's steps.
        if (PlayerPrefs.GetInt("AMUnlockFTUE") == 0 && PlayerPrefs.GetInt("FtueStart") == 1)
        {
            isIndieFTUE = true;
            indieEventStep = 0;
            AutoMachineEvents = AutoMachineUnlockEvents.gameObject.transform.GetComponentsInChildren<FTUE_EventHandler>();
            PlayAMUnlockEvent_NextStep();
        }
    }

    public void PlayAMUnlockEvent_NextStep()
    {
        if (indieEventStep < AutoMachineEvents.Length)
        {
            currentEvent = AutoMachineEvents[indieEventStep];
            currentEvent.playThisEvent();
            indieEventStep++;

            if (indieEventStep > AutoMachineEvents.Length)
            {
                indieEventStep = 0;

                UIAnchoring.getInstance.Panel.SetActive(false);

                isIndieFTUE = false;
            }
        }
        else
        {
            indieEventStep = 0;

            isIndieFTUE = false;
            UIAnchoring.getInstance.Panel.SetActive(false);
        }
    }

    public void PlayAMPurchaseEvent()
    {
        // Like the unlock flow, it waits for the first-run chain to finish and for its own key to
        // be 0.
        if (PlayerPrefs.GetInt("AMPurchaseFTUE") == 0 && PlayerPrefs.GetInt("FtueStart") == 1)
        {
            isIndieFTUE = true;
            indieEventStep = 0;
            AutoMachineEvents = AutoMachinePurchaseEvents.gameObject.transform.GetComponentsInChildren<FTUE_EventHandler>();
            PlayAMPurchaseEvent_NextStep();
        }
    }

    public void PlayAMPurchaseEvent_NextStep()
    {
        if (indieEventStep < AutoMachineEvents.Length)
        {
            currentEvent = AutoMachineEvents[indieEventStep];
            currentEvent.playThisEvent();
            indieEventStep++;

            if (indieEventStep > AutoMachineEvents.Length)
            {
                indieEventStep = 0;

                UIAnchoring.getInstance.Panel.SetActive(false);

                isIndieFTUE = false;
            }
        }
        else
        {
            indieEventStep = 0;

            isIndieFTUE = false;
            UIAnchoring.getInstance.Panel.SetActive(false);
        }
    }

    #endregion


    public void checkForSeqTutorial()
    {
        // Runs the check as a coroutine so it can wait for the loading scene to go away.
        StartCoroutine(waitforGameScene());  
    }

    IEnumerator waitforGameScene()
    {
        // WaitWhile polls this every frame until IntermediateLoading is no longer loaded.
        yield return new WaitWhile(() => {
            bool status = true;
            return (SceneManager.GetSceneByName("IntermediateLoading").isLoaded == status);
        });

        // If the first run was left on chunk 3 (the fourth), the chain restarts: that chunk is
        // hidden, the counter reset and chunk 0 shown and played; at least 4 chunks are needed for
        // index 3 to exist.
        if (sequentialChunks[1] != null)
        {
            if (PlayerPrefs.GetInt("FtueStart") == 0)
            {
                if (currentEvent != null)
                {
                    if (currentEvent == sequentialChunks[3])
                    {
                        currentEvent.gameObject.SetActive(false);
                        PlayerPrefs.SetInt("FtueStart", 0);
                        sequenceNo = 0;
                        currentEvent = sequentialChunks[0];
                        sequentialChunks[0].gameObject.SetActive(true);
                        currentEvent.playThisEvent();
                    }
                }
            }
        }
    }

    #endregion
}
