/*
 * Builds and runs the in-app purchase shop popup, which has a coins tab and a gems tab. The first
 * manualShow schedules Initialize. Initialize merges the saved per-product timer steps with the
 * current product catalogue, creates cards for each Forsale product, fills in store prices and
 * passes the cards to sortCards to be ordered and parented. toggleTabs switches which panel and
 * tab animations are active, and Hide restores screenstate from the temporary screen state kept on
 * meGameController. CollectCoinNGem plays fly-to-counter effects while crediting currency and
 * saving.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIIAPShop : UIBaseProperty
{
    /// <summary>
    /// Set in Awake, so it refers to the last UIIAPShop that woke.
    /// </summary>
    public static UIIAPShop instance;

    public string ID;
    public string itemId;
    private string productTitle;
    private string productDescription;
    private string productPrice;

    public GameObject CoinPanel, GemPanel;
    public Text name; // state indicator cols <-> gem
    public Animator shopCloseAnim, shopCoinButtonAnim, shopGemButtonAnim, shopCoinIconAnim, shopGemIconAnim, ShopAnim;

    /// <summary>
    /// Tab last passed to toggleTabs, where 0 is coins and 1 is gems; startScale reads it to pick
    /// which tab button to enlarge.
    /// </summary>
    public int state_;

    public List<UIIapCard> IAPCards = new List<UIIapCard>();
    public IAPCARDS IAPTypeCards;
    public GameObject IAPContent;
    public UIIapCard uiIapCard;

    /// <summary>
    /// Maps each product ID to its position in playerData.IAPShopTimerData and is filled once by
    /// Initialize; Awake replaces this initializer with a fresh dictionary.
    /// </summary>
    public Dictionary<string, int> TempIapTimerIndex=new Dictionary<string, int>();
    public List<ShopTimerData> TempIapTimerData;
    /// <summary>
    /// Records whether Initialize has already been scheduled. It stops a second open from creating
    /// every card again and from re-adding keys to TempIapTimerIndex, where Dictionary.Add would
    /// throw on a repeated ID.
    /// </summary>
    private bool firsttime;
    void Awake()
    {
        state_ = 0;
        instance = this;
        TempIapTimerIndex = new Dictionary<string, int>();
        TempIapTimerData = new List<ShopTimerData>();
        firsttime = false;
    }

    void Start()
    {
    }

    public override void Show()
    {
        base.Show();
    }


    public void Initialize()
    {
        // With a user ID, the saved timer list is rebuilt against the current catalogue; without
        // one, the saved list is only indexed as it stands.
        if (meGameController.playerData.userID != string.Empty)
        {
            // shop timers
            for (int i = 0; i < meIAPData.iapDaTa.allProduct.products.Count; i++)
            {
                // Every catalogue product starts with a zero step count, so products new to this
                // player still get an entry.
                ShopTimerData Td= new ShopTimerData();
                Td.ID=meIAPData.iapDaTa.allProduct.products[i].productId;
                Td.TimerStepCount = 0;
                TempIapTimerData.Add(Td);
            }
            // Saved step counts are copied onto entries with the same product ID, and saved
            // entries whose ID is no longer in the catalogue disappear when the saved list is
            // replaced below. Example: products A, B, C with saved B=3 and D=5 give A=0, B=3, C=0.
            for (int i = 0; i < meGameController.playerData.IAPShopTimerData.Count; i++)
            {
                for (int j = 0; j < TempIapTimerData.Count; j++)
                {
                    if (TempIapTimerData[j].ID == meGameController.playerData.IAPShopTimerData[i].ID)
                    {
                        // The element is copied out, changed and stored back, so the update
                        // reaches the list even when ShopTimerData is a value type.
                        ShopTimerData sTD = TempIapTimerData[j];
                        sTD.TimerStepCount = meGameController.playerData.IAPShopTimerData[i].TimerStepCount;
                        TempIapTimerData[j] = sTD;

                    }
                }
            }
            meGameController.playerData.IAPShopTimerData.Clear();
            for (int i = 0; i < TempIapTimerData.Count; i++)
            {
                meGameController.playerData.IAPShopTimerData.Add(TempIapTimerData[i]);
                // Index i is the position the entry was just added at in IAPShopTimerData; a
                // product ID listed twice in the catalogue would make Add throw.
                TempIapTimerIndex.Add(TempIapTimerData[i].ID, i);
            }
            meGameController.getInstance.Save();
        }
        else
        {
            for (int i = 0; i < meGameController.playerData.IAPShopTimerData.Count; i++)
            {
                // A repeated ID in the saved list would make Add throw here as well.
                TempIapTimerIndex.Add(meGameController.playerData.IAPShopTimerData[i].ID, i);
            }
        }


        // Only products tagged Forsale get cards; every other tag falls to the default case and is
        // skipped.
        for (int i = 0; i < meIAPData.iapDaTa.allProduct.products.Count; i++)
        {
            var a = meIAPData.iapDaTa.allProduct.products[i].cardTag;

            switch (a)
            {   

                case CardTag.Forsale:

                    // A product with two or more rewards gets one card per reward, and all of them
                    // share the same product data. The card for the first reward goes to the coin
                    // tab and each further card to the gem tab.
                    if (meIAPData.iapDaTa.allProduct.products[i].productRewards.Count >= 2)
                    {
                        for (int j = 0; j < meIAPData.iapDaTa.allProduct.products[i].productRewards.Count; j++)
                        {
                            // Cards are created without a parent; sortCards parents, resets and
                            // activates them afterwards.
                            var p = Instantiate(IAPContent);
                            p.name = "IAPCoinCombo" + j;
                            var y = p.GetComponent<UIIapCard>();

                            if (j == 0)
                            {
                                IAPTypeCards.IAPCoins.Add(y);
                            }
                            else
                            {
                                IAPTypeCards.IAPGems.Add(y);
                            }
                            y.GP = meIAPData.iapDaTa.allProduct.products[i];

                            if (y.GP.cardType == CardType.Purchase)
                            {
                                // Price and slash price are looked up by their own product IDs.
                                // Only non-null results overwrite the values already on the
                                // product, so the configured values stay when the store returns
                                // nothing.
                                var price = meIAPData.iapDaTa.GetProductPrice(y.GP.productId);
                                var slash = meIAPData.iapDaTa.GetProductsSlashPrice(y.GP.slashProductId);
                                if (price != null)
                                    y.GP.iapValue = price;

                                if (slash != null)
                                    y.GP.iapSlashValue = slash;
                            }
                        }
                    }

                    else if (meIAPData.iapDaTa.allProduct.products[i].productRewards[0].rewardType == IapRewardData.COINS)
                    {
                        // A single-reward product is placed by the type of its first reward: COINS
                        // goes to the coin tab and any other type to the gem tab. A product with
                        // no rewards at all fails on the index 0 read above.
                        var p = Instantiate(IAPContent);
                        p.name = "IAPCoin" + i;
                        var y = p.GetComponent<UIIapCard>();
                        IAPTypeCards.IAPCoins.Add(y);
                        y.GP = meIAPData.iapDaTa.allProduct.products[i];

                        if (y.GP.cardType == CardType.Purchase)
                        {
                            var price = meIAPData.iapDaTa.GetProductPrice(y.GP.productId);
                            var slash = meIAPData.iapDaTa.GetProductsSlashPrice(y.GP.slashProductId);
                            if (price != null)
                                y.GP.iapValue = price;

                            if (slash != null)
                                y.GP.iapSlashValue = slash;
                        }
                    }
                    else
                    {
                        var p = Instantiate(IAPContent);
                        p.name = "IAPgem" + i;
                        var y = p.GetComponent<UIIapCard>();
                        IAPTypeCards.IAPGems.Add(y);
                        y.GP = meIAPData.iapDaTa.allProduct.products[i];

                        if (y.GP.cardType == CardType.Purchase)
                        {
                            var price = meIAPData.iapDaTa.GetProductPrice(y.GP.productId);
                            var slash = meIAPData.iapDaTa.GetProductsSlashPrice(y.GP.slashProductId);
                            if (price != null)
                                y.GP.iapValue = price;

                            if (slash != null)
                                y.GP.iapSlashValue = slash;
                        }
                    }
                    break;


                default:
                    break;
            }
        }

        // Runs once after every card has been created, so each list is sorted and laid out in one
        // pass.
        sortCards();

    }

    /// <summary>
    /// Orders each tab's cards by ascending cardPriority; the first card goes under the panel root
    /// and the rest under the grid root. Example: priorities 3, 1, 2 sort to 1, 2, 3, so the
    /// priority-1 card sits alone in the panel root. OrderBy is stable, so cards with equal
    /// priority keep their creation order.
    /// </summary>
    void sortCards()
    {
        IAPTypeCards.IAPGems = IAPTypeCards.IAPGems.OrderBy(UIIapCard => UIIapCard.GP.cardPriority).ToList<UIIapCard>();

        IAPTypeCards.IAPCoins = IAPTypeCards.IAPCoins.OrderBy(UIIapCard => UIIapCard.GP.cardPriority).ToList<UIIapCard>();

        for (int i = 0; i < IAPTypeCards.IAPGems.Count; i++)
        {
            if (i == 0)
            {
                IAPTypeCards.IAPGems[i].gameObject.transform.SetParent(IAPTypeCards.IAPGemPanelRoot.transform);
            }
            else
            {
                IAPTypeCards.IAPGems[i].gameObject.transform.SetParent(IAPTypeCards.IAPGemGridRoot.transform);
            }
            // SetParent keeps the world transform by default, so scale and local position are
            // reset to fit the new parent.
            IAPTypeCards.IAPGems[i].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            IAPTypeCards.IAPGems[i].gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
            IAPTypeCards.IAPGems[i].gameObject.SetActive(true);
            IAPTypeCards.IAPGems[i].SetCardData();
            IAPTypeCards.IAPGems[i].CardShadow.color = IAPTypeCards.IAPGems[i].GemCardShadow;
        }

        for (int i = 0; i < IAPTypeCards.IAPCoins.Count; i++)
        {
            if (i == 0)
            {
                IAPTypeCards.IAPCoins[i].gameObject.transform.SetParent(IAPTypeCards.IAPCoinPanelRoot.transform);
            }
            else
            {
                IAPTypeCards.IAPCoins[i].gameObject.transform.SetParent(IAPTypeCards.IAPCoinGridRoot.transform);
            }
            IAPTypeCards.IAPCoins[i].gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
            IAPTypeCards.IAPCoins[i].gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
            IAPTypeCards.IAPCoins[i].gameObject.SetActive(true);
            IAPTypeCards.IAPCoins[i].SetCardData();
            IAPTypeCards.IAPCoins[i].CardShadow.color = IAPTypeCards.IAPCoins[i].CoinCardShadow;
        }

    }



    // open // close
    public void OpenPopUp()
    {
        if (UITasks.instance.root.activeSelf)
            UITasks.instance.close();
        meGameController.getInstance.screenstate = meGameController.ScreenState.Shop;

    }

    #region "manual show | show | hide"
    /// <summary>
    /// Opens the shop on the given tab, where 0 is coins and 1 is gems. While the tutorial is
    /// unfinished, the shop opens only if meFTUEController accepts a click on this object's name;
    /// otherwise nothing opens, but the click sound below still plays.
    /// </summary>
    public void manualShow(int temp)
    {
        if (meFTUEController.getInstance != null && !meFTUEController.getInstance.doneWithFTUE)
        {
            if (meFTUEController.getInstance.checkForButtonClick(gameObject.name))
            {
                // Screen state is read before it is reset to none below, so the analytics event
                // records where the shop was entered from; the level reported is currentXpIndex +
                // 1.
                string j = meGameController.getInstance.screenstate.ToString();
                int i = meGameController.instance.currentXpIndex + 1;
                meAnalyticsManager.instance.Set_Entred_Shop(i,meGameController.playerData.playerCurrencyStack._coins,meGameController.playerData.playerCurrencyStack._gems, j, meGameController.playerData.userID);
                root.SetActive(true);
                if (!firsttime)
                {
                    // Initialize is scheduled through Invoke rather than called inline, and only
                    // on the first open.
                    Invoke("Initialize", 0f);
                    firsttime = true;
                }
                UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
                toggleTabs(temp);
                ShopAnim.SetBool("GenericPopUp", true);

                if (UITasks.instance.root.activeSelf)
                    UITasks.instance.close();

                meGameController.getInstance.screenstate = meGameController.ScreenState.none;
            }
        }
        else
        {
            root.SetActive(true);
            if (!firsttime)
            {
                Invoke("Initialize", 0f);
                firsttime = true;
            }
            UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(false);
            toggleTabs(temp);
            ShopAnim.SetBool("GenericPopUp", true);
          
            meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        }

        if (meGameController.playerData.audioSettings.Sfx)
        {
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
        }
    }

    /// <summary>
    /// Restores game time if a level is being played. The settings button is shown again only over
    /// the world map with no pending screen. screenstate is then taken back from the temporary
    /// state kept on meGameController.
    /// </summary>
    public override void Hide()
    {
        base.Hide();

        if (meGameController.getInstance.gameState == meGameController.GameState.Playing)
        {
            meGameController.getInstance.setTimeState(1);
        }

        if (UIRoot.root.worldmap != null && UIRoot.root.worldmap.root.activeSelf && meGameController.getInstance.tempScreenState==meGameController.ScreenState.none)
        {
            UIRoot.root.uiSettings.SettingButtonAnim.gameObject.SetActive(true);
        }

        // When the shop was entered from the Market and the Market's own saved state is
        // AutoMachineOffer, the shop returns to the offer rather than to the Market.
        if (meGameController.getInstance.tempScreenState == meGameController.ScreenState.Market && meGameController.getInstance.tempScreenStateForMarket == meGameController.ScreenState.AutoMachineOffer)
        {
            meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenStateForMarket;
        }
        else
        {
            meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
        }
    }

    /// <summary>
    /// Logs the exit and clears screenstate, then only triggers the close animation; Hide is not
    /// called here.
    /// </summary>
    public void closeButton()
    {
        string j = meGameController.getInstance.screenstate.ToString();
        int i = meGameController.instance.currentXpIndex + 1;
        meAnalyticsManager.instance.Set_Exit_Shop(i,meGameController.playerData.playerCurrencyStack._coins,meGameController.playerData.playerCurrencyStack._gems,meGameController.playerData.userID);
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        shopCloseAnim.SetTrigger("Clicked");
    }

    /// <summary>
    /// Plays a currency effect from StartPosition toward the matching counter and credits the
    /// amount. type 1 is coins and type 2 is gems; any other value only saves.
    /// </summary>
    public void CollectCoinNGem(int amountToCollect, int type, Vector3 StartPosition, bool addcurrency)
    {
        print("..................." + StartPosition);
        switch (type)
        {
            case 1:
                var coin = welmeVanController.PlayEffects("ME2_FX_Coin", StartPosition);
                // Each effect is deactivated, given its target, speed and move flag, then
                // reactivated before Init, so it starts with these values already set.
                coin.SetActive(false);
                var aaa = coin.GetComponent<meStarCollection>();
                aaa._target = meUIReferences.instance.commomCoin_Anim.gameObject;
                aaa.speed = 1f;
                aaa.StartVFXMove = true;
                coin.SetActive(true);
                aaa.Init();

                GameObject vfx = welmeVanController.PlayEffects("Star_Collection_VFX", StartPosition);
                vfx.SetActive(false);

                var abc = vfx.GetComponent<meStarCollection>();
                abc._target = meUIReferences.instance.commomCoin_Anim.gameObject;
                abc.speed = 1f;
                abc.StartVFXMove = true;
                vfx.SetActive(true);
                abc.Init();

                // These fields tell meUIReferences how many coins are flying toward the counter.
                meUIReferences.instance.collecting = true;
                meUIReferences.instance.Coinstocollect = amountToCollect;

                // addcurrency is only checked for coins; the gem case always adds to both the
                // balance and the total earned.
                if (addcurrency)
                {
                    meGameController.playerData.playerCurrencyStack._coins = meGameController.playerData.playerCurrencyStack._coins + amountToCollect;
                    meGameController.playerData.playerCurrencyStack._coinsTotalEarned = meGameController.playerData.playerCurrencyStack._coinsTotalEarned + amountToCollect;
                }
                meGameController.getInstance.Save();

                break;

            case 2:
                vfx = welmeVanController.PlayEffects("Gem_Collection_VFX", StartPosition);
                vfx.SetActive(false);

                var gem = vfx.GetComponent<meStarCollection>();
                gem._target = meUIReferences.instance.commonGem_Anim.gameObject;
                gem.speed = 1f;
                gem.StartVFXMove = true;
                vfx.SetActive(true);

                gem.Init();

                meUIReferences.instance.collectingGem = true;
                meUIReferences.instance.Gemstocollect = amountToCollect;

                meGameController.playerData.playerCurrencyStack._gems = meGameController.playerData.playerCurrencyStack._gems + amountToCollect;
                meGameController.playerData.playerCurrencyStack._gemsTotalEarned = meGameController.playerData.playerCurrencyStack._gemsTotalEarned + amountToCollect;
                break;
        }
        meGameController.getInstance.Save();
    }

    #endregion

    #region tabs anims

    /// <summary>
    /// A state other than 0 or 1 is still stored in state_ but changes no tab or panel.
    /// </summary>
    public void toggleTabs(int state)
    {
        state_ = state;
        switch (state)
        {
            case 0:
                shopCoinButtonAnim.SetInteger("Clickedstate", 1);
                shopGemButtonAnim.SetInteger("Clickedstate", 0);
                shopCoinIconAnim.SetBool("Anim", true);
                shopGemIconAnim.SetBool("Anim", false);
                name.text = "Coins";
                GemPanel.SetActive(false);
                CoinPanel.SetActive(true);
                break;
            case 1:
                shopGemButtonAnim.SetInteger("Clickedstate", 1);
                shopCoinButtonAnim.SetInteger("Clickedstate", 0);
                shopCoinIconAnim.SetBool("Anim", false);
                shopGemIconAnim.SetBool("Anim", true);
                name.text = "Gems";
                GemPanel.SetActive(true);
                CoinPanel.SetActive(false);
                break;
            default:
                break;
        }
    }

    public void scalebuttons()
    {
        StartCoroutine(startScale());
    }

    /// <summary>
    /// Waits half a second, then enlarges the selected tab's button to 1.15 scale; nothing here
    /// sets it back to 1.
    /// </summary>
    IEnumerator startScale()
    {
        yield return new WaitForSeconds(0.5f);
        Vector3 locScaleUP = new Vector3(1.15f, 1.15f, 1.15f);
        switch (state_)
        {
            case 0:
                shopCoinButtonAnim.gameObject.transform.localScale = locScaleUP;
                break;
            case 1:
                shopGemButtonAnim.gameObject.transform.localScale = locScaleUP;
                break;
        }
    }

    #endregion

    /// <summary>
    /// Adds 10000 coins and 50 gems directly, refreshes the counters and saves, without touching
    /// the total-earned counters.
    /// </summary>
    public void AddMoney_Hack()
    {
        meGameController.playerData.playerCurrencyStack._coins += 10000;
        meGameController.playerData.playerCurrencyStack._gems += 50;
        UIRoot.root.UpdateCoinsNGems();
        meGameController.getInstance.Save();
    }
}
