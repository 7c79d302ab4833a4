/*
 * Handles UI button presses and animation-driven steps by reading substrings of the GameObject's
 * own name or its parent's name, then calling panels reached through the UIRoot.root singleton,
 * such as the world map, settings, level selection, market, decor, result, pause and tasks. While
 * a meFTUEController exists and its doneWithFTUE is false, most routes first ask
 * checkForButtonClick and act only on true; otherwise they act at once. Screen changes write
 * meGameController's screenstate and tempScreenState together, so both always hold the same value
 * after these handlers. Name checks are separate ifs, not else-ifs, so a parent name holding
 * several keys runs several routes in order. The star-effect pair shares the obj field: play takes
 * an object from the pool and reset gives it back two seconds later.
 */
using UnityEngine;
using UnityEngine.UI;
using STORM.Server;
using System.Collections;

/// <summary>
/// Keeps no state besides resultElements and obj, and reads everything else from singletons when a
/// handler runs, so UIRoot.root and each panel a route touches must exist at that moment. All
/// public handlers take no parameters, so they can be bound to buttons or animation clips in the
/// editor.
/// </summary>
public class AnimationButtons : MonoBehaviour
{

    /// <summary>
    /// Read only in playResult_StarEffect, for the pool name of the star effect; it must be
    /// assigned before that call.
    /// </summary>
    public resultScreenElements resultElements;
    
    /// <summary>
    /// Holds the pooled star effect between playResult_StarEffect and resetStarEffect; null means
    /// there is nothing to hand back to the pool.
    /// </summary>
    GameObject obj = null;

    void Start()
    {

    }

    /// <summary>
    /// Forwards to the world map's ClosePopup and does nothing when no world map is registered.
    /// </summary>
    public void CloseWorldPopUP()
    {
        if(UIRoot.root.worldmap != null)
        {
            UIRoot.root.worldmap.ClosePopup();
        }
    }

    public void OpenWorldPopUPEnd()
    {
        // Both states are set even when there is no world map; the flag below is cleared only when
        // one exists.
        meGameController.getInstance.screenstate = meGameController.ScreenState.cuisineStates;
        meGameController.getInstance.tempScreenState = meGameController.ScreenState.cuisineStates;
        if (UIRoot.root.worldmap != null)
        {
            // Clearing this lets GenericPopClose show the settings button again when the
            // CuisineLocked popup closes, since that route shows it only while the flag is false.
            UIRoot.root.worldmap.UnlockingCuisingFlag = false;
        }
    }

    /// <summary>
    /// Chooses a close action from the parent's name. string.Contains is ordinal and
    /// case-sensitive, so "Taskslvl" matches only its own key here and not "Tasklvl" in
    /// ButtonEvents. While the tutorial runs, checkForButtonClick gets this object's own name. If
    /// it returns false, the click is dropped with no other effect.
    /// </summary>
    public void CloseButton()
    {
        if (gameObject.transform.parent.name.Contains("WorldPop"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    if (UIRoot.root.worldmap != null)
                    {
                        // The close animation runs only when a world map exists; when the tutorial
                        // rejects the click, nothing changes.
                        UIRoot.root.worldmap.PlayPopupCloseAnimation();
                    }
                }
            }
            else
            {
                if (UIRoot.root.worldmap != null)
                {
                    UIRoot.root.worldmap.PlayPopupCloseAnimation();
                }
            }
        }

