/*
 * Renders one shop card from its GameProduct and carries out what the card offers: a store
 * purchase, a single rewarded video, or a run of videos followed by a cooldown. SetCardData lays
 * out the card, and OnEnable refreshes prices and step progress whenever it appears. Purchases and
 * ads first record this card as meIAPData's current card, then act after a 0.3 second delay.
 * adCompleteCallback grants the reward and advances the step count saved in the player data, and
 * it starts the meTimer cooldown once all steps are done. Update draws that countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

public class UIIapCard : MonoBehaviour
{
    #region Variables


    private meIAPData iapCardData;
    /// <summary>
    /// The product definition that drives the whole card: its type, store ids, rewards, prices,
    /// step count and cooldown.
    /// </summary>
    public GameProduct GP;
    public static UIIapCard instance;
    public int cardId;
/*----------------------------------------Aditional variables -----------------------------*/ 
    public Text cardName;
    public string googlePlaySpecificId2;
    public string appleStoreSpecificId2;
    public List<ProductReward> productRewards2;
    public Image cardImage2;
    public Text iapPriceValue;
    public Text slashPriceValue;
    public Text extraTagValue2;
    /*----------------------------------------Extra Fields-----------------------------*/

    public GameObject isMostPopularTagImg;
    public GameObject isComboPackTagImg;
    public GameObject isBestValueImg;
    public GameObject isforSale;
    public GameObject isAdImg;
    public GameObject PurchaseButton;
    public GameObject VideoButton;
    public GameObject CardPriceRoot;
    public GameObject comboTag;
    /// <summary>
    /// Cooldown timer for step cards. SetCardData fetches it from this GameObject, and Update reads
    /// it every frame for those cards.
    /// </summary>
    public meTimer metimer;
    /// <summary>
    /// Used as the reward text colour: coin rewards take CoinCardShadow, and gem or other rewards
    /// take GemCardShadow.
    /// </summary>
    public Color CoinCardShadow;
    public Color GemCardShadow;
    public Image CardShadow;
    public Animator CardAnim;
    public Sprite defaultSprite;
    /// <summary>
    /// One image per video step, coloured cyan when collected and white otherwise. It needs at
    /// least GP.VideoadSteps entries.
    /// </summary>
    public Image[] imageCollectedFill;
    public Text CurrentReward;
    public Text SlashReward;
    public GameObject SlashRoot;
    public Text timerVideotext;
    public int totalGemsGained;
    public bool isVideoAvailable;
    public float videoTimePercent;
    private int TotalSec;
    public Slider sliderImage;
    public GameObject VideoAvailable;
    public GameObject VideoTimer;
    // New VideoAd Related
    public GameObject VideoStepsRoot;
    /// <summary>
    /// Indexed by the int value of GP.cardDisplayType, so it needs an entry for each value in use.
    /// </summary>
    public Sprite[] CardImageTypes;
    public Image CardImage;
    #endregion

    #region Unity Calls

    void OnEnable()
    {
        if (GP.cardType == CardType.VideoAdWithSteps)
        {
            if (metimer != null)
            {
                // Timer duration and step colours are re-read each time the card is enabled, so
                // progress made while the card was hidden shows on return.
                metimer.BuildingGen_Time = GP.timerCooldown;
                videoStepFuctions();
            }

        }
        if(GP.cardType == CardType.Purchase)
        {
            // Localised store prices. A null ProductPrice means none is known, and the card falls
            // back to the text stored in GP.
            string ProductPrice = meIAPData.iapDaTa.GetProductPrice(GP.productId);
            string SlashPrice = meIAPData.iapDaTa.GetProductsSlashPrice(GP.slashProductId);
            if (!string.IsNullOrEmpty(GP.slashProductId))
            {
                // With a slash product, the fallback puts iapSlashValue in the main price and
                // iapValue in the struck-out price, matching SetCardData.
                if (ProductPrice == null)
                {
                    iapPriceValue.text = GP.iapSlashValue;
                    slashPriceValue.text = GP.iapValue;
                }
                else
                {
                    iapPriceValue.text = ProductPrice;
                    slashPriceValue.text = SlashPrice;
                }
                slashPriceValue.gameObject.SetActive(true);
            }
            else
            {
                if (ProductPrice == null)
                {
                    iapPriceValue.text = GP.iapValue;
                }
                else
                {
                    iapPriceValue.text = ProductPrice;
                }
            }
        }
    }


    public void buyproduxt()
    {
        // Without internet, the connection pop-up opens and nothing is bought. Otherwise the card
        // is stored as the current card before the purchase coroutine starts.
        if (meVideoAdController.instance.checkInternetAvailability())
        {
            AnimateCard();
            meIAPData.iapDaTa.CurrentCard = this.gameObject.GetComponent<UIIapCard>();
            StartCoroutine(BuyIt());
        }
        else
        {
            UIRoot.root.UIConnection.manualShow();
        }
    }

    public void AnimateCard()
    {
        CardAnim.SetTrigger("Pressed");
    }

    public IEnumerator BuyIt()
    {

        // Waits 0.3 seconds of scaled game time after the press animation before sending the
        // purchase request.
        yield return new WaitForSeconds(0.3f);
        LorroNix.Purchasing.PurchasingManager.Instance.BuyProductID(GP.productId);

    }
    public void SetCardData()
    {
        // Lays the card out from GP. Objects are only switched on here, never off.
        switch (GP.cardType)
        {
            case CardType.Purchase:
                PurchaseButton.SetActive(true);
                CardPriceRoot.SetActive(true);
                break;
            case CardType.VideoAd:
                VideoButton.SetActive(true);
                break;
            case CardType.VideoAdWithSteps:
                // Shows one step image per video step.
                for (int value = 0; value < GP.VideoadSteps; value++)
                {
                    imageCollectedFill[value].gameObject.SetActive(true);
                }
                // The timer comes from the card's own GameObject and is keyed by the product id.
                metimer = GetComponent<meTimer>();
                metimer.iapshopTimerInstance = GetComponent<UIIapCard>();
                if (metimer != null)
                {
                    metimer.BuildingGen_Time = GP.timerCooldown;
                    metimer.instanceID = GP.productId;
                    metimer.itemID = 10000; // for video ads
                    
                }
                videoStepFuctions();
                break;
        }
        CardImage.sprite = CardImageTypes[(int)GP.cardDisplayType];
        if (GP.isMostPopularTag)
        {
            isMostPopularTagImg.SetActive(true);
        }

        if (GP.isBestValue)
        {
            isBestValueImg.SetActive(true);
        }

        if (GP.cardType == CardType.VideoAd || GP.cardType == CardType.VideoAdWithSteps)
        {
            isAdImg.SetActive(true);
        }

        // With two or more rewards, each coin reward writes CurrentReward and each other reward
        // writes the combo tag, so among several of one kind the last one wins. For example,
        // [coins 500, gems 20] shows 500 in coin colour and "+ 20" on the combo tag.
        if (GP.productRewards.Count >= 2) // CAlculating First Two Product gifts
        {
            for (int i = 0; i < GP.productRewards.Count; i++)
            {
                if (GP.productRewards[i].rewardType == IapRewardData.COINS)
                {
                    CurrentReward.text = GP.productRewards[i].amount.ToString();
                    CurrentReward.color = CoinCardShadow;
                }
                else
                {
                    isComboPackTagImg.SetActive(true);
                    comboTag.SetActive(true);
                    comboTag.transform.GetChild(0).GetComponent<Text>().text = "+ " + GP.productRewards[i].amount.ToString();
                }
            }
        }
        else
        {
           
            // A single-reward card shows rewards[0]. The list must hold at least one reward, which
            // the later checks on rewards[0] also need.
            CurrentReward.text = GP.productRewards[0].amount.ToString();
            if (GP.productRewards[0].rewardType == IapRewardData.COINS)
            {
                CurrentReward.color = CoinCardShadow;
            }
            else
            {
                CurrentReward.color = GemCardShadow;
            }
        }
        cardName.text = GP.Cardname;
        // A slash product shows iapSlashValue as the price with iapValue struck through, and moves
        // the price text to the fixed local position (60, -196).
        if (!string.IsNullOrEmpty(GP.slashProductId))
        {
            iapPriceValue.text = GP.iapSlashValue;
            slashPriceValue.text = GP.iapValue;
            slashPriceValue.gameObject.SetActive(true);
            Vector3 temp = new Vector3(60.0f, -196.0f, 0.0f);
            iapPriceValue.GetComponent<RectTransform>().localPosition = temp;
        }
        else
        {
            iapPriceValue.text = GP.iapValue;
        }
        // A non-zero SlashAmount on the first reward shows as a percentage badge, so 30 gives "30
        // %".
        if (GP.productRewards[0].SlashAmount != 0)
        {
            SlashRoot.SetActive(true);
            SlashReward.text = GP.productRewards[0].SlashAmount.ToString() + " %";
        }
    }

    /// <summary>
    /// Syncs the step display with this product's saved step count, found through UIIAPShop's
    /// TempIapTimerIndex map into playerData.IAPShopTimerData. For example, 3 steps with a count of
    /// 2 colour two images cyan and keep the video button. A count of 3 shows the timer instead.
    /// </summary>
    private void videoStepFuctions()
    {
        VideoStepsRoot.SetActive(true);
        if (UIIAPShop.instance.TempIapTimerIndex.ContainsKey(GP.productId))
        {
            for (int i = 0; i < this.GP.VideoadSteps; i++)
            {
                if (meGameController.playerData.IAPShopTimerData[UIIAPShop.instance.TempIapTimerIndex[this.GP.productId]].TimerStepCount > i)
                {
                    imageCollectedFill[i].color = Color.cyan;
                }
                else {
                    imageCollectedFill[i].color = Color.white;
                }
            }
            // All steps are done here. A running timer keeps the timer view and refreshes its
            // remaining time, while an expired one sets the step count back to 0 and restores the
            // video button.
            if (meGameController.playerData.IAPShopTimerData[UIIAPShop.instance.TempIapTimerIndex[this.GP.productId]].TimerStepCount >= this.GP.VideoadSteps)
            {
                VideoButton.SetActive(false);
                VideoTimer.SetActive(true);
                if (metimer.checkforTimer_Start())
                {
                    metimer.CheckTime_Difference();
                }
                else
                {
                    meGameController.getInstance.setIapTimerData(UIIAPShop.instance.TempIapTimerIndex[this.GP.productId], 0);
                    VideoTimer.SetActive(false);
                    VideoButton.SetActive(true);
                    for (int i = 0; i < this.GP.VideoadSteps; i++)
                    {
                        imageCollectedFill[i].color = Color.white;
                    }
                }
            }
            else
            {
                VideoTimer.SetActive(false);
                VideoButton.SetActive(true);
            }
        }
        // Saves even when the product has no timer entry and nothing changed.
        meGameController.getInstance.Save();
    }

    public void watchvideoclick()
    {
        // The press animation is triggered at once, while the ad request waits in the coroutine.
        StartCoroutine(watchVideoClick());
        AnimateCard();
    }

    public IEnumerator watchVideoClick()
    {
        yield return new WaitForSeconds(0.3f);

        // Cards with two or more rewards do nothing here, and adCompleteCallback grants nothing
        // for them either.
        if (GP.productRewards.Count >= 2)
        {
        }
        else
        {
            if (GP.productRewards[0].rewardType == IapRewardData.COINS)
            {
                // The ad type selects the coin or gem reward path. The analytics request event is
                // sent only while AdFetching is false.
                meIAPData.iapDaTa.CurrentCard = this.gameObject.GetComponent<UIIapCard>();
                meVideoAdController.instance.ShowAds(AdsType.IAPCoinAds);
                    int curLevel = meGameController.getInstance.currentXpIndex + 1;
                    string popupType = "IAP_Screen";
                    string comapinName = "IAP_Free_coin";
                    int lastMapID = meGameController.playerData.lastlevelplayed;
                    if (meVideoAdController.instance.AdFetching == false)
                    {
                        meAnalyticsManager.instance.Set_Video_Ad_Requested_Event(curLevel, popupType, lastMapID, comapinName,meGameController.playerData.lastCuisineplayed);
                    }
            }
            else
            {
                meIAPData.iapDaTa.CurrentCard = this.gameObject.GetComponent<UIIapCard>();
                meVideoAdController.instance.ShowAds(AdsType.IAPGemAds);
               
                int curLevel = meGameController.getInstance.currentXpIndex + 1;
                string popupType = "IAP_Screen";
                string comapinName = "IAP_Free_Gems";
                int lastMapID = meGameController.playerData.lastlevelplayed;
                if (meVideoAdController.instance.AdFetching == false)
                {
                    meAnalyticsManager.instance.Set_Video_Ad_Requested_Event(curLevel, popupType, lastMapID, comapinName,meGameController.playerData.lastCuisineplayed);
                }
            }
        }
    }


    void addCoinsWatchVideo()               // watchVideo coins success
    {
        // Grants rewards[0].amount with currency code 1 here (the gem path passes 2), starting
        // from this card's world position.
        UIRoot.root.uiShop.CollectCoinNGem(GP.productRewards[0].amount, 1, transform.position, true);
        if (GP.cardType == CardType.VideoAdWithSteps)
        {
            if (UIIAPShop.instance.TempIapTimerIndex.ContainsKey(GP.productId))
            {
                // After setIapTimerData(index, 1), the stored step count is read back to colour
                // the collected steps. Reaching GP.VideoadSteps starts the cooldown and swaps the
                // video button for the timer.
                meGameController.getInstance.setIapTimerData(UIIAPShop.instance.TempIapTimerIndex[this.GP.productId], 1);
                for (int i = 0; i < meGameController.playerData.IAPShopTimerData[UIIAPShop.instance.TempIapTimerIndex[this.GP.productId]].TimerStepCount; i++)
                {
                    imageCollectedFill[i].color = Color.cyan;
                }
                if (meGameController.playerData.IAPShopTimerData[UIIAPShop.instance.TempIapTimerIndex[this.GP.productId]].TimerStepCount >= this.GP.VideoadSteps)
                {
                    metimer.StartTimer();
                    metimer.TimerFinsihed = false;
                    VideoButton.SetActive(false);
                    VideoTimer.SetActive(true);
                }
            }
        }

        // A lifetime success counter kept in player data. The milestone events below compare with
        // ==, so each one fires once, at exactly 3, 5, 10, 25 and 50, and counts above 50 fire
        // none.
        meGameController.playerData.sumVideoAdSuccess++;

        int curLevel = meGameController.getInstance.currentXpIndex + 1;
        string popupType = "IAP_Screen";
        string comapinName = "IAP_Free_Coins";
        // Both counts are sent as 0 in the watched event below.
        int video_ads_requested = 0;
        int video_ads_watched = 0;
        int lastMapID = meGameController.playerData.lastlevelplayed;

        Debug.Log(" video ad success count " + meGameController.playerData.sumVideoAdSuccess);
        if (meGameController.playerData.sumVideoAdSuccess == 3)
        {
            meAnalyticsManager.instance.Set_Video_Ads_3Plus_Event(curLevel, popupType, comapinName, lastMapID,meGameController.playerData.lastCuisineplayed);

        }
        else if (meGameController.playerData.sumVideoAdSuccess == 5)
        {
            meAnalyticsManager.instance.Set_Video_Ads_5Plus_Event(curLevel, popupType, comapinName, lastMapID,meGameController.playerData.lastCuisineplayed);

        }
        else if (meGameController.playerData.sumVideoAdSuccess == 10)
        {
            meAnalyticsManager.instance.Set_Video_Ads_10Plus_Event(curLevel, popupType, comapinName, lastMapID,meGameController.playerData.lastCuisineplayed);

        }
        else if (meGameController.playerData.sumVideoAdSuccess == 25)
        {
            meAnalyticsManager.instance.Set_Video_Ads_25Plus_Event(curLevel, popupType, comapinName, lastMapID, meGameController.playerData.lastCuisineplayed);
        }
        else if (meGameController.playerData.sumVideoAdSuccess == 50)
        {
            meAnalyticsManager.instance.Set_Video_Ads_50Plus_Event(curLevel, popupType, comapinName, lastMapID, meGameController.playerData.lastCuisineplayed);
        }


        meAnalyticsManager.instance.Set_Video_Ad_Watched_Event(curLevel, popupType, comapinName, video_ads_requested, video_ads_watched, lastMapID,meGameController.playerData.lastCuisineplayed);
    }


    /// <summary>
    /// Mirrors addCoinsWatchVideo for gem rewards, differing in the currency code 2 and the
    /// campaign name.
    /// </summary>
    void addGemsOnWatchVideo()             // watch Video Gems success
    {
        UIRoot.root.uiShop.CollectCoinNGem(GP.productRewards[0].amount, 2, transform.position, true);
        if (GP.cardType == CardType.VideoAdWithSteps)
        {
            if (UIIAPShop.instance.TempIapTimerIndex.ContainsKey(GP.productId))
            {
                meGameController.getInstance.setIapTimerData(UIIAPShop.instance.TempIapTimerIndex[this.GP.productId], 1);

                for (int i = 0; i < meGameController.playerData.IAPShopTimerData[UIIAPShop.instance.TempIapTimerIndex[this.GP.productId]].TimerStepCount; i++)
                {
                    imageCollectedFill[i].color = Color.cyan;
                }
                if (meGameController.playerData.IAPShopTimerData[UIIAPShop.instance.TempIapTimerIndex[this.GP.productId]].TimerStepCount >= this.GP.VideoadSteps)
                {
                    metimer.StartTimer();
                    metimer.TimerFinsihed = false;
                    // The gem path switches the button to the timer straight away, as the coin
                    // path does.
                    VideoButton.SetActive(false);
                    VideoTimer.SetActive(true);
                }
            }
        }

        meGameController.playerData.sumVideoAdSuccess++;

        int curLevel = meGameController.getInstance.currentXpIndex + 1;
        string popupType = "IAP_Screen";
        string comapinName = "IAP_Free_Gems";
        int video_ads_requested = 0;
        int video_ads_watched = 0;
        int lastMapID = meGameController.playerData.lastlevelplayed;

        Debug.Log(" video ad success count " + meGameController.playerData.sumVideoAdSuccess);
        if (meGameController.playerData.sumVideoAdSuccess == 3)
        {
            meAnalyticsManager.instance.Set_Video_Ads_3Plus_Event(curLevel, popupType, comapinName, lastMapID,meGameController.playerData.lastCuisineplayed);

        }
        else if (meGameController.playerData.sumVideoAdSuccess == 5)
        {
            meAnalyticsManager.instance.Set_Video_Ads_5Plus_Event(curLevel, popupType, comapinName, lastMapID, meGameController.playerData.lastCuisineplayed);

        }
        else if (meGameController.playerData.sumVideoAdSuccess == 10)
        {
            meAnalyticsManager.instance.Set_Video_Ads_10Plus_Event(curLevel, popupType, comapinName, lastMapID, meGameController.playerData.lastCuisineplayed);

        }
        else if (meGameController.playerData.sumVideoAdSuccess == 25)
        {
            meAnalyticsManager.instance.Set_Video_Ads_25Plus_Event(curLevel, popupType, comapinName, lastMapID, meGameController.playerData.lastCuisineplayed);
        }
        else if (meGameController.playerData.sumVideoAdSuccess == 50)
        {
            meAnalyticsManager.instance.Set_Video_Ads_50Plus_Event(curLevel, popupType, comapinName, lastMapID, meGameController.playerData.lastCuisineplayed);
        }


        meAnalyticsManager.instance.Set_Video_Ad_Watched_Event(curLevel, popupType, comapinName, video_ads_requested, video_ads_watched, lastMapID, meGameController.playerData.lastCuisineplayed);
    }

    void adcallBack()  //video ad falure
    {
        // Only logs; no state is rolled back when the ad fails.
        Debug.Log("UIShop video ad failed");
    }

    public void adCompleteCallback()          //video add success
    {
        // Routes by the first reward's type: coins go to addCoinsWatchVideo and anything else to
        // the gem path.
        if (GP.productRewards.Count >= 2)
        {
        }
        else
        {
            if (GP.productRewards[0].rewardType == IapRewardData.COINS)
            {
                addCoinsWatchVideo();
            }
            else
            {
                addGemsOnWatchVideo();
            }
        }
        print(GP.Cardname);
    }

    public void resetStepCollection()
    {
        // Requires an entry for GP.productId in TempIapTimerIndex, because this lookup has no
        // ContainsKey check. It sets the step count to 0, saves, and restores the video button
        // with every step image white.
        meGameController.getInstance.setIapTimerData(UIIAPShop.instance.TempIapTimerIndex[this.GP.productId], 0);
        meGameController.getInstance.Save();
        VideoTimer.SetActive(false);
        VideoButton.SetActive(true);
        for (int i = 0; i < this.GP.VideoadSteps; i++)
        {
            imageCollectedFill[i].color = Color.white;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame for step cards and reads metimer directly, so step cards must have one.
        if (GP.cardType == CardType.VideoAdWithSteps)
        {
            if (metimer.checkforTimer_Start())  // updating timer in runtime
            {
                // The percent is totalSecondsTemp * 100 / BuildingGen_Time, then divided by 100
                // for the slider. For example, 900 of a 3600 second cooldown gives 25 and a slider
                // value of 0.25.
                videoTimePercent = (float)((metimer.totalSecondsTemp * 100.0) / metimer.BuildingGen_Time);
                sliderImage.value = (videoTimePercent) / 100.0f;

                int tempHours;
                int tempMinutes;
                int tempSeconds;

                tempHours = (int)metimer.rem_hours;
                tempMinutes = (int)metimer.rem_minutes;
                tempSeconds = (int)metimer.rem_seconds;

                string tempHoursText;
                string tempMinutesText;
                string tempSecondsText;
                tempHoursText = tempHours.ToString();
                tempMinutesText = tempMinutes.ToString();
                tempSecondsText = tempSeconds.ToString();
                // Single digits get a leading zero, so 1 h 5 m 9 s shows 01:05:09; hours above 99
                // show three digits.
                if (tempHours < 10)
                {
                    tempHoursText = "0" + tempHoursText;
                }
                if (tempMinutes < 10)
                {
                    tempMinutesText = "0" + tempMinutesText;
                }
                if (tempSeconds < 10)
                {
                    tempSecondsText = "0" + tempSecondsText;
                }
                timerVideotext.text = tempHoursText + ":" + tempMinutesText + ":" + tempSecondsText;
            }
        }
    }
    #endregion
}

/// <summary>
/// Serializable holder for the image and text arrays of 1-, 2- and 3-item pack layouts, plus a sale
/// tag and its flag.
/// </summary>
[System.Serializable]
public class PackCardSpecific
{
    public Image[] setOf_2_IconsImages;
    public Image[] setOf_3_IconsImages;
    public Image[] setOf_2_CurrencyImages;
    public Image[] setOf_3_CurrencyImages;
    public Text[] setOf_2_CurrencyText;
    public Text[] setOf_3_CurrencyText;
    public GameObject saleTag;
    public bool issaleTag;
    public GameObject setOf3;
    public GameObject setOf2;
    public GameObject setOf1;
}
