/*
 * Drives a family of generic pop-ups that share one script and tell each other apart by their
 * GameObject name. OpenPopUp records a screen state for the named pop-up, and manualShow activates
 * the root and starts the open animation. ClosePopUp or NativeClosePopUp clear the screen state
 * and drive the closing animators, and GeneralPopUpHide runs Hide at the end of the back clip.
 * Hide either restores the game controller's screen state from tempScreenState or opens the IAP
 * shop when the enter button set State, so that button must be pressed before the hide for the
 * shop to open.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGeneralPopUps : meUI.UIMonoProperty
{

    #region Variables
    /// <summary>
    /// Its GenericPopUp bool is set true by manualShow and false by NativeClosePopUp.
    /// </summary>
    public Animator popupAnim;
    public Animator closeAnim;
    public Animator EnterButton;                                //Anim component of Enter button

    /// <summary>
    /// 0 means nothing is pending; enterButton sets 1 for the coin pop-up and 2 for the gem pop-up,
    /// and Hide consumes the value and resets it to 0.
    /// </summary>
    public int State;                                           //state of the popups,used in in multi step popups
    /// <summary>
    /// Filled by UpdateXPLevelUp. Both overloads skip a null field, so pop-ups that show no reward
    /// can leave this and levelUpGems unassigned.
    /// </summary>
    public Text levelUpCoins;
    public Text levelUpGems;

    public Text LableText;
    public Image Cuisine1Image;
    public Image Cuisine2Image;
    #endregion

    #region UnityCalls
    public override void Show()
    {
        base.Show();
    }


    public override void Hide()
    {
        // The base hide runs first. The branches below then choose where the screen state returns.
        base.Hide();

        //Shop
        if (State == 1)
        {
            // Shop tab 0 opens for State 1 and tab 1 for State 2. Resetting State keeps a later
            // plain close from reopening the shop.
            UIIAPShop.instance.manualShow(0);

            State = 0;
        }
        else if (State == 2)
        {
            UIIAPShop.instance.manualShow(1);

            State = 0;
        }
        else if (this.gameObject.name == "NoCoinsPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
        }
        else if (this.gameObject.name == "NoDiamondPopUpRoot")
        {
            // The gem pop-up returns to the auto-machine offer instead of the market when that
            // offer's OpenPopUp left its marker set. For example, temp=Market with
            // forMarket=AutoMachineOffer restores AutoMachineOffer.
            if (meGameController.getInstance.tempScreenState == meGameController.ScreenState.Market && meGameController.getInstance.tempScreenStateForMarket == meGameController.ScreenState.AutoMachineOffer)
            {
                meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenStateForMarket;
            } else
            {
                meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
            }
            if (meGameController.getInstance.gameState == meGameController.GameState.Playing)
            {
                // During play, closing this pop-up also calls setTimeState(1); no other branch
                // here makes that call.
                meGameController.getInstance.setTimeState(1);
            }
        }
        else if (this.gameObject.name == "UILevelUPRoot")
        {
            meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
            // Both level-up pop-ups let the customer controller show its pending result. On the
            // world map they also turn the settings button back on, which manualShow had turned
            // off.
            meCustomerController.instance.showResultAfterXPLevelUp();

            if (UIRoot.root.worldmap != null)
            {
                UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(true);
            }
        }
        else if (this.gameObject.name == "UILevelUP_unlockCuisineRoot")
        {
            meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
            meCustomerController.instance.showResultAfterXPLevelUp();

            if (UIRoot.root.worldmap != null)
            {
                UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(true);
            }
        }
        else if (this.gameObject.name == "NoAdsPopUpRoot")
        {
            // When the shop root is still active underneath, the state goes back to Shop rather
            // than to tempScreenState.
            if (UIRoot.root.uiShop.root.activeSelf)
            {
                meGameController.getInstance.screenstate = meGameController.ScreenState.Shop;
            } else
            {
                meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
            }
        }
        else if (this.gameObject.name == "OfferPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
        }
        else if (this.gameObject.name == "ConnectionPopUpRoot")
        {
            if (UIRoot.root.uiShop.root.activeSelf)
            {
                meGameController.getInstance.screenstate = meGameController.ScreenState.Shop;
            } else
            {
                meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
            }
        }
        else if (this.gameObject.name == "QuitPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
        }
        else if (this.gameObject.name == "FeedBackPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
        }
        else if(this.gameObject.name == "StateInfoPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
        }
        else if (this.gameObject.name == "AutoMachineOfferPopUp")
        {
            meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
            // Clearing the market marker stops a later gem pop-up close from returning to this
            // offer.
            meGameController.getInstance.tempScreenStateForMarket = meGameController.ScreenState.none;
        }

        // Deactivation happens after every branch, including for names that match none of them.
        this.gameObject.SetActive(false);
    }
    #endregion

    #region UserFunctions
    void Start()
    {
    }

    void Update()
    {
    }


    public void GeneralPopUpHide()
    {
        //called when the popUp is closed, at the End of Back Clip

        Hide();
    }

    /// <summary>
    /// Plays the button press, then acts by pop-up name. The coin and gem pop-ups only set State,
    /// so the shop opens when Hide runs. The level-up pop-ups claim the XP reward, and the
    /// auto-machine offer closes through ClosePopUp; other names only animate.
    /// </summary>
    public void enterButton()
    {
        EnterButton.SetTrigger("Clicked");
        if (this.gameObject.name == "NoCoinsPopUpRoot")
        {
            //Open Shop
            State = 1;
        }
        else if (this.gameObject.name == "NoDiamondPopUpRoot")
        {
            //Open Shop
            State = 2;
        }
        else if (this.gameObject.name == "UILevelUPRoot" || this.gameObject.name == "UILevelUP_unlockCuisineRoot")
        {
            meGameController.getInstance.RewardXP();
        }
        else if (this.gameObject.name == "AutoMachineOfferPopUp")
        {
            ClosePopUp();
        }
    }

    /// <summary>
    /// Sets RateUsStatus to 1 after opening the store page. RateUsNever stores 2, and RateUsLater
    /// leaves the status as it was.
    /// </summary>
    public void RateUsNow()
    {
        NativeClosePopUp();
        Application.OpenURL("market://details?id=com.example.kitchengame");
        meGameController.playerData.RateUsStatus = 1;
    }

    public  void RateUsLater()
    {
        NativeClosePopUp();
    }

    public void RateUsNever()
    {
        NativeClosePopUp();
        meGameController.playerData.RateUsStatus = 2;
    }

    /// <summary>
    /// Only fires the enter button's Clicked trigger, with no State or screen state change.
    /// </summary>
    public  void bundleFailedOk()
    {
        EnterButton.SetTrigger("Clicked");
    }

    /// <summary>
    /// Checks the first game offer against the player's currency, gems before coins, so a player
    /// short of both sees the gem pop-up. The comparisons are strict, so holding exactly the cost
    /// is enough: a cost of 50 gems with 50 held moves on to the coin check.
    /// </summary>
    public void OfferAccepted()
    {
        if (UIRoot.root.marketData.gameOffers[0].purchaseCost._gems > meGameController.playerData.playerCurrencyStack._gems)
        {
            UIRoot.root.OpenNoGems_PopUp();
        }
        else if (UIRoot.root.marketData.gameOffers[0].purchaseCost._coins > meGameController.playerData.playerCurrencyStack._coins)
        {
            UIRoot.root.OpenNoCoins_PopUp();
        }
        else
        {
            UIRoot.root.marketData.PurchasedAMFromPopup();
        }
    }

    /// <summary>
    /// Sets the controller's screen state for this pop-up's name. A name not listed leaves the
    /// state unchanged.
    /// </summary>
    public void OpenPopUp()
    {
        if (this.gameObject.name == "NoCoinsPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.NoCoins;
        }
        else if (this.gameObject.name == "NoDiamondPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.NoJem;
        }
        else if (this.gameObject.name == "UILevelUPRoot")
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.LevelUp;
        }
        else if (this.gameObject.name == "UILevelUP_unlockCuisineRoot")
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.cuisineLevelUp;
        }
        else if (this.gameObject.name == "NoAdsPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.NoAds;
        }
        else if (this.gameObject.name == "OfferPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.Offer;
        }
        else if (this.gameObject.name == "ConnectionPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.noNet;
        }
        else if (this.gameObject.name == "QuitPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.Quit;
        }
        else if (this.gameObject.name == "FeedBackPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.FeedBack;
        }
        else if (this.gameObject.name == "StateInfoPopUpRoot")
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.Info;
        }
        else if (this.gameObject.name == "AutoMachineOfferPopUp")
        {
            meGameController.getInstance.screenstate = meGameController.ScreenState.AutoMachineOffer;
            // Remembered so that a gem pop-up opened from this offer returns here when closed;
            // Hide of this pop-up clears it again.
            meGameController.getInstance.tempScreenStateForMarket = meGameController.ScreenState.AutoMachineOffer;
        }
    }

    public void manualShow()
    {
        Debug.Log("UIGeneral popup manual show " );
        // manualShow sets the screen state to none itself and does not call OpenPopUp.
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        this.root.SetActive(true);
        popupAnim.SetBool("GenericPopUp", true);
        // For both level-up pop-ups, the FTUE level-up event plays and, on the world map, the
        // settings button is hidden until Hide shows it again. With no FTUE controller, neither of
        // these happens.
        if (this.gameObject.name == "UILevelUPRoot" || this.gameObject.name == "UILevelUP_unlockCuisineRoot")
        {
            if (meFTUEController.getInstance != null)
            {
                meFTUEController.getInstance.PlayXpLevelUpEvent();
                // level up tuotrial
                if (UIRoot.root.worldmap != null)
                {
                    UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Both close methods clear the screen state. This one drives closeAnim, while NativeClosePopUp
    /// drops popupAnim's GenericPopUp bool.
    /// </summary>
    public void ClosePopUp()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        closeAnim.SetTrigger("Clicked");
    }

    /// <summary>
    /// Close Pop up without playing sound;
    /// </summary>
    public void NativeClosePopUp()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        popupAnim.SetBool("GenericPopUp", false);
    }


    public void QuitGame()
    {
        // Application.Quit has no effect when running inside the Unity editor.
        Application.Quit();
    }

    /// <summary>
    /// for updating xp random values
    /// </summary>
    /// <param name="coinsEarned"></param>
    /// <param name="gemsEarned"></param>
    public void UpdateXPLevelUp(int coinsEarned, int gemsEarned)
    {
        if (levelUpCoins != null)
        {
            // Concatenating with string.Empty turns the int into its decimal text, so 120 gives
            // "120".
            levelUpCoins.text = string.Empty + coinsEarned;
        }
        if (levelUpGems != null)
        {
            levelUpGems.text = string.Empty + gemsEarned;
        }
    }

    /// <summary>
    /// for updating xp random values
    /// </summary>
    /// <param name="xplevel"></param>
    /// <param name="coinsEarned"></param>
    /// <param name="gemsEarned"></param>
    public void UpdateXPLevelUp(int xplevel, int coinsEarned, int gemsEarned)
    {
        // xplevel is not read, so this overload writes the same two texts as the one above.
        if (levelUpCoins != null)
        {
            levelUpCoins.text = string.Empty + coinsEarned;
        }
        if (levelUpGems != null)
        {
            levelUpGems.text = string.Empty + gemsEarned;
        }
    }


    #endregion
}