        // A parent named "SettingPanel" also contains "Setting", so a close button there plays the
        // settings close animation here, while GenericPopClose calls Hide for the same parent.
        if (gameObject.transform.parent.name.Contains("Setting"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.uiSettings.SettingPanelCloseAnim();
                }
            }else
            UIRoot.root.uiSettings.SettingPanelCloseAnim();
        }

        if (gameObject.transform.parent.name.Contains("PreLevel"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    // Passes 0 to PreLevelSelectClose, while PlayButton passes 1 for the same
                    // "PreLevel" parent, so the argument tells a close apart from a play.
                    UIRoot.root.preLevelSelect.PreLevelSelectClose(0);
                }
            }else
                UIRoot.root.preLevelSelect.PreLevelSelectClose(0);
        }

        if (gameObject.transform.parent.name.Contains("Taskslvl"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UITasks.instance.TaskOutAnim();
                }
            }else
            UITasks.instance.TaskOutAnim();
        }

        if (gameObject.transform.parent.name.Contains("OfferClose"))
        {
            // This route has no tutorial gate and drops the offer popup's "GenericPopUp" flag at
            // once.
            UIRoot.root.UIOfferAutoMachine.popupAnim.SetBool("GenericPopUp",false);
        }

        if (gameObject.transform.parent.name.Contains("ShopPopup"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    // Drives the shop's animator parameter directly; GenericPopClose instead calls
                    // uiShop.Hide for a "ShopPopup" parent.
                    UIRoot.root.uiShop.ShopAnim.SetBool("GenericPopUp",false);
                }
            }else
            UIRoot.root.uiShop.ShopAnim.SetBool("GenericPopUp",false);
        }


        // Does not look up which generic popup is open: it sets "GenericPopUp" to false on all ten
        // popup animators, so the one that is showing closes whichever it is.
        if (gameObject.transform.parent.name.Contains("GeneralClose"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.UIAds.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UIConnection.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UINoCoins.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UINoJems.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UIOffer.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UIQuit.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UiFeedBack.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UIInfo.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UILevelUP.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UICuisineLevelUp.popupAnim.SetBool("GenericPopUp", false);
                    // The decor stats animator is touched only when uiDecore exists and the screen
                    // state is NoJem or NoCoins; in any other state the decor stats panel is left
                    // as it is.
                    if (UIRoot.root.uiDecore != null)
                    {
                        if (meGameController.getInstance.screenstate == meGameController.ScreenState.NoJem || meGameController.getInstance.screenstate == meGameController.ScreenState.NoCoins)
                        {
                            UIRoot.root.uiDecore.PopupStats.DecorAnim.SetBool("GenericPopUp", false);
                        }
                    }
                }
            }else
            {
                UIRoot.root.UIAds.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UIConnection.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UINoCoins.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UINoJems.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UIOffer.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UIQuit.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UiFeedBack.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UIInfo.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UILevelUP.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UICuisineLevelUp.popupAnim.SetBool("GenericPopUp", false);
                if (UIRoot.root.uiDecore != null)
                {
                    if (meGameController.getInstance.screenstate == meGameController.ScreenState.NoJem || meGameController.getInstance.screenstate == meGameController.ScreenState.NoCoins)
                    {
                        UIRoot.root.uiDecore.PopupStats.DecorAnim.SetBool("GenericPopUp", false);
                    }
                }
            }
        }

        // This second "GeneralClose" block runs right after the first, so the popups get the same
        // false value twice. Both blocks apply the same screen-state check to the decor stats.
        if (gameObject.transform.parent.name.Contains("GeneralClose"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.UIAds.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UIConnection.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UINoCoins.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UINoJems.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UIOffer.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UIQuit.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UiFeedBack.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UIInfo.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UILevelUP.popupAnim.SetBool("GenericPopUp", false);
                    UIRoot.root.UICuisineLevelUp.popupAnim.SetBool("GenericPopUp", false);
                    if (UIRoot.root.uiDecore != null)
                    {
                        if (meGameController.getInstance.screenstate == meGameController.ScreenState.NoJem || meGameController.getInstance.screenstate == meGameController.ScreenState.NoCoins)
                        {
                            UIRoot.root.uiDecore.PopupStats.DecorAnim.SetBool("GenericPopUp", false);
                        }
                    }
                }
            }else
            {
                UIRoot.root.UIAds.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UIConnection.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UINoCoins.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UINoJems.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UIOffer.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UIQuit.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UiFeedBack.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UIInfo.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UILevelUP.popupAnim.SetBool("GenericPopUp", false);
                UIRoot.root.UICuisineLevelUp.popupAnim.SetBool("GenericPopUp", false);
                if (UIRoot.root.uiDecore != null)
                {
                    if (meGameController.getInstance.screenstate == meGameController.ScreenState.NoJem || meGameController.getInstance.screenstate == meGameController.ScreenState.NoCoins)
                    {
                        UIRoot.root.uiDecore.PopupStats.DecorAnim.SetBool("GenericPopUp", false);
                    }
                }

            }
        }
    }

    /// <summary>
    /// The "Enter" test reads this object's own name, while the later tests read the parent's name,
    /// so one button can match both kinds.
    /// </summary>
    public void PlayButton()
    {
        if (gameObject.transform.name.Contains("Enter"))
        {
            // The route goes on when either internet is available or the bundle is already
            // downloaded; when both are false it only writes a log line and changes nothing.
            if (UIRoot.root.worldmap.checkInternetAvl() || UIRoot.root.worldmap.checkBundleDownloaded())
            {
                if (UIRoot.root.worldmap != null)
                {
                    UIRoot.root.worldmap.PlayPopupCloseAnimation();
                    UIRoot.root.worldmap.LevelShow = true;
                }
                // Show is called only when the level-selection root is inactive in the hierarchy,
                // so a repeated press does not show it again while it is open.
                if (!UIRoot.root.levelSelection.root.activeInHierarchy)
                {
                    UIRoot.root.levelSelection.Show();
                }
            }
            else
            {
                Debug.Log("No Internet Connection");
            }
        }

        if (gameObject.transform.parent.name.Contains("PreLevel"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    // Passes 1 to PreLevelSelectClose, unlike CloseButton's 0 for the same parent.
                    UIRoot.root.preLevelSelect.PreLevelSelectClose(1);
                }
            }else
            UIRoot.root.preLevelSelect.PreLevelSelectClose(1);
        }

        // Unlike CloseButton's "GeneralClose" route, this one has no tutorial gate and does not
        // touch the decor stats animator.
        if (gameObject.transform.parent.name.Contains("GeneralPop"))
        {
            UIRoot.root.UIAds.popupAnim.SetBool("GenericPopUp", false);
            UIRoot.root.UIConnection.popupAnim.SetBool("GenericPopUp", false);
            UIRoot.root.UINoCoins.popupAnim.SetBool("GenericPopUp", false);
            UIRoot.root.UINoJems.popupAnim.SetBool("GenericPopUp", false);
            UIRoot.root.UIOffer.popupAnim.SetBool("GenericPopUp", false);
            UIRoot.root.UILevelUP.popupAnim.SetBool("GenericPopUp", false);
            UIRoot.root.UICuisineLevelUp.popupAnim.SetBool("GenericPopUp", false);
            UIRoot.root.UIQuit.popupAnim.SetBool("GenericPopUp", false);
            UIRoot.root.UiFeedBack.popupAnim.SetBool("GenericPopUp", false);
            UIRoot.root.UIInfo.popupAnim.SetBool("GenericPopUp", false);
        }
    }

    public void WorldPlayButton()
    {
        if(UIRoot.root.worldmap != null)
        {
            // Hands the world selection to the world map; no-op without one.
            UIRoot.root.worldmap.WorldSelect_Event();
        }
    }

	public void WorldPlayClaimButton()
	{
		if(UIRoot.root.worldmap != null)
		{
			// The claim animation's "StartClaim" flag is dropped before ClaimReward runs.
			// worldPopUp must carry a UIWorldPopUp component, since each line fetches it anew with
			// GetComponent.
			UIRoot.root.worldmap.worldPopUp.GetComponent<UIWorldPopUp>().claimButtonAnim.SetBool("StartClaim", false);
			UIRoot.root.worldmap.worldPopUp.GetComponent<UIWorldPopUp>().ClaimReward();

		}
	}

    /// <summary>
    /// Opens or leaves screens based on the parent's name. The integer passed to each hide or close
    /// call picks the next screen. For level selection, Homelvl gives 0, Decorlvl 1 and Marketlvl
    /// 2. For the market, MarketDecor gives 0, MarketLevelSelection 1 and MarketHome 2. For decor,
    /// DecorMarket gives 0, DecorLevel 1 and DecorHome 2.
    /// </summary>
    public void ButtonEvents()
    {
        if (gameObject.transform.parent.name.Contains("Setting"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.uiSettings.Show();
                }
            }else
                UIRoot.root.uiSettings.Show();
        }
        if (gameObject.transform.parent.name.Contains("Homelvl"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.levelSelection.LevelSelectionHide(0);
                }
            }
            else
                UIRoot.root.levelSelection.LevelSelectionHide(0);
        }
        if (gameObject.transform.parent.name.Contains("Decorlvl"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.levelSelection.LevelSelectionHide(1);
                }
            }else
            UIRoot.root.levelSelection.LevelSelectionHide(1);
        }
        if (gameObject.transform.parent.name.Contains("Marketlvl"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.levelSelection.LevelSelectionHide(2);
                }
            }
            else
                UIRoot.root.levelSelection.LevelSelectionHide(2);
        }

        if (gameObject.transform.parent.name.Contains("Tasklvl"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                // During the tutorial this route checks a stored flag instead of asking
                // checkForButtonClick. PlayerPrefs.GetInt returns 0 for a missing key, so the task
                // screen stays closed until "FtueStart" is stored as 1.
                int isFTUE = PlayerPrefs.GetInt("FtueStart");
                if (isFTUE == 1)
                {
                    UITasks.instance.Show();
                }
            }
            else
                UITasks.instance.Show();
        }

        if (gameObject.transform.parent.name.Contains("MarketDecor"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name)){
                   // 0 is the market-to-decor exit; note the market's order differs from the decor
                   // group below, where 1 means level and 2 home.
                   UIRoot.root.marketData.OnMarketClose(0);
                }
            }else
                UIRoot.root.marketData.OnMarketClose(0);
        }

        if (gameObject.transform.parent.name.Contains("MarketHome"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.marketData.OnMarketClose(2);
                }
            }else
           UIRoot.root.marketData.OnMarketClose(2);
        }
        if (gameObject.transform.parent.name.Contains("MarketLevelSelection"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.marketData.OnMarketClose(1);
                }

                // Sends the analytics event once per install. A missing key reads as 0, so the
                // first tap sends it and stores 1, and later taps skip it. It runs only while the
                // tutorial is active, and it runs even when checkForButtonClick rejected the
                // click.
                int isMarketTry = PlayerPrefs.GetInt("is_Tap_On_Next_Button_Market");
                if (isMarketTry == 0)
                {
                    STORM.Server.meAnalyticsManager.instance.SetFTUE_Tap_On_Next_Button_Market_Event();
                    PlayerPrefs.SetInt("is_Tap_On_Next_Button_Market", 1);
                }
            }
            else
                UIRoot.root.marketData.OnMarketClose(1);
        }

        if (gameObject.transform.parent.name.Contains("DecorMarket"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name)){
                    // DecorMarket, DecorLevel and DecorHome pass 0, 1 and 2 to OnDecorClose, in
                    // that order.
                    UIRoot.root.uiDecore.OnDecorClose(0);
                }
            }else
                UIRoot.root.uiDecore.OnDecorClose(0);
        }
        if (gameObject.transform.parent.name.Contains("DecorLevel"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.uiDecore.OnDecorClose(1);
                }
            }
           else
            UIRoot.root.uiDecore.OnDecorClose(1);
        }
        if (gameObject.transform.parent.name.Contains("DecorHome"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.uiDecore.OnDecorClose(2);
                }
            }else
            UIRoot.root.uiDecore.OnDecorClose(2);
        }
        if (gameObject.transform.parent.name.Contains("MenuButtonRe"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                // Here checkForButtonClick gets the parent's name, not the button's own name as
                // most routes use; the Retry route below does the same.
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.transform.parent.name))
                {
                    UIRoot.root.result.ResultHide(0);
                }
            }else
                UIRoot.root.result.ResultHide(0);
        }
        if (gameObject.transform.parent.name.Contains("NextButtonRe"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
                {
                    UIRoot.root.result.ResultHide(1);
                }

                // Same once-only pattern as the market next button: a missing or 0 key sends the
                // event and stores 1, and only while the tutorial is active.
                int isNextClicked = PlayerPrefs.GetInt("is_Tap_On_Next_Button_Result_Screen");
                if (isNextClicked == 0)
                {
                    STORM.Server.meAnalyticsManager.instance.SetFTUE_Tap_On_Next_Button_Result_Screen_Event();
                    PlayerPrefs.SetInt("is_Tap_On_Next_Button_Result_Screen", 1);
                }
            }else
                UIRoot.root.result.ResultHide(1);
        }

        
        if (gameObject.transform.parent.name.Contains("RetryButtonRe"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.transform.parent.name))
                {
                    UIRoot.root.result.ResultHide(2);
                }
            }else
                UIRoot.root.result.ResultHide(2);
        }
        if (gameObject.transform.parent.name.Contains("PauseButton"))
        {
			
            // This gate tests only that the controller exists, not doneWithFTUE, so while a
            // meFTUEController is present checkForButtonClick must approve the pause even after
            // the tutorial. Pause opens unconditionally only when the controller is null.
            if (meFTUEController.getInstance != null)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.transform.parent.name)){
                    UIRoot.root.pause.Show();
                }
            }
            else
                UIRoot.root.pause.Show();
        }
    }

    public void ChestOpen()
    {
        // The chest's first child Button is made clickable before its animation plays.
        UIRoot.root.levelSelection.Chest.transform.GetChild(0).GetComponent<Button>().interactable = true;
        UIRoot.root.levelSelection.Chest.PlayAnim();
        // The chest sound plays only when the player's Sfx setting is on.
        if (meGameController.playerData.audioSettings.Sfx)
        {
			meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.ChestAppear);
        }
    }

    public void Chestclose()
    {
        // Hides the blocking image, returns both states to LevelSelection and clears chestEvent.
        UIRoot.root.levelSelection.disableImage.SetActive(false);
        meGameController.getInstance.screenstate = meGameController.ScreenState.LevelSelection;        
        meGameController.getInstance.tempScreenState = meGameController.ScreenState.LevelSelection;
        UIRoot.root.levelSelection.chestEvent = false;
    }

    public void SettingPopUpclose()
    {
        UIRoot.root.uiSettings.Hide();
    }

    public void LevelSelectionClose()
    {
        UIRoot.root.levelSelection.OnClose();
    }
    
		public void LevelSelectionIn()
		{
			// levelRoot is activated before ActiveLevels runs.
			UIRoot.root.levelSelection.levelRoot.SetActive(true);
			UIRoot.root.levelSelection.ActiveLevels();
		}
    
    /// <summary>
    /// TaskAnimOut and TaskAnimIn only forward to UITasks; TaskOutAnim in CloseButton starts the
    /// exit.
    /// </summary>
    public void TaskAnimOut()
    {
        UITasks.instance.close();
    }

    public void TaskAnimIn()
    {
        UITasks.instance.TaskScreenOpened();
    }

    public void PreLevelClose()
    {
      UIRoot.root.preLevelSelect.OnClose();  
    }
    public void PreLevelOpened()
    {
        UIRoot.root.preLevelSelect.AfterPopUp();
    }

    public void ResultClose()
    {
        UIRoot.root.result.OnClose();
    }


    /// <summary>
    /// Hides panels by parent name with no tutorial gate, unlike CloseButton. A "GeneralPopup"
    /// parent hides the UIGeneralPopUps on its own parent, so the button must sit two levels below
    /// that component. "Booster PanelRoot" contains a space and must match that exactly.
    /// </summary>
    public void GenericPopClose()
    {
        if (gameObject.transform.parent.name.Contains("GoalBoard"))
        {
            UIRoot.root.hud.GoalBoard.SetActive(false);
        }
        if (gameObject.transform.parent.name.Contains("PausePopup"))
        {
            UIRoot.root.pause.Hide();
        }
        if (gameObject.transform.parent.name.Contains("SettingPanel"))
        {
            UIRoot.root.uiSettings.Hide();
        }
        if (gameObject.transform.parent.name.Contains("ShopPopup"))
        {
            UIRoot.root.uiShop.Hide();
        }
        if (gameObject.transform.parent.name.Contains("GeneralPopup"))
        {
            gameObject.transform.parent.parent.GetComponent<UIGeneralPopUps>().Hide();
        }
        if (gameObject.transform.parent.name.Contains("Booster PanelRoot"))
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.PreLevel;
            meGameController.getInstance.tempScreenState = meGameController.ScreenState.PreLevel;
            UIRoot.root.preLevelSelect.selectedBooster_Panel.SetActive(false);
        }
        
        if (gameObject.transform.parent.name.Contains("Stats_Panel"))
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.decore;
            meGameController.getInstance.tempScreenState = meGameController.ScreenState.decore;
            // Both states become decore before DecoreItemPopOut restores the decor buttons;
            // GenericPopOpen set them to decoreStateScreen for the same parent.
            DecoreItemPopOut();
        }
        
        if (gameObject.transform.parent.name.Contains("CuisineLocked"))
        {
            UIRoot.root.worldmap.CuisineLockedPopup.SetActive(false);
            meGameController.getInstance.screenstate = meGameController.ScreenState.WorldMap;
            meGameController.getInstance.tempScreenState = meGameController.ScreenState.WorldMap;
            if (UIRoot.root.worldmap != null)
            {
                // The settings button returns only when no cuisine unlock is in progress;
                // OpenWorldPopUPEnd clears that flag.
                if (!UIRoot.root.worldmap.UnlockingCuisingFlag)
                {
                    UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(true);
                }
            }

        }
        
        if (gameObject.transform.parent.name.Contains("ComingSoon"))
        {
            UIRoot.root.worldmap.CuisineComingSoonPopup.SetActive(false);
            meGameController.getInstance.screenstate = meGameController.ScreenState.WorldMap;
            meGameController.getInstance.tempScreenState = meGameController.ScreenState.WorldMap;
            // Unlike CuisineLocked, this route shows the settings button without checking the
            // unlock flag.
            UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(true);
        }
    }

    public void HideOffer()
    {
        // Forwards the rejection of the auto machine offer to the market data.
        UIRoot.root.marketData.RejectedAutoMachineOffer();
    }

    /// <summary>
    /// Mirrors GenericPopClose. States pair as follows: CuisineLocked sets cuisineUnlockScreen here
    /// and WorldMap on close, ComingSoon sets comingSoon and WorldMap, Stats_Panel sets
    /// decoreStateScreen and decore, and Booster PanelRoot sets BoosterPanel and PreLevel.
    /// GoalBoard has only a close route. ComingSoon only sets states here, while its close also
    /// deactivates the popup.
    /// </summary>
    public void GenericPopOpen()
    {
        if (gameObject.transform.parent.name.Contains("PausePopup"))
        {
            UIRoot.root.pause.OpenPopUp();
        }
        if (gameObject.transform.parent.name.Contains("SettingPanel"))
        {
            UIRoot.root.uiSettings.OpenPopUp();
        }
        if (gameObject.transform.parent.name.Contains("ShopPopup"))
        {
            UIRoot.root.uiShop.OpenPopUp();
        }
        if (gameObject.transform.parent.name.Contains("GeneralPopup"))
        {
            gameObject.transform.parent.parent.GetComponent<UIGeneralPopUps>().OpenPopUp();
        }
        if (gameObject.transform.parent.name.Contains("CuisineLocked"))
        {
            UIRoot.root.worldmap.CuisineLockedPopup.SetActive(true);
            meGameController.getInstance.screenstate = meGameController.ScreenState.cuisineUnlockScreen;
            meGameController.getInstance.tempScreenState = meGameController.ScreenState.cuisineUnlockScreen;
        }
        if (gameObject.transform.parent.name.Contains("ComingSoon"))
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.comingSoon;
            meGameController.getInstance.tempScreenState = meGameController.ScreenState.comingSoon;
        }
        if (gameObject.transform.parent.name.Contains("Stats_Panel"))
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.decoreStateScreen;
            meGameController.getInstance.tempScreenState = meGameController.ScreenState.decoreStateScreen;
        }
        
        if (gameObject.transform.parent.name.Contains("Booster PanelRoot"))
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.BoosterPanel;
            meGameController.getInstance.tempScreenState = meGameController.ScreenState.BoosterPanel;
        }
    }

    public void WorldMapReset()
    {
        if(UIRoot.root.worldmap != null)
        {
            // WorldMapReset shows the world map's Navigation and WorldMapFocus hides it; both do
            // nothing without a world map.
            UIRoot.root.worldmap.Navigation.SetActive(true);
        }
    }
    public void WorldMapFocus()
    {
        if (UIRoot.root.worldmap != null)
        {
            UIRoot.root.worldmap.Navigation.SetActive(false);
        }
    }

    public void OpenMarket_Decore()
    {
        if (gameObject.transform.parent.name.Contains("StateUpgradeButton"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                // This route gives checkForButtonClick the parent's name, "StateUpgradeButton" or
                // a name holding it, and opens decor only on approval during the tutorial.
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.transform.parent.name))
                {
                    UIRoot.root.uiDecore.Show();
                }
            }else
            UIRoot.root.uiDecore.Show();
        }
        if (gameObject.transform.parent.name.Contains("StateUpgradeButton"))
        {
            if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
            {
                if (meFTUEController.getInstance.checkForButtonClick(gameObject.transform.parent.name))
                {
                    UIRoot.root.uiDecore.Show();
                }
            }else
            UIRoot.root.uiDecore.Show();
        }
    }


    //UI Decore State
    //-----------------
    public void DecoreItemPopOut()
    {
        // Upgrade data for the selected item is refreshed before the stats popup hides. The market
        // and level-selection buttons then show again. GenericPopClose calls this for a
        // "Stats_Panel" parent.
        UIRoot.root.uiDecore.currentSelected.setUpgradeData();
        UIRoot.root.uiDecore.StatsPopup.SetActive(false);
        UIRoot.root.uiDecore.MarketButtonAnim.gameObject.SetActive(true);
        UIRoot.root.uiDecore.LevelSelectionButtonAnim.gameObject.SetActive(true);
    }

    public void DecoreItemPopIn()
    {
    }

    public void DecoreItemPopInEnd()
    {
    }

    //-----------------
    
    //UI Market State
    //-----------------
    public void MarketItemPopOut()
    {
        // Sets FoodPop and swaps the icon for the sprite UpdateCard returns for the current
        // upgType. It then updates the details from the active card and calls meGameController's
        // Save after the card change.
        UIRoot.root.marketData.FoodIconAnim.SetBool("FoodPop", true);
        UIRoot.root.marketData.marketProperties.icon.sprite = UIRoot.root.marketData.activeCard.UpdateCard(UIRoot.root.marketData.upgType);
        UIRoot.root.marketData.UpdateDetails(UIRoot.root.marketData.activeCard);
        meGameController.getInstance.Save();
    }

    public void MarketItemPopIn()
    {
       // Turns on the second child, at index 1, of the icon's parent; the upgrade sound plays only
       // when Sfx is on.
       UIRoot.root.marketData.marketProperties.icon.transform.parent.transform.GetChild(1).gameObject.SetActive(true);
        if (meGameController.playerData.audioSettings.Sfx)
        {
			meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.MarketItemUpgrade);
        }
    }

    public void MarketItemPopInEnd()
    {
        // The upgrade button is made clickable again at the end of the pop-in; nothing in this
        // class disables it.
        UIRoot.root.marketData.marketProperties.upgradeButton.interactable = true;
    }

    //-----------------
    
    public void stopCoinAnim()
    {
      // Needs an Animator on this same GameObject; it clears that animator's "Play" flag.
      this.GetComponent<Animator>().SetBool("Play",false);
    }

    public void IAPShopButtonEnd()
    {
    }

    public void cuisineFocusIn()
    {
    }


    //RESULT STAR EFFECT
    public void resetResult_StarEffect()
    {
        // Hands the delayed return to a coroutine. If this GameObject is deactivated or destroyed
        // during the wait, Unity stops the coroutine and obj stays set.
        StartCoroutine(resetStarEffect());
    }

    IEnumerator resetStarEffect()
    {
        // WaitForSeconds uses scaled time, so while Time.timeScale is 0 the object is not
        // returned.
        yield return new WaitForSeconds(2f);
        if(obj != null)
        {
            meObjectPoolController.objectPool.PoolObject(obj);
            obj = null;
        }
    }

    public void playResult_StarEffect()
    {
        // Takes a pooled star effect by the name from resultElements and moves it to this button's
        // position; resetStarEffect returns it.
        obj = meObjectPoolController.GetObject(resultElements._StarEffectName);
        obj.transform.position = this.transform.position;
    }

    //----------------------
    
    public void PlayButtonClick()
    {
        // Plays the click through PlayAudio, not through the PlayOneShot and Sfx check that the
        // other sounds in this class use.
        meAudioController.instance.PlayAudio(meAudioController.instance.aData.buttonClick);
    }

    public void HeartPopEnd()
    {
        // Deactivates this GameObject, which also stops any coroutine on this component, including
        // a pending star-effect return.
        gameObject.SetActive(false);
    }
}
