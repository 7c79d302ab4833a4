/*
 * Runs the shop popup. Show plays a click sound, refreshes the gems-for-video section, applies
 * remote reward amounts, and shows progress toward a five-step gem collection as tinted images and
 * an "n/5" label. Once the count reaches five, a meTimer on animatorRoot gates the next round; its
 * duration comes from a remote value or a fallback, and the collection resets once the timer is no
 * longer running. CollectCoinNGem spawns effects that fly to the shared coin or gem counter and
 * hands the amount over to meUIReferences.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIShop : UIBaseProperty
{
    public Button coinsOnVideoButton;
    public Button gemsOnVideoButton;
    public Image[] imageGemsCollectedFill;
    public Text coinReward;
    public Text gemsReward;
    public Text gemsCountText;
    public Text timerVideotext;

    /// <summary>
    /// Copied from the saved collection count in Start and not updated again in this class.
    /// </summary>
    public int totalGemsGained;

    /// <summary>
    /// Assigned in Awake, so each newly awakened instance replaces the previous reference.
    /// </summary>
    public static UIShop uiShop;

    public bool isVideoAvailable;

    public float videoTimePercent;
    private int TotalSec;
    public Slider sliderImage;
    public GameObject gemsVideoAvailable;
    public GameObject gemsVideoTimer;
    public meTimer metimer;
    private VideoStates vidState;
    public Animator shopCloseAnim;
    public Animator ShopAnim;

    private void Awake()
    {
        uiShop = this;
    }

    private void Start()
    {
        vidState = VideoStates.none;
        totalGemsGained = meGameController.playerData.currentShopGemsCollectionCount;
        // checkGemsAvalability fetches the timer again, so Show does not depend on this
        // assignment.
        metimer = animatorRoot.GetComponent<meTimer>();
    }

    private void adcallBack()
    {
    }

    public void adCompleteCallback()
    {
    }

    public override void Show()
    {
        // The click sound only plays when Sfx is enabled.
        if (meGameController.playerData.audioSettings.Sfx)
        {
            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.buttonClick);
        }
        Debug.Log("Shop Video Register");
        Debug.Log("show popup");
        base.Show();
        // Order matters. checkGemsAvalability may reset the count and whiten every fill image
        // before the loop below tints the collected ones cyan. The remote reward check runs
        // afterward, so a positive remote gem amount overrides the "1" written there.
        checkGemsAvalability();
        checkShopRewardFromFirebaseRemote();
        ShopAnim.SetBool("GenericPopUp", value: true);
        meGameController.getInstance.screenstate = meGameController.ScreenState.none;
        gemsCountText.text = meGameController.playerData.currentShopGemsCollectionCount + "/5";
        // The loop indexes imageGemsCollectedFill by the saved count, so the array needs at least
        // that many elements; a count of 3 tints indexes 0 to 2.
        for (int i = 0; i < meGameController.playerData.currentShopGemsCollectionCount; i++)
        {
            imageGemsCollectedFill[i].color = Color.cyan;
        }
        // At exactly five, the timer is started only if it is not already running, and the section
        // switches to the countdown view.
        if (meGameController.playerData.currentShopGemsCollectionCount == 5)
        {
            if (!metimer.checkforTimer_Start())
            {
                metimer.StartTimer();
                metimer.TimerFinsihed = false;
            }
            gemsVideoAvailable.SetActive(value: false);
            gemsVideoTimer.SetActive(value: true);
        }
    }

    public override void Hide()
    {
        Debug.Log("Shop Video UnRegistered");
        if (meGameController.getInstance.gameState == meGameController.GameState.Playing)
        {
            // Time is resumed (state 1) only when closing back into gameplay.
            meGameController.getInstance.setTimeState(1);
        }
        // Restores the screen that the opener recorded in tempScreenState.
        meGameController.getInstance.screenstate = meGameController.getInstance.tempScreenState;
        base.Hide();
    }

    public void OpenPopUp()
    {
        meGameController.getInstance.screenstate = meGameController.ScreenState.Shop;
    }

    private void checkGemsAvalability()
    {
        metimer = animatorRoot.GetComponent<meTimer>();
        if (metimer != null)
        {
            // A positive remote value sets the timer length; otherwise the fallback of 14400 is
            // used.
            if (meFireRemote.meFireremote.shopGemsVideoTimer > 0f)
            {
                metimer.BuildingGen_Time = meFireRemote.meFireremote.shopGemsVideoTimer;
                Debug.Log("metimer.BuildingGen_Time:" + metimer.BuildingGen_Time);
            }
            else
            {
                metimer.BuildingGen_Time = 14400f;
                Debug.Log("metimer.BuildingGen_Time1:" + metimer.BuildingGen_Time);
            }
            metimer.instanceID = "10";
            metimer.itemID = 10;
        }
        // At five or more with the timer still running, the remaining time is updated. If the
        // timer is not running, the count is cleared to 0 and the section returns to the available
        // state. Below five, the same visuals are applied but the count is kept.
        if (meGameController.playerData.currentShopGemsCollectionCount >= 5)
        {
            gemsVideoAvailable.SetActive(value: false);
            gemsVideoTimer.SetActive(value: true);
            gemsReward.gameObject.SetActive(value: false);
            Debug.Log(((int)metimer.rem_hours + "h  " + (int)metimer.rem_minutes + "m").ToString());
            if (metimer.checkforTimer_Start())
            {
                metimer.CheckTime_Difference();
            }
            else
            {
                meGameController.playerData.currentShopGemsCollectionCount = 0;
                gemsVideoTimer.SetActive(value: false);
                gemsVideoAvailable.SetActive(value: true);
                gemsReward.gameObject.SetActive(value: true);
                gemsReward.text = "1";
                for (int i = 0; i < imageGemsCollectedFill.Length; i++)
                {
                    imageGemsCollectedFill[i].color = Color.white;
                }
                gemsCountText.text = meGameController.playerData.currentShopGemsCollectionCount + "/5";
                Debug.Log("UIShop Gems collection reset");
            }
        }
        else
        {
            gemsVideoTimer.SetActive(value: false);
            gemsVideoAvailable.SetActive(value: true);
            gemsReward.gameObject.SetActive(value: true);
            gemsReward.text = "1";
            for (int i = 0; i < imageGemsCollectedFill.Length; i++)
            {
                imageGemsCollectedFill[i].color = Color.white;
            }
            gemsCountText.text = meGameController.playerData.currentShopGemsCollectionCount + "/5";
            Debug.Log("UIShop Gems collection reset");
        }
        // Saves on every path, so a reset made above persists.
        meGameController.getInstance.Save();
    }

    private void checkShopRewardFromFirebaseRemote()
    {
        // Remote rewards apply only when the list has exactly two entries: index 0 is coins and
        // index 1 is gems. An entry of zero or less leaves the existing text unchanged.
        if (meFireRemote.meFireremote.shopRewards.Count == 2)
        {
            if (meFireRemote.meFireremote.shopRewards[0] > 0)
            {
                coinReward.text = meFireRemote.meFireremote.shopRewards[0].ToString();
                Debug.Log("&&& uishop coin reward changed remotely");
            }
            if (meFireRemote.meFireremote.shopRewards[1] > 0)
            {
                gemsReward.text = meFireRemote.meFireremote.shopRewards[1].ToString();
                Debug.Log("&&& uishop gems reward changed remotely");
            }
        }
    }

    public void watchVideoCoins()
    {
    }

    public void watchVideoGems()
    {
    }

    private void addCoinsWatchVideo()
    {
    }

    public void CollectCoinNGem(int amountToCollect, int type, Vector3 StartPosition)
    {
        MonoBehaviour.print("..................." + StartPosition);
        // Type 1 is coins and type 2 is gems. Any other value spawns no effect but still refreshes
        // the counters and saves.
        switch (type)
        {
            case 1:
                {
                    GameObject coinEffect = welmeVanController.PlayEffects("ME2_FX_Coin", StartPosition);
                    // Each effect is disabled, given the shared counter as its target and a speed
                    // of 1, and then enabled again.
                    coinEffect.SetActive(value: false);
                    coinEffect.GetComponent<meStarCollection>()._target = meUIReferences.instance.commomCoin_Anim.gameObject;
                    coinEffect.GetComponent<meStarCollection>().speed = 1f;
                    coinEffect.SetActive(value: true);
                    GameObject starEffect = welmeVanController.PlayEffects("Star_Collection_VFX", StartPosition);
                    starEffect.SetActive(value: false);
                    starEffect.GetComponent<meStarCollection>()._target = meUIReferences.instance.commomCoin_Anim.gameObject;
                    starEffect.GetComponent<meStarCollection>().speed = 1f;
                    starEffect.SetActive(value: true);
                    // The flag and amount pass the crediting to meUIReferences; this method does
                    // not change the currency totals itself.
                    meUIReferences.instance.collecting = true;
                    meUIReferences.instance.Coinstocollect = amountToCollect;
                    meGameController.getInstance.Save();
                    break;
                }
            case 2:
                {
                    GameObject gemEffect = welmeVanController.PlayEffects("Gem_Collection_VFX", StartPosition);
                    gemEffect.SetActive(value: false);
                    gemEffect.GetComponent<meStarCollection>()._target = meUIReferences.instance.commonGem_Anim.gameObject;
                    gemEffect.GetComponent<meStarCollection>().speed = 1f;
                    gemEffect.SetActive(value: true);
                    meUIReferences.instance.collectingGem = true;
                    meUIReferences.instance.Gemstocollect = amountToCollect;
                    break;
                }
        }
        UIRoot.root.UpdateCoinsNGems();
        meGameController.getInstance.Save();
        Debug.LogError("$$$ SHOP Total coins " + meGameController.playerData.playerCurrencyStack._coinsTotalEarned);
        Debug.LogError("$$$ SHOP Total Gems " + meGameController.playerData.playerCurrencyStack._gemsTotalEarned);
    }

    private void addGemsOnWatchVideo()
    {
    }

    public void resetGemsCollection()
    {
        // Performs the same reset as the expired-timer branch of checkGemsAvalability, but saves
        // before updating the visuals.
        meGameController.playerData.currentShopGemsCollectionCount = 0;
        meGameController.getInstance.Save();
        gemsVideoTimer.SetActive(value: false);
        gemsVideoAvailable.SetActive(value: true);
        gemsReward.gameObject.SetActive(value: true);
        gemsReward.text = "1";
        for (int i = 0; i < imageGemsCollectedFill.Length; i++)
        {
            imageGemsCollectedFill[i].color = Color.white;
        }
        gemsCountText.text = meGameController.playerData.currentShopGemsCollectionCount + "/5";
        Debug.Log("UIShop Gems collection reset");
    }
}
