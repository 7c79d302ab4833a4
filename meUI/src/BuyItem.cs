/*
 * Registers one consumable product under per-store ids at startup, then initializes purchasing
 * with BuyResult as the purchase handler. What a successful purchase grants depends on bool1. When
 * bool1 is set, "test1_gem" credits 1000 coins to the shared player data, refreshes the coin
 * display and saves. When bool1 is clear, the product id either bumps a local counter label or
 * tints a result image green. The public toggle and button methods are meant for UI buttons that
 * flip the flags and re-register the product.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LorroNix.Purchasing;
using UnityEngine.Purchasing;

public class BuyItem : MonoBehaviour
{
    [SerializeField]
    Text coinsText;
    [SerializeField]
    Image nonConsumableImage;
    [SerializeField]
    Image subscriptionImage;

    /// <summary>
    /// Local demo total shown in coinsText. It is separate from the player's saved coins and starts
    /// at 0 for each instance.
    /// </summary>
    int coinsNum = 0;

    /// <summary>
    /// Picks which branch of BuyResult runs, and also gates AddProductsByButton.
    /// </summary>
    public bool bool1 = false;
    public bool bool2 = false;

    /// <summary>
    /// Registers "test1_gem" with store-specific ids, then starts IAP initialization.
    /// </summary>
    void Start()
    {
        // Apple and Google Play get different store ids. BuyResult compares _mp.ID against the
        // same "test1_gem" string.
        Dictionary<StoreSpecificIdsEnum, string> ids = new Dictionary<StoreSpecificIdsEnum, string>() {
            { StoreSpecificIdsEnum.AppleAppStore , "cympl.testapp.counsumablecoins" },
            { StoreSpecificIdsEnum.GooglePlay , "test1_gem" } };

        PurchasingManager.Instance.AddProductID("test1_gem", UnityEngine.Purchasing.ProductType.Consumable, ids);

        InitializeIAPbyButton();
    }

    public void AddProductsByButton()
    {
        // Does nothing while bool1 is false; each press with bool1 set repeats the same
        // AddProductID call as Start.
        if (bool1 == true)
        {
            Dictionary<StoreSpecificIdsEnum, string> ids = new Dictionary<StoreSpecificIdsEnum, string>() {
            { StoreSpecificIdsEnum.AppleAppStore , "cympl.testapp.counsumablecoins" },
            { StoreSpecificIdsEnum.GooglePlay , "test1_gem" } };

            PurchasingManager.Instance.AddProductID("test1_gem", UnityEngine.Purchasing.ProductType.Consumable, ids);
        }
    }

    public void ToggleBool1()
    {
        bool1 = !bool1;
    }

    public void ToggleBool2()
    {
        bool2 = !bool2;
    }

    public void InitializeIAPbyButton()
    {
        // The first callback reports the initialization outcome, where a null InitializeFailError
        // means success. BuyResult handles each later purchase result.
        PurchasingManager.Instance.InitializePurchasing(
            (InitializeFailError initializeFailError) =>
            {
                if (initializeFailError == null)
                {
                    print("Unity IAP Initialized 2");
                }
                else
                {
                    print(initializeFailError._initializeFailError.ToString());
                }
            }
            , BuyResult);
    }

    /// <summary>
    /// Logs whether initialization succeeded, based on the bool passed in.
    /// </summary>
    void InitializeCallback(bool isInitialized_)
    {
        if (isInitialized_)
        {
            Debug.Log("Unity IAP initialized. 2");
            print("Unity IAP Initialized 1");
        }
        else
        {
            Debug.Log("Unity IAP FAILED to initialized.");
            print("Unity IAP Not Initialized 1");
        }

    }

    /// <summary>
    /// Returns true when the purchase is handled. With bool1 set, only "test1_gem" grants anything:
    /// 1000 coins, also counted as earned, then a save.
    /// </summary>
    bool BuyResult(LorroNix.Purchasing.Product _mp, PurchaseError purchaseError_)
    {
        if (_mp != null && purchaseError_ == null)
        {

            // With bool1 set, every successful purchase returns true, but ids other than
            // "test1_gem" only get their id printed.
            if (bool1)
            {
                print(_mp.ID);

                if (string.Equals(_mp.ID, "test1_gem"))
                {
                    // Both the spendable balance and the lifetime-earned total rise by 1000, so
                    // 250 coins becomes 1250. The display is refreshed before Save persists the
                    // player data.
                    meGameController.playerData.playerCurrencyStack._coins += 1000;
                    meGameController.playerData.playerCurrencyStack._coinsTotalEarned += 1000;
                    UIRoot.root.UpdateCoinsNGems();
                    meGameController.getInstance.Save();
                    print("1000 Coins Bought");
                }

                return true;
            }

            if (!bool1)
            {
                // Ids that match none of these branches still return true with nothing granted.
                if (string.Equals(_mp.ID, "consumablecoins"))
                {
                    print("consumablecoins : id purchased");
                    // Each purchase adds 100 to the local counter, so two purchases from 0 show
                    // "Coins : 200".
                    IncrementCoins(100);
                }
                else if (string.Equals(_mp.ID, "consumablecoins"))
                {
                    print("nonconsumablelevelpack : id purchased");
                    NonConsumableBought();
                }
                else if (string.Equals(_mp.ID, "subscriptionpremium"))
                {
                    print("subscriptionpremium : id purchased");
                    SubscriptionBought();
                }
                return true;
            }
            return false;
        }
        else
        {

            // Dereferences _mp, so a failure with a null product throws here.
            string err = _mp.ID + purchaseError_._purchasefailureReason.ToString();
            // The reason is printed, and returning false reports the purchase as not handled.
            print(err);

            return false;
        }
    }

    //restore items
    public void RestoreItems()
    {
    }

    /// <summary>
    /// Logs whether initialization succeeded, based on the bool passed in.
    /// </summary>
    private void IAPInitialized(bool _isInitialized)
    {
        if (_isInitialized)
        {
            Debug.Log("Unity IAP initialized.");
        }
        else
        {
            Debug.Log("Unity IAP is Not initialized.");
        }
    }

    private void IncrementCoins(int _coinsToBeIncreased)
    {
        coinsNum += _coinsToBeIncreased;
        // The label is rebuilt from the running total on every call, not appended to.
        coinsText.text = "Coins : " + coinsNum;
    }

    private void NonConsumableBought()
    {
        nonConsumableImage.color = Color.green;
        // Needs a Text component on the image or one of its children; the first one found gets the
        // label.
        nonConsumableImage.GetComponentInChildren<Text>().text = "Non Consumable baught";
    }

    private void SubscriptionBought()
    {
        subscriptionImage.color = Color.green;
        subscriptionImage.GetComponentInChildren<Text>().text = "Subscription baught";
    }
}
