/*
 * Drives the world map screen. Once the shared UIRoot and its cuisine config data exist, it
 * registers itself with UIRoot and copies each cuisine's name, requirements and description into
 * its CuisineInfo list. It then paints each cuisine's cap, status icon and island colour from the
 * player's unlock state and XP. Tapping a cuisine goes through fullWorldButtonClicked or
 * WorldPlayButtonClicked: these load that cuisine's stack and temporary dictionaries on
 * meGameController and fire the play button animation, gated by the FTUE. WorldSelect_Event opens
 * the popup that fits the cuisine, and the enter button needs internet or cached bundles before it
 * hands off to meCuisineController. The static CurrentCuisineIndex is the one-based cuisine that
 * all these handlers share, and PurchaseCuisine spends currency, marks the cuisine unlocked and
 * replays the play-button path after a short delay.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Analytics;
using System.Collections;
using System.Collections.Generic;
using meUI;
using LorroNix.AssetBundles;

public class UIWorldMap : UIMonoProperty
{
    [Header("Canvas Reference")]
    public Canvas canvasRoot;

    [Space(10)]
    [Header("UI References")]
    public GameObject worldPopUp;
    public GameObject CuisineLockedPopup;
    public GameObject CuisineComingSoonPopup;
    public GameObject dummyShopPopUp;
    public GameObject settingsPopUp;
    public GameObject Navigation;
    public Animator EnterClicked;
    public Animator closeclicked;
    public Animator worldcuisine;
    /// <summary>
    /// One animator per cuisine, indexed by cuisine ID minus one; the click handlers set its
    /// "Clicked" trigger, so a cuisine ID past the array length would throw.
    /// </summary>
    public Animator[] worldPlayButton;
    public Animator LockedCloseClicked;
    public Animator ComingSoonClicked;
    public Animator shopCloseAnim;
    public Animator LockedAnimation;
    public Animator ComingSoonAnimation;
    public GameObject buttonSetting;
    /// <summary>
    /// Read and cleared by ClosePopup: when true, closing the popups opens level selection instead
    /// of restoring the world-map screen state.
    /// </summary>
    public bool LevelShow=false;

    [Space(10)] [Header("Images")] public NavigationImages NaviImages;

    [Space(10)]
    [Header("Cuisine Details Reference")]
    public List<CuisineInfos> CuisineInfo;

    [Space(10)]
    [Header("Collections Reference")]
    public static int CurrentCuisineIndex = 1;

    [Space(10)]
    [Header("Cuisine Name")]
    public Text PlayingCuisineName;

    [Space(10)]
    [Header("Locked Cuisine Details")]
    public Text LockedCuisineName;
    public Text ComingSoonCuisineName;
    public Text CuisinesUnlockText;
    public Text cuisine_ReqCoins, cuisine_ReqGems, cuisine_ReqXP;
    public Text ComingSoonCuisineDesc;
    public Image ComingSoonCuisineImage;
    public GameObject LockedButtons;
    public GameObject PurchaseButtons;
    /// <summary>
    /// Indexed like CuisineInfo; the islands are tinted white when a cuisine is playable or for
    /// sale and grey when it is locked or coming soon.
    /// </summary>
    public Image[] CuisinesIslands;

    [Space(10)]
    [Header("Cuisine Unlocking Data")]
    public bool UnlockingCuisingFlag = false;

    [Space(10)]
    [Header("Text")]
    public Text DownloadingText;

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    void Awake()
    {
        UnlockingCuisingFlag = false;
        // Setup waits on other systems, so it runs as a coroutine rather than inline in Awake.
        StartCoroutine(waitForUIRoot());
        // The PlayerPrefs flag persists, so this analytics event is logged once per install, not
        // once per scene load.
        if(PlayerPrefs.GetInt("FIRST_LAUNCH_EVENTS_DONE", 0) == 0)
        {
            FirebaseAnalytics.LogEvent("FirstLaunch_WorldMapLoaded");
            PlayerPrefs.SetInt("FIRST_LAUNCH_EVENTS_DONE", 1);
        }
    }

    IEnumerator waitForUIRoot()
    {
        // The first wait ends once UIRoot.root exists or player data has loaded; if data loads
        // first, the next wait keeps waiting until UIRoot.root exists.
        yield return new WaitWhile(() =>
        {
            return UIRoot.root == null && !meGameController.isDataLoaded;
        });
        // This second wait also requires CInfoData, because the copy loop below reads it on every
        // pass.
        yield return new WaitWhile(() =>
        {
            return UIRoot.root == null || UIRoot.root.CInfoData == null;
        });
        // Registers this map and its popup with UIRoot so other screens can reach them, and points
        // the canvas at the shared main camera.
        canvasRoot.worldCamera = UIRoot.root.mainCamera;
        UIRoot.root.worldmap = this;
        UIRoot.root.uiWorldPopUp = worldPopUp.GetComponent<UIWorldPopUp>();
        UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(true);
        UnlockingCuisingFlag = false;
        meGameController.getInstance.screenstate = meGameController.ScreenState.WorldMap;
        meGameController.getInstance.tempScreenState = meGameController.ScreenState.WorldMap;
        // Index i maps straight onto CInfoData.CuisineInfos[i], so the config must hold at least
        // CuisineInfo.Count entries.
        for (int i = 0; i < CuisineInfo.Count; i++)
        {
            CuisineInfo[i].Name = UIRoot.root.CInfoData.CuisineInfos[i].CuisineName;
            CuisineInfo[i].XpRequired = UIRoot.root.CInfoData.CuisineInfos[i].XpRequired;
            CuisineInfo[i].LevelRequired = UIRoot.root.CInfoData.CuisineInfos[i].LevelRequired;
            CuisineInfo[i].CoinsRequired = UIRoot.root.CInfoData.CuisineInfos[i].CoinsRequired;
            CuisineInfo[i].GemsRequired = UIRoot.root.CInfoData.CuisineInfos[i].GemsRequired;
            CuisineInfo[i].Description = UIRoot.root.CInfoData.CuisineInfos[i].Description;
        }
        // The icon loop below indexes cuisineStack, so it waits until the player data has built
        // it.
        yield return new WaitWhile(() =>
        {
            return meGameController.playerData.cuisineStack == null;
        });
        // Here i is the one-based cuisine ID that GetCuisineUnlockStatus expects, and the arrays
        // are read at i-1.
        for (int i = 1; i <= CuisineInfo.Count; i++)
        {
            if (meGameController.playerData.GetCuisineUnlockStatus(i))
            {
                // A cuisine counts as completed when its 40th level (levelInfo[39]) has at least
                // one star. The Count check runs first so the index stays in range; a stack with
                // only 39 level entries shows the playing icon.
                int levelindex = 40;
                if (meGameController.playerData.cuisineStack[i - 1].levelInfo.Count >= levelindex && meGameController.playerData.cuisineStack[i - 1].levelInfo[levelindex - 1] != null && meGameController.playerData.cuisineStack[i - 1].levelInfo[levelindex - 1].levelStars > 0)
                {
                    CuisineInfo[i - 1].CapImage.sprite = NaviImages.BlueCapImage;
                    CuisineInfo[i - 1].StatusIcon.sprite = NaviImages.CompletedIcon;
                    CuisineInfo[i - 1].StatusIcon.rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                }
                else
                {
                    CuisineInfo[i - 1].CapImage.sprite = NaviImages.BlueCapImage;
                    CuisineInfo[i - 1].StatusIcon.sprite = NaviImages.PlayingIcon;
                    // The x scale of -1 mirrors the playing icon horizontally; every other state
                    // uses a uniform 0.8 scale.
                    CuisineInfo[i - 1].StatusIcon.rectTransform.localScale = new Vector3(-1f, 1f, 1f);
                }
                CuisinesIslands[i - 1].color = Color.white;
            }
            else
            {
                // Cuisines with IDs beyond TotalCuisines are always drawn as coming soon, whatever
                // the player's XP.
                if (i <= meGameController.instance.TotalCuisines)
                {
                    // The cuisine is not yet unlocked but the XP requirement is met, so it is
                    // shown as for sale with a white island.
                    if (meGameController.playerData.xpLevel >= CuisineInfo[i - 1].XpRequired)
                    {
                        CuisineInfo[i - 1].CapImage.sprite = NaviImages.BlueCapImage;
                        CuisineInfo[i - 1].StatusIcon.sprite = NaviImages.ForSaleIcon;
                        CuisineInfo[i - 1].StatusIcon.rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        CuisinesIslands[i - 1].color = Color.white;
                        // Uses a key per cuisine, e.g. "UnlockAnimationPlayed_2", which reads 0
                        // when unset. The lock icon is activated only the first time this for-sale
                        // state is seen; the flag is then stored so later loads skip it.
                        if (PlayerPrefs.GetInt("UnlockAnimationPlayed_" + i) != 1)
                        {
                            CuisineInfo[i - 1].LockIcon.SetActive(true);
                            PlayerPrefs.SetInt("UnlockAnimationPlayed_" + i, 1);
                        }
                    }
                    else
                    {
                        CuisineInfo[i - 1].CapImage.sprite = NaviImages.BlackCapImage;
                        CuisineInfo[i - 1].StatusIcon.sprite = NaviImages.LockIcon;
                        CuisineInfo[i - 1].StatusIcon.rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                        CuisinesIslands[i - 1].color = Color.grey;
                    }
                }
                else
                {
                    CuisineInfo[i - 1].CapImage.sprite = NaviImages.BlackCapImage;
                    CuisineInfo[i - 1].StatusIcon.sprite = NaviImages.ComingSoonIcon;
                    CuisineInfo[i - 1].StatusIcon.rectTransform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                    CuisinesIslands[i - 1].color = Color.grey;
                }
            }
        }
    }

    /// <summary>
    /// Opens the popup for CurrentCuisineIndex, so a button handler must have set that index first.
    /// </summary>
    public void WorldSelect_Event()
    {
        if (meGameController.playerData.GetCuisineUnlockStatus(CurrentCuisineIndex))          //unlocked
        {
            worldPopUp.SetActive(true);
            PlayingCuisineName.text = CuisineInfo[CurrentCuisineIndex - 1].Name;

            // The popup's state lookup takes the zero-based index.
            UIRoot.root.uiWorldPopUp.GetCuisineStates(CurrentCuisineIndex - 1);
            if (meGameController.playerData.audioSettings.Sfx)
            {
                meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
            }

            // The first-tap analytics event fires once per install, guarded by its PlayerPrefs
            // flag.
            int isTapOnWorld = PlayerPrefs.GetInt("is_Tap_On_World", 0);
            if (isTapOnWorld == 0)
            {
                meAnalyticsManager.instance.SetFTUE_Tap_On_Cuisine_Event();
                PlayerPrefs.SetInt("is_Tap_On_World", 1);
            }
        }
        else if (CurrentCuisineIndex == 2)                                        //Locked 2
        {
            LockedAnimation.SetBool("GenericPopUp", true);
            LockedCuisineName.text = CuisineInfo[CurrentCuisineIndex - 1].Name;
            CuisineLockedPopup.SetActive(true);

            // For locked cuisine 2, meeting the XP requirement shows the purchase buttons;
            // otherwise the requirement labels are filled in. Concatenating with string.Empty
            // turns the numbers into text, e.g. 500 becomes "500".
            if (meGameController.playerData.xpLevel >= CuisineInfo[1].XpRequired)
            {
                LockedButtons.SetActive(false);
                PurchaseButtons.SetActive(true);
                CuisinesUnlockText.text = string.Empty;

            }
            else
            {
                LockedButtons.SetActive(true);
                PurchaseButtons.SetActive(false);
                cuisine_ReqXP.text = "Reach XP level " + CuisineInfo[1].XpRequired;
                cuisine_ReqCoins.text = string.Empty + CuisineInfo[1].CoinsRequired;
                cuisine_ReqGems.text = string.Empty + CuisineInfo[1].GemsRequired;
            }
        }
        else               //Locked 3-5
        {
            // Any other locked index gets the coming-soon popup, and the screen state drops to
            // none while it is open.
            ComingSoonCuisineName.text = CuisineInfo[CurrentCuisineIndex - 1].Name;
            CuisineComingSoonPopup.SetActive(true);
            meGameController.getInstance.screenstate = meGameController.ScreenState.none;
            ComingSoonAnimation.SetBool("GenericPopUp", true);
        }

    }

    /// <summary>
    /// Sets the selected cuisine and, for unlocked IDs within TotalCuisines, loads its stack and
    /// temporary product dictionaries before starting the play button animation.
    /// </summary>
    public void fullWorldButtonClicked(int cuisineID)
    {
        CurrentCuisineIndex = cuisineID;
        // The && short-circuits, so GetCuisineUnlockStatus is never called for IDs beyond
        // TotalCuisines.
        if (cuisineID <= meGameController.instance.TotalCuisines && meGameController.playerData.GetCuisineUnlockStatus(cuisineID))
        {
            meGameController.getInstance.getCurrentCuisineStack(cuisineID);
            print("......................................................full button world map cusine stack getting...............");
            meIAPData.iapDaTa.currentcuisineid_iap = cuisineID;
            meGameController.getInstance.setTempServeProductDataDictionary();
            meGameController.getInstance.setTempBurntProductDataDictionary();
            meGameController.getInstance.setTempBurntingrediantDataDictionary();
        }
        // While the FTUE is unfinished and the "FtueStart" pref is 0, the stack and serve
        // dictionary are loaded again even for a locked ID. The animation only fires if canAccess
        // allows it, and the FTUE advances when it is at sequence 1.
        if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && PlayerPrefs.GetInt("FtueStart") == 0)
        {
            meGameController.getInstance.getCurrentCuisineStack(cuisineID);
            meIAPData.iapDaTa.currentcuisineid_iap = cuisineID;
            meGameController.getInstance.setTempServeProductDataDictionary();
            if (meGameController.getInstance.canAccess)
            {
                UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                worldPlayButton[cuisineID - 1].SetTrigger("Clicked");
                if (meFTUEController.getInstance.sequenceNo == 1)
                {
                    meFTUEController.getInstance.playNextFTUE_Sequence();
                }
            }
        }
        else
        {
            
            // Outside the FTUE the play animation always fires, whether or not the unlock branch
            // above ran.
            UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
            meGameController.getInstance.screenstate = meGameController.ScreenState.none;
            worldPlayButton[cuisineID - 1].SetTrigger("Clicked");
        }
         
    }

    /// <summary>
    /// Runs the same loading sequence as the unlocked branch of the click handlers, without
    /// checking unlock status or TotalCuisines.
    /// </summary>
    public void setUnlockedDictionaryData(int CuisineID)
    {
        meGameController.getInstance.getCurrentCuisineStack(CuisineID);
        meIAPData.iapDaTa.currentcuisineid_iap = CuisineID;
        meGameController.getInstance.setTempServeProductDataDictionary();
        meGameController.getInstance.setTempBurntProductDataDictionary();
        meGameController.getInstance.setTempBurntingrediantDataDictionary();
    }

    /// <summary>
    /// UnlockingCuisine also calls this after a purchase, when the cuisine now passes the unlock
    /// check and its data loads.
    /// </summary>
    public void WorldPlayButtonClicked(int CuisineID)
    {
        CurrentCuisineIndex = CuisineID;
        if (CuisineID <= meGameController.instance.TotalCuisines && meGameController.playerData.GetCuisineUnlockStatus(CuisineID))
        {
            meGameController.getInstance.getCurrentCuisineStack(CuisineID);
            print("....................................cuisinestack...got");
            meIAPData.iapDaTa.currentcuisineid_iap = CuisineID;
            meGameController.getInstance.setTempServeProductDataDictionary();
            meGameController.getInstance.setTempBurntProductDataDictionary();
            meGameController.getInstance.setTempBurntingrediantDataDictionary();
        }
        // IDs outside 1 to 5 load their data (if unlocked) but trigger no animation.
        switch (CuisineID)
        {
            case 1:
				// Cuisine 1 gates on canAccess and the "FtueStart" pref, while cuisines 2 to 5 ask
				// the FTUE to accept a click on this GameObject's name.
				if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && PlayerPrefs.GetInt("FtueStart") == 0)
				{
					if (meGameController.getInstance.canAccess)
					{
                        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                        UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                        worldPlayButton[CuisineID - 1].SetTrigger("Clicked");
                    }
				}
				else
				{
					meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                    UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                    worldPlayButton[CuisineID - 1].SetTrigger("Clicked");
				}
				break;
            case 2:
                if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
                {
                    if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                    {
                        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                        UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                        worldPlayButton[CuisineID-1].SetTrigger("Clicked");
                    }
                }
                else
                {
                    meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                    UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                    worldPlayButton[CuisineID - 1].SetTrigger("Clicked");
                }
                break;
            case 3:
                if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
                {
                    if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                    {
                        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                        UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                        worldPlayButton[2].SetTrigger("Clicked");
                    }
                }
                else
                {
                    meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                    UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                    worldPlayButton[2].SetTrigger("Clicked");
                }
                break;
            case 4:
                if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
                {
                    if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                    {
                        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                        UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                        worldPlayButton[3].SetTrigger("Clicked");
                    }
                }
                else
                {
                    meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                    UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                    worldPlayButton[3].SetTrigger("Clicked");
                }
                break;
            case 5:
                if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
                {
                    if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                    {
                        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                        UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                        worldPlayButton[4].SetTrigger("Clicked");
                    }
                }
                else
                {
                    meGameController.getInstance.screenstate = meGameController.ScreenState.none;
                    UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                    worldPlayButton[4].SetTrigger("Clicked");
                }
                break;
        }
    }


    /// <summary>
    /// Screen state is set to none even when no popup is open. Only the first active popup, checked
    /// in this order, gets its close trigger.
    /// </summary>
    public void closeWorldPopUp()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        if (worldPopUp.activeSelf)
        {
            closeclicked.SetTrigger("Clicked");
        }
        else if (CuisineLockedPopup.activeSelf)
        {
            LockedCloseClicked.SetTrigger("Clicked");
        }
        else if (CuisineComingSoonPopup.activeSelf)
        {
            ComingSoonClicked.SetTrigger("Clicked");
        }
    }

    public void WorldToLevelSelect_Event()
    {
        // Taps are ignored while an intermediate load is running or the popup's claim FTUE is
        // active.
        if (meCuisineController.instance.loadingIntermediate || UIRoot.root.uiWorldPopUp.isclaimFtue)
        {
            return;
        }

        // When an FTUE event is active, entering proceeds only if the FTUE accepts the
        // "EnterButton" click; a rejected click does nothing.
        if (meFTUEController.getInstance != null && meFTUEController.getInstance.currentEvent != null)
        {
            if (meFTUEController.getInstance.checkForButtonClick("EnterButton"))
            {
                EnterSelectedCuisine();
            }
        }
        else
        {
            EnterSelectedCuisine();
        }
    }

    /// <summary>
    /// The enter animation and level-select music start before the connectivity check, so they also
    /// play when the offline popup is shown.
    /// </summary>
    void EnterSelectedCuisine()
    {
        EnterClicked.SetTrigger("Clicked");
        meAudioController.instance.setBG_Music(BGStates.LEVELSELECT_MUSIC_1);
        // The internet check runs first; the bundle cache is checked only when offline.
        if (checkInternetAvl() || checkBundleDownloaded())
        {
            if (PlayerPrefs.GetInt("is_Tap_On_Enter") == 0)
            {
                meAnalyticsManager.instance.SetFTUE_Tap_On_Enter_Event();
                PlayerPrefs.SetInt("is_Tap_On_Enter", 1);
            }
            // The selected cuisine must be set before LoadCuisineSetup and LoadWorldMap run.
            meCuisineController.instance.selectedGeometry = CurrentCuisineIndex;
            meCuisineController.instance.LoadCuisineSetup();
            meCuisineController.instance.LoadWorldMap(0);
        }
        else
        {
            UIRoot.root.UIConnection.manualShow();
            Debug.Log("No Internet Connection");
        }
    }

    /// <summary>
    /// Cuisine 1 always counts as available. Any other cuisine needs all five bundles (config,
    /// geometry, market, decor, sounds) cached, and the first missing one returns false.
    /// </summary>
    public bool checkBundleDownloaded()
    {
        if (CurrentCuisineIndex == 1)
        {
            return true;
        }
        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineConfigPath(CurrentCuisineIndex)))
        {
            return false;
        }
        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineGeometryPath(CurrentCuisineIndex)))
        {
            return false;
        }
        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineMarketPath(CurrentCuisineIndex)))
        {
            return false;
        }
        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineDecorePath(CurrentCuisineIndex)))
        {
            return false;
        }
        if (!AssetBundleManager.sInstance.IsBundleCached(PlayerData.CurrentCuisineSoundsPath(CurrentCuisineIndex)))
        {
            return false;
        }
        return true;
    }

    public bool checkInternetAvl()
    {
        return meVideoAdController.instance.checkInternetAvailability();
    }

    /// <summary>
    /// true opens the shop, subject to the FTUE accepting a click on this GameObject's name; false
    /// only plays the close animation and sets the screen state, without hiding anything directly.
    /// </summary>
    public void dummyShop_Popup(bool state)
    {
        if (state)
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.uiShop.Show();
                }
            }
            else
            {
                UIRoot.root.uiShop.Show();
            }
        }
        else
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.none;
            shopCloseAnim.SetTrigger("Clicked");
        }
    }

    public void settings_Popup(bool state)
    {
        if (state)
        {
            UIRoot.root.uiSettings.Show();
        }
        else
        {
            UIRoot.root.uiSettings.Hide();
            // Closing settings during play brings back the pause menu.
            if (meGameController.getInstance.gameState == meGameController.GameState.Playing)
            {
                UIRoot.root.pause.root.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Uses the same priority order as closeWorldPopUp, but clears animator bools instead of
    /// setting triggers.
    /// </summary>
    public void PlayPopupCloseAnimation()
    {
        if (worldPopUp.activeSelf)
        {
            UIRoot.root.uiWorldPopUp.PopupAnimation.SetBool("PopIn", false);
        }
        else if (CuisineLockedPopup.activeSelf)
        {
            LockedAnimation.SetBool("GenericPopUp", false);
        }
        else if (CuisineComingSoonPopup.activeSelf)
        {
            ComingSoonAnimation.SetBool("GenericPopUp", false);
        }
    }

    public void ClosePopup()
    {
        // LevelShow is used once: it opens level selection and is then cleared, so the next close
        // restores world-map state.
        if (LevelShow)
        {
            levelSelecShow();
            LevelShow = false;
        }
        else
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.WorldMap;
            meGameController.getInstance.tempScreenState = meGameController.ScreenState.WorldMap;
            meGameController.getInstance.tempScreenStateForUpgradeScreens = meGameController.ScreenState.none;
            UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(true);
        }
        // All three popups are deactivated whichever branch ran.
        worldPopUp.SetActive(false);
        CuisineLockedPopup.SetActive(false);
        CuisineComingSoonPopup.SetActive(false);
    }

    public void levelSelecShow()
    {
        // Show is skipped when level selection is already active in the hierarchy.
        if (!UIRoot.root.levelSelection.root.activeInHierarchy)
        {
            UIRoot.root.levelSelection.Show();
        }
    }

    /// <summary>
    /// Costs come from CuisineInfo[1], the second cuisine's entry, which matches the purchase popup
    /// that WorldSelect_Event opens only for cuisine 2; unlock status and visuals use
    /// CurrentCuisineIndex.
    /// </summary>
    public void PurchaseCuisine()
    {
        if (meGameController.playerData.playerCurrencyStack._gems >= CuisineInfo[1].GemsRequired && meGameController.playerData.playerCurrencyStack._coins >= CuisineInfo[1].CoinsRequired)
        {
            // The config load coroutine is started by name on meCuisineController, before currency
            // is deducted and the unlock is saved.
            meCuisineController.instance.StartCoroutine("LoadCurrentCuisineConfigData", CurrentCuisineIndex);
            closeWorldPopUp();
            meGameController.playerData.playerCurrencyStack._gems -= CuisineInfo[1].GemsRequired;
            meGameController.playerData.playerCurrencyStack._coins -= CuisineInfo[1].CoinsRequired;
            UIRoot.root.UpdateCoinsNGems();
            meGameController.playerData.SetCuisineUnlockStatus(CurrentCuisineIndex, true);
            CuisineInfo[CurrentCuisineIndex - 1].CapImage.sprite = NaviImages.BlueCapImage;
            CuisineInfo[CurrentCuisineIndex - 1].StatusIcon.sprite = NaviImages.PlayingIcon;
            CuisineInfo[CurrentCuisineIndex - 1].StatusIcon.rectTransform.localScale = new Vector3(-1f, 1f, 1f);
            CuisinesIslands[CurrentCuisineIndex - 1].color = Color.white;
            UnlockingCuisingFlag = true;
            StartCoroutine(UnlockingCuisine());
            string purchaseSource = "World_Map";
            // currentXpIndex is zero-based, so index 4 reports level 5; the analytics call gets
            // the balances after deduction.
            int xpLevel = meGameController.instance.currentXpIndex + 1;
            meAnalyticsManager.instance.Set_Cuisine_Purchased_Event(xpLevel, purchaseSource, 2, CuisineInfo[1].CoinsRequired, CuisineInfo[1].GemsRequired, meGameController.playerData.playerCurrencyStack._coins, meGameController.playerData.playerCurrencyStack._gems, meGameController.playerData.userID);
        }
        else if (meGameController.playerData.playerCurrencyStack._gems < CuisineInfo[1].GemsRequired)
        {
            UIRoot.root.OpenNoGems_PopUp();
        }
        else if (meGameController.playerData.playerCurrencyStack._coins < CuisineInfo[1].CoinsRequired)
        {
            UIRoot.root.OpenNoCoins_PopUp();
        }
    }

    IEnumerator UnlockingCuisine()
    {
        // After 0.4 seconds the play-button path runs again for the newly unlocked cuisine,
        // loading its data and firing its animation.
        yield return new WaitForSeconds(0.4f);
        WorldPlayButtonClicked(CurrentCuisineIndex);
    }

    IEnumerator CheckForCuisineData(int cuisineID)
    {
        yield return null;
    }
}
