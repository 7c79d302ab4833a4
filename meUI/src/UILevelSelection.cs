/*
 * Runs the level-selection screen. Start builds one button per level under levelRoot, and
 * ActiveLevels later fills in each button's state and label, scrolls the list to the newest
 * unlocked level and makes it glow. Closing is split into two calls: LevelSelectionHide stores a
 * ClickState code and starts the hide animation, and OnClose then routes to the world map, decor,
 * market, pre-level, or tasks screen from the last stored code. The chest flow is also ordered:
 * TapOpenChest starts ShowChestCoinsText, which loads the level config and sets coinReward, and
 * CollectCoinAfterchest credits whatever coinReward holds when it is called. The chestEvent flag
 * holds back the task tutorial coroutine until it is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using LorroNix.AssetBundles;

/// <summary>
/// Level-selection screen built on meUI.UIMonoProperty, whose Show and Hide are extended below.
/// </summary>
public class UILevelSelection : meUI.UIMonoProperty
{
    public GameObject[] PreLevelSelect_Objs;
    public GameObject levelRoot;
    public GameObject LevelButton;
    public GameObject disableImage;
    public GameObject disableImage1;
    public GameObject disableImage2;
    /// <summary>
    /// Chest spacing for level buttons: a button gets chest references when (i + 1) % atElement ==
    /// 0, plus the first button. With atElement 5 that is levels 1, 5, 10 and so on. It must be
    /// nonzero whenever numberOfLevels is above 1, or the modulo throws.
    /// </summary>
    public int atElement;
    /// <summary>
    /// Number of buttons Start creates. ActiveLevels and the scroll maths index levelRoot children
    /// 0..numberOfLevels-1, so levelRoot must hold exactly these buttons in creation order.
    /// </summary>
    public int numberOfLevels;
    public Animator levelSelectionAnim;
    public Animator deCoreButton, marketButton, homeButton, TaskButton;
    public ScrollRect LevelSCroll;
    /// <summary>
    /// Close-target code written by LevelSelectionHide and read by OnClose: 0 and 5 world map, 1
    /// decor, 2 market, 3 pre-level screen, 4 tasks.
    /// </summary>
    int ClickState;
    public meAnimationGraphicEvents Chest;
    public Animator ChestAnim;
    /// <summary>
    /// onewidth is the scroll content width divided by numberOfLevels, which is the horizontal
    /// distance between neighbouring level buttons that ActiveLevels uses.
    /// </summary>
    public float totalwidth, onewidth;
    public GameObject TopButtons, Bottombuttons;
    /// <summary>
    /// While chestEvent is true, playtaskftueEvent waits before firing the task tutorial. Show
    /// resets it to false.
    /// </summary>
    public bool chestSequence, chestEvent;
    public Text textWorldname, textChestWin;
    public Image BackgroundImage;
    public Sprite LevelSelectBg;
    public Coroutine taskftuecoroutine;

    private meCurrency reward;
    /// <summary>
    /// Coins granted by the current chest. It is set by ShowChestCoinsText and added to the
    /// player's coins by CollectCoinAfterchest.
    /// </summary>
    private int coinReward;
    public UIGeneralPopUps RateusPopup;
    // Initialize Levels
    public void Start()
    {
        disableImage2.SetActive(false);
        chestSequence = false;
        // Aspect ratios strictly between 1.3 and 1.34 (this covers 4:3, about 1.333) shrink both
        // button bars to 0.78 and push them 70 units outward. Any other ratio restores unit scale
        // at the origin, so calling this again on a different aspect still gives a consistent
        // layout.
        if (Camera.main.aspect > 1.3f && Camera.main.aspect < 1.34f)
        {
            TopButtons.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);
            TopButtons.transform.localPosition = new Vector3(0, 70, 0);
            Bottombuttons.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);
            Bottombuttons.transform.localPosition = new Vector3(0, -70, 0);
        }
        else
        {
            TopButtons.transform.localScale = new Vector3(1, 1, 1);
            TopButtons.transform.localPosition = new Vector3(0, 0, 0);
            Bottombuttons.transform.localScale = new Vector3(1, 1, 1);
            Bottombuttons.transform.localPosition = new Vector3(0, 0, 0);
        }
        for (int i = 0; i < numberOfLevels; i++)
        {
            // Every button after the first wires chest objects only at atElement multiples. Button
            // 0 always gets them. The prefab must keep the closed chest, open chest, and shadow at
            // child indexes 1, 2, and 3.
            if (i > 0)
            {
                GameObject g = Instantiate(LevelButton);
                g.name = "LevelButton" + i;
                // SetParent keeps the world transform by default, which can change the local scale
                // under a scaled parent, so the scale is reset to 1 right after.
                g.transform.SetParent(levelRoot.transform);
                g.transform.localScale = new Vector3(1, 1, 1);
                if ((i + 1) % atElement == 0)
                {
                    g.GetComponent<UILevel>().ClosedChest = g.transform.GetChild(1).gameObject;
                    g.GetComponent<UILevel>().OpenChest = g.transform.GetChild(2).gameObject;
                    g.GetComponent<UILevel>().chestShadow = g.transform.GetChild(3).gameObject;
                }
            }
            else
            {
                GameObject g = Instantiate(LevelButton);
                g.name = "LevelButton" + i;
                g.transform.SetParent(levelRoot.transform);
                g.transform.localScale = new Vector3(1, 1, 1);
                g.GetComponent<UILevel>().ClosedChest = g.transform.GetChild(1).gameObject;
                g.GetComponent<UILevel>().OpenChest = g.transform.GetChild(2).gameObject;
                g.GetComponent<UILevel>().chestShadow = g.transform.GetChild(3).gameObject;
            }
        }
        // The buttons stay hidden after creation. Show hides levelRoot again, and ActiveLevels
        // sets each button's state and label.
        levelRoot.SetActive(false);
        meBoostersController.instance.HipnoTipMusicNotes.SetActive(false);
    }

    public override void Show()
    {
        base.Show();
        chestEvent = false;

        // A pending gameplay XP level-up is shown once here, and the flag is cleared so a later
        // Show does not repeat it.
        if (meGameController.getInstance.isGamePlayXPlevelUp)
        {
            meGameController.getInstance.ShowXP_LevelUp(meGameController.getInstance.gamePlayXPIndex);
            meGameController.getInstance.isGamePlayXPlevelUp = false;
        }
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        // PlayerPrefs.GetInt returns 0 for a missing key, so on a first run the task tutorial
        // counts as not done. In that case the blocking image stays on while a task notification
        // is pending.
        if(PlayerPrefs.GetInt("TaskFTUE")==0 && UITasks.instance.tasknotification)
        {
            UIRoot.root.levelSelection.disableImage2.SetActive(true);
        }
        else
        {
            UIRoot.root.levelSelection.disableImage2.SetActive(false);
        }
        levelRoot.SetActive(false);
        levelSelectionAnim.SetBool("LevelSelection", true);
        if (UIRoot.root.worldmap != null)
        {
            UIRoot.root.worldmap.Navigation.SetActive(false);
        }
        // This coroutine runs on the ScrollRect's component, so it is tied to that object's
        // lifetime, not this one's.
        LevelSCroll.StartCoroutine(assignCuisineBG());

        // CurrentCuisineIndex is 1-based here, so cuisine 1 reads CuisineInfo[0]. The name is
        // only set while worldmap exists.
        if (UIRoot.root.worldmap != null)
            textWorldname.text = UIRoot.root.worldmap.CuisineInfo[UIWorldMap.CurrentCuisineIndex-1].Name;
        StartCoroutine(waitForLoadScene());
    }

    private IEnumerator waitForLoadScene()
    {
        // Waits until the IntermediateLoading scene is no longer loaded and the decor UI exists,
        // because the decor method invoked below runs on uiDecore.
        yield return new WaitUntil(() => !SceneManager.GetSceneByName("IntermediateLoading").isLoaded && UIRoot.root.uiDecore != null );

            if (UITasks.instance.TaskIconNotification)
            {
                UITasks.instance.taskIconNotification.SetBool("play", true);
                UITasks.instance.taskInotification.SetActive(true);
            }
            else
            {
                UITasks.instance.taskIconNotification.SetBool("play", false);
                UITasks.instance.taskInotification.SetActive(false);
            }
        // checkIfDecoreUpdateTimefinished is invoked by name: right away while the task tutorial
        // is unfinished, otherwise after half a second.
        if(PlayerPrefs.GetInt("TaskFTUE")==0)
        {
            UIRoot.root.uiDecore.Invoke("checkIfDecoreUpdateTimefinished", 0);
        }
        else
        {
            UIRoot.root.uiDecore.Invoke("checkIfDecoreUpdateTimefinished", 0.5f);
        }
    }
    public void showrate()
    {
        // Offers the rating popup only while RateUsStatus is 0 and the current level is a positive
        // multiple of 6 (6, 12, 18, ...). Level 0 is excluded even though 0 % 6 is 0.
        if (meGameController.playerData.RateUsStatus == 0 && meCustomerController.instance.currentLevelNumber % 6 == 0 && meCustomerController.instance.currentLevelNumber > 0)
        {
            RateusPopup.manualShow();
        }
    }
    public IEnumerator assignCuisineBG()
    {
        // The background is shown only once a cuisine controller has been selected.
        yield return new WaitWhile(() => meCuisineController.instance.selectedCuisineController == null);
        BackgroundImage.gameObject.SetActive(true);
        BackgroundImage.sprite = LevelSelectBg;
    }

     public override void Hide()
    {
        base.Hide();
    }
    // Set Active Level.
    public void ActiveLevels()
    {
        // With unlockAllLevels set, progression is written for every level index before the
        // buttons are updated, and each button below goes through HackActive instead of Active and
        // poolBack.
        if(meGameController.getInstance.unlockAllLevels)
        {
            for (int i = 0; i < numberOfLevels; i++)
            {
                meGameController.getInstance.SetLevelProgression(i,0);
            }
        }
        meGameController.getInstance.screenstate = meGameController.ScreenState.LevelSelection;
        meGameController.getInstance.tempScreenState = meGameController.ScreenState.LevelSelection;
        meGameController.getInstance.tempScreenStateForUpgradeScreens = meGameController.ScreenState.LevelSelection;
        for (int i = 0; i < numberOfLevels; i++)
        {
            if (i > 0)
            {
                // Button i (level i + 1) is active only when getUserLevel(i) returns a record.
                // Button 0 (level 1) is always activated in the else branch.
                bool LetActiveLevel = meGameController.getInstance.getUserLevel(i) != null ? true : false;

                if(!meGameController.getInstance.unlockAllLevels)
                {
                    levelRoot.transform.GetChild(i).gameObject.GetComponent<UILevel>().Active(i + 1, LetActiveLevel);
                    levelRoot.transform.GetChild(i).gameObject.GetComponent<UILevel>().poolBack();
                } else {
                    levelRoot.transform.GetChild(i).gameObject.GetComponent<UILevel>().HackActive(i + 1, true);
                }

                levelRoot.transform.GetChild(i).gameObject.GetComponent<UILevel>().transform.GetComponentInChildren<Text>().text = (string.Empty + (i + 1));
            }
            else
            {
                levelRoot.transform.GetChild(i).gameObject.GetComponent<UILevel>().Active(1,true);
                levelRoot.transform.GetChild(i).gameObject.GetComponent<UILevel>().poolBack();
                levelRoot.transform.GetChild(i).gameObject.GetComponent<UILevel>().transform.GetComponentInChildren<Text>().text = "1";
            }
        }

        // Event For Level Active and Scroll to and Focus-Out
        onewidth = UIRoot.root.levelSelection.LevelSCroll.content.GetComponent<RectTransform>().rect.width / UIRoot.root.levelSelection.numberOfLevels;
        // Scrolls so the newest unlocked level is in view. x = 2900 - onewidth * (unlocked - 1).
        // For example, with onewidth 500 and 3 unlocked levels, x = 2900 - 1000 = 1900, and each
        // further unlocked level moves the content one onewidth to the left.
        LevelSCroll.content.localPosition = new Vector3((2900 - (onewidth * ((meGameController.getInstance.getTotalUnlockedLevels() - 1)))), UIRoot.root.levelSelection.LevelSCroll.content.localPosition.y, UIRoot.root.levelSelection.LevelSCroll.content.localPosition.z);
        GlowCurrentLevel();

        // The task tutorial starts only while a task notification is pending, the tutorial
        // controller exists, the main tutorial is not done, and TaskFTUE is still 0.
        if (UITasks.instance.tasknotification && meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
        {
            if(PlayerPrefs.GetInt("TaskFTUE")==0)
            {
                // A running tutorial coroutine is stopped before a new one starts, so repeated
                // ActiveLevels calls never leave two of them waiting on chestEvent.
                if (taskftuecoroutine != null)
                {
                    StopCoroutine(taskftuecoroutine);
                    taskftuecoroutine = null;
                }
                taskftuecoroutine = StartCoroutine(playtaskftueEvent());
            }
            
        }
    }

    public IEnumerator playtaskftueEvent()
    {

        // Polls each frame until the chest sequence clears chestEvent, so the task tutorial does
        // not overlap the chest. It then clears tasknotification, which blocks ActiveLevels from
        // starting it again.
        while (chestEvent)
        {
            yield return null;
        }
        meFTUEController.getInstance.PlayTaskEvent();
        UITasks.instance.tasknotification = false;
    }

    public void GlowCurrentLevel()
    {
        // Places the glow effect at the button for the newest unlocked level (child
        // getTotalUnlockedLevels() - 1), using this object's z. At least one level must be
        // unlocked, or the child index is -1.
        GameObject VFXGlow = welmeVanController.PlayEffects("ME_FX_Level1Button_Glow", new Vector3(levelRoot.transform.GetChild(meGameController.getInstance.getTotalUnlockedLevels() - 1).gameObject.transform.position.x, levelRoot.transform.GetChild(meGameController.getInstance.getTotalUnlockedLevels() - 1).gameObject.transform.position.y, this.transform.position.z));
        VFXGlow.transform.SetParent(levelRoot.transform.GetChild(meGameController.getInstance.getTotalUnlockedLevels() - 1).gameObject.transform);
        VFXGlow.transform.localScale = Vector3.one;
        // The glow is parented to the button and stored on it as TempVFX.
        levelRoot.transform.GetChild(meGameController.getInstance.getTotalUnlockedLevels() - 1).gameObject.GetComponent<UILevel>().TempVFX = VFXGlow;

    }
    /// <summary>
    /// Hides the world map, turns on every object in PreLevelSelect_Objs, and starts level loading
    /// through LevelConfigure.
    /// </summary>
    public void LevelSelect_Event(int LevelNumber)
    {
        UIRoot.root.worldmap.Hide();
        for (int i = 0; i < PreLevelSelect_Objs.Length; i++)
        {
            PreLevelSelect_Objs[i].SetActive(true);
        }
        LevelConfigure.getInstance.InitLoad();
        StopCoroutine(playtaskftueEvent());
    }
    /// <summary>
    /// Only starts the hide animation and records the target. The actual navigation happens in
    /// OnClose, which reads ClickState.
    /// </summary>
    public void LevelSelectionHide(int state)
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        ClickState = state;
        levelSelectionAnim.SetBool("LevelSelection", false);
    }
    public void OnClose()
    {
        switch (ClickState)
        {
            // Returns to the world map. Cases 0 and 5 do the same work, except that only case 0
            // also calls IntermediateLoad. Afterwards the decor, market, and loaded cuisine scenes
            // are each unloaded only if they exist.
            case 0:
                meCuisineController.instance.clearSceneLoad();
                meCuisineController.instance.LoadWorldMap(1);
                meCuisineController.instance.IntermediateLoad();

                // worldmap may not exist yet right after LoadWorldMap, so waitForWorldMap polls
                // for it before setting its CuisineFocus animator value.
                StartCoroutine(waitForWorldMap());
                meAudioController.instance.setBG_Music(BGStates.WORLDMAP_MUSIC);
                BackgroundImage.gameObject.SetActive(false);
                Hide();

                meGameController.getInstance.screenstate = meGameController.ScreenState.WorldMap;
                meGameController.getInstance.tempScreenState = meGameController.ScreenState.WorldMap;
                meGameController.getInstance.tempScreenStateForUpgradeScreens = meGameController.ScreenState.none;
                if (UIRoot.root.uiDecore != null)
                {
                    UIRoot.root.uiDecore.SceneUnload();
                }
                if (UIRoot.root.marketData != null)
                {
                    UIRoot.root.marketData.SceneUnload();
                }
                if (meCuisineController.instance.LoadedCuisineSetup != null)
                {
                    meCuisineController.instance.LoadedCuisineSetup.SceneUnload();
                }
                break;
            case 1:
                BackgroundImage.gameObject.SetActive(false);
                UIRoot.root.uiDecore.Show();
                Hide();
                break;

            case 2:
                BackgroundImage.gameObject.SetActive(false);
                UIRoot.root.marketData.Show();
                Hide();
                break;
            // Unlike cases 1 and 2, this case leaves the background image active when it opens the
            // pre-level screen.
            case 3:

                UIRoot.root.preLevelSelect.Show();
                Hide();
                break;
            // Tasks open on top without hiding this screen. During the main tutorial, and while
            // FtueStart is 0, they open only if the tutorial controller accepts a click from this
            // object's name.
            case 4: //task
                if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && PlayerPrefs.GetInt("FtueStart") == 0)
                {
                    if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                    {
                        UITasks.instance.Show();
                      
                    }
                }
                else
                {
                    UITasks.instance.Show();
                }
                break;
            
            case 5:
                meCuisineController.instance.clearSceneLoad();
                meCuisineController.instance.LoadWorldMap(1);

                StartCoroutine(waitForWorldMap());
                meAudioController.instance.setBG_Music(BGStates.WORLDMAP_MUSIC);
                BackgroundImage.gameObject.SetActive(false);
                Hide();

                meGameController.getInstance.screenstate = meGameController.ScreenState.WorldMap;
                meGameController.getInstance.tempScreenState = meGameController.ScreenState.WorldMap;
                meGameController.getInstance.tempScreenStateForUpgradeScreens = meGameController.ScreenState.none;
                if (UIRoot.root.uiDecore != null)
                {
                    UIRoot.root.uiDecore.SceneUnload();
                }
                if (UIRoot.root.marketData != null)
                {
                    UIRoot.root.marketData.SceneUnload();
                }
                if (meCuisineController.instance.LoadedCuisineSetup != null)
                {
                    meCuisineController.instance.LoadedCuisineSetup.SceneUnload();
                }
                break;


        }
    }
    IEnumerator waitForWorldMap(){
        yield return new WaitWhile(()=> UIRoot.root.worldmap==null);
        UIRoot.root.worldmap.worldcuisine.SetInteger("CuisineFocus",2);
    }
    // CallBack 
    public void TapOpenChest()
    {
        // The chest button is disabled straight after the open animation starts, so repeated taps
        // cannot start the sequence twice.
        chestSequence = true;
        if (meGameController.playerData.audioSettings.Sfx)
        {
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.ChestOpen);
        }
        Chest.OpenAnim();
        Chest.transform.GetChild(0).GetComponent<Button>().interactable = false;
        // Analytics gets the XP index + 1, the cuisine id, a level count, and a fixed 100 in the
        // diamonds field.
        int CurrentXP_Index = meGameController.getInstance.currentXpIndex+1;
        int CurrentScene = meGameController.getInstance.CurrentCusineStack.cuisineID;
        int ChestOpen_NoOfLevels=0;
        int Diamonds_Spent_To_Skip_Ads = 100;
        // For a current level above 0 the chest sits on button currentLevel - 1 and the reported
        // count is currentLevel - 1. For example, level 5 hides the chest on child 4 and reports
        // 4. For level 0, child 0 is used and 1 is reported.
        if (meGameController.playerData.currentlevel.currentLevel > 0)
        {
            levelRoot.transform.GetChild(meGameController.playerData.currentlevel.currentLevel-1).gameObject.GetComponent<UILevel>().HideChestElements();
            ChestOpen_NoOfLevels=meGameController.playerData.currentlevel.currentLevel -1;
            meAnalyticsManager.instance.Set_Chest_Collected_Event(CurrentXP_Index,CurrentScene,ChestOpen_NoOfLevels,Diamonds_Spent_To_Skip_Ads);
        }
        else
        {
            levelRoot.transform.GetChild(meGameController.playerData.currentlevel.currentLevel).gameObject.GetComponent<UILevel>().HideChestElements();
            ChestOpen_NoOfLevels=meGameController.playerData.currentlevel.currentLevel+1;
            meAnalyticsManager.instance.Set_Chest_Collected_Event(CurrentXP_Index,CurrentScene,ChestOpen_NoOfLevels,Diamonds_Spent_To_Skip_Ads);
        }
        // Started by name, which is also the form StopCoroutine needs if it is ever stopped by
        // name.
        StartCoroutine("ShowChestCoinsText");
    }

    //To display the win value on the chest
    IEnumerator ShowChestCoinsText()
    {
        // The reward is read from the config of the current level, or of level 1 when the current
        // level is 0. The two branches differ only in that level number.
        if (meGameController.playerData.currentlevel.currentLevel > 0)
        {
            Level lvl = new Level();
            int level = meGameController.playerData.currentlevel.currentLevel;
            // Remote level data is used when it is available and longer than 10 characters.
            // Otherwise "level<n>.json" is loaded from the "cuisine<index>/config" asset bundle,
            // and the coroutine waits until the asset is loaded.
            if (LevelConfigure.getInstance.IsRemoteConfigDataAvailable(level))
            {
                string LevelDataFromREmote = LevelConfigure.getInstance.GetCurrentlevelData(level);
                if (LevelDataFromREmote.Length > 10)
                {
                    lvl = JsonUtility.FromJson<Level>(LevelDataFromREmote);
                }
                else
                {
                    AssetRequest assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest("level" + level + ".json", typeof(TextAsset), "cuisine" + UIWorldMap.CurrentCuisineIndex + "/config");
                    yield return new WaitUntil(() => assetRequest.isAssetsLoaded == true);
                    TextAsset levelConfig = (TextAsset)assetRequest.loadedAsset;

                    lvl = JsonUtility.FromJson<Level>(levelConfig.ToString());
                }

            }
            else
            {
                AssetRequest assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest("level" + level + ".json", typeof(TextAsset), "cuisine" + UIWorldMap.CurrentCuisineIndex + "/config");
                yield return new WaitUntil(() => assetRequest.isAssetsLoaded == true);
                TextAsset levelConfig = (TextAsset)assetRequest.loadedAsset;

                lvl = JsonUtility.FromJson<Level>(levelConfig.ToString());
            }
            reward = lvl.chestReward;
            coinReward = reward._coins;
            // A chest reward of 0 coins is replaced by 100, so the chest always shows and grants a
            // positive amount.
            if (coinReward == 0)
            {
                coinReward = 100;

            }
        }
        else
        {
            Level lvl = new Level();
            int level = meGameController.playerData.currentlevel.currentLevel + 1;
            if (LevelConfigure.getInstance.IsRemoteConfigDataAvailable(level))
            {
                string LevelDataFromREmote = LevelConfigure.getInstance.GetCurrentlevelData(level);
                if (LevelDataFromREmote.Length > 10)
                {
                    lvl = JsonUtility.FromJson<Level>(LevelDataFromREmote);
                }
                else
                {
                    AssetRequest assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest("level" + level + ".json", typeof(TextAsset), "cuisine" + UIWorldMap.CurrentCuisineIndex + "/config");
                    yield return new WaitUntil(() => assetRequest.isAssetsLoaded == true);
                    TextAsset levelConfig = (TextAsset)assetRequest.loadedAsset;

                    lvl = JsonUtility.FromJson<Level>(levelConfig.ToString());
                }

            }
            else
            {
                AssetRequest assetRequest = AssetBundleManager.sInstance.StartNewAssetRequest("level" + level + ".json", typeof(TextAsset), "cuisine" + UIWorldMap.CurrentCuisineIndex + "/config");
                yield return new WaitUntil(() => assetRequest.isAssetsLoaded == true);
                TextAsset levelConfig = (TextAsset)assetRequest.loadedAsset;

                lvl = JsonUtility.FromJson<Level>(levelConfig.ToString());
            }
            reward = lvl.chestReward;
            coinReward = reward._coins;
            if (coinReward == 0)
            {
                coinReward = 100;

            }
        }
        // The label is filled in once the reward is known, then shown after 0.5 s. It starts
        // rising after another 1 s.
        textChestWin.text = "+ " + coinReward.ToString();
        yield return new WaitForSeconds(0.5f);
        int reachingState = 100;
        textChestWin.gameObject.SetActive(true);
        Vector3 localpos = textChestWin.GetComponent<RectTransform>().localPosition;
        Vector3 changepos = textChestWin.GetComponent<RectTransform>().localPosition;
        RectTransform rt = textChestWin.GetComponent<RectTransform>();
        yield return new WaitForSeconds(1);
        // 100 steps, with reachingState going 99 down to 0. Each step raises y by reachingState /
        // 100, for a total rise of 4950 / 100 = 49.5 units, while alpha drops from 254 to 155.
        // Each step waits at least one frame.
        while (reachingState > 0)
        {
            reachingState--;
            changepos = new Vector3(changepos.x, changepos.y + reachingState / 100f, changepos.z);
            rt.localPosition = changepos;
            textChestWin.color = new Color32(190, 0, 4, (byte)(reachingState + 155));
            yield return new WaitForSeconds(0.0001f);

        }
        // The label is hidden and put back at its starting position and full opacity, ready for
        // the next chest.
        ChestTextReset(localpos);
    }
    /// <summary>
    /// Restores the chest text to the given local position with its red colour fully opaque, and
    /// hides it.
    /// </summary>
    public void ChestTextReset(Vector3 localpos)
    {
        textChestWin.gameObject.SetActive(false);
        textChestWin.GetComponent<RectTransform>().localPosition = localpos;
        textChestWin.color = new Color32(190, 0, 4, 255);
    }

    public void CollectCoinAfterchest()
    {
        // Both effects start 1.51 units above the chest and fly to the shared coin counter. Each
        // is deactivated while its meStarCollection is configured, then reactivated before Init.
        GameObject VFX = welmeVanController.PlayEffects("ME2_FX_Coin", new Vector3(Chest.transform.position.x, Chest.transform.position.y + 1.51f, this.transform.position.z));
        VFX.SetActive(false);
        meStarCollection vfxStarCollection = VFX.GetComponent<meStarCollection>();
        vfxStarCollection._target = meUIReferences.instance.commomCoin_Anim.gameObject;
        vfxStarCollection.speed = 1;
        vfxStarCollection.StartVFXMove = true;
        VFX.SetActive(true);
        vfxStarCollection.Init();

        GameObject VFX1 = welmeVanController.PlayEffects("Star_Collection_VFX", new Vector3(Chest.transform.position.x, Chest.transform.position.y + 1.51f, this.transform.position.z));
        VFX1.SetActive(false);
        VFX1.transform.localPosition=new Vector3(Chest.transform.position.x, Chest.transform.position.y + 1.51f, this.transform.position.z);

        meStarCollection vfxStarCollection1 = VFX1.GetComponent<meStarCollection>();
        vfxStarCollection1._target = meUIReferences.instance.commomCoin_Anim.gameObject;
        vfxStarCollection1.speed = 1;
        vfxStarCollection1.StartVFXMove = true;
        VFX1.SetActive(true);
        vfxStarCollection1.Init();
        if (meGameController.playerData.audioSettings.Sfx)
        {
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.ChestReward);
        }
        // Adds coinReward to both current and lifetime coins. The value comes from the most recent
        // ShowChestCoinsText, so this must run after that coroutine has set it.
        meGameController.playerData.playerCurrencyStack._coins = meGameController.playerData.playerCurrencyStack._coins + coinReward;
        meGameController.playerData.playerCurrencyStack._coinsTotalEarned = meGameController.playerData.playerCurrencyStack._coinsTotalEarned + coinReward;

        // Sets collecting on the shared UI references once the coins have been added.
        meUIReferences.instance.collecting = true;
    }

    public void HomeButtonClick()
    {
        // Each button click only clears the screen state and plays the tap animation. The matching
        // navigation follows through LevelSelectionHide and OnClose.
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        homeButton.SetTrigger("ButtonTap");
    }
    public void TaskButtonClick()
    {
         meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        TaskButton.SetTrigger("ButtonTap");
    }

     public void DecoreButtonClick()
    {
        meGameController.getInstance.screenstate=meGameController.ScreenState.none;
        deCoreButton.SetTrigger("ButtonTap");
        // The first-visit-to-decor analytics event is sent only while the preference is 0, and the
        // preference is then set to 1 so the event fires once.
        int is_FT_Visit_Decor_Upgrade=PlayerPrefs.GetInt("is_FT_Visit_Decor_Upgrade");
        if (is_FT_Visit_Decor_Upgrade == 0)
        {
            meAnalyticsManager.instance.SetFTUE_FT_Visit_Decor_Upgrade_Event();
            PlayerPrefs.SetInt("is_FT_Visit_Decor_Upgrade", 1);
        }
    }
    public void MarketButtonClick()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        marketButton.SetTrigger("ButtonTap");
    }

}
