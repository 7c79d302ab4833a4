/*
 * Loads the purchase catalogue, taking remote JSON when it looks valid and a bundled resource
 * otherwise. It registers each Purchase card's main, slash and alternate ids with
 * PurchasingManager, starts purchasing, and reads store prices after init succeeds. Purchase
 * results return through BuyResult, which maps the store id to a GameProduct, grants coin or gem
 * rewards through the shop UI, sends analytics and plays a sound. CurrentCard must be set before a
 * rewarded purchase completes, because rewards fly from its position. The instance stores itself
 * in a static field on Awake and survives scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using LorroNix.Purchasing;
using System.IO;
using UnityEngine.UI;
using System.Linq;

public class meIAPData : MonoBehaviour{

	/// <summary>
	/// Receives an index into allProduct.products, or -1 when no product matches.
	/// </summary>
	public delegate void ProductBoughtInfoDelegate(int productIndex_);

    /// <summary>
    /// Set in Awake, so the most recent instance to wake is the one used.
    /// </summary>
    public static meIAPData iapDaTa;

    public AllProducts allProduct;
    public IAPCARDS IAPTypeCards;
    public GameObject IAPContent;
    public UIIapCard uiIapCard;
    public List<UIIapCard> IAPCards = new List<UIIapCard>();

    public List<ShopTimerData> TempIapTimerData;
    public Dictionary<string, int> TempIapTimerIndex = new Dictionary<string, int>();
    public string path;
    /// <summary>
    /// Reset to 1 on each init and passed unchanged to every analytics call.
    /// </summary>
    public int currentcuisineid_iap;
    /// <summary>
    /// Invoked after a rewarded purchase with the bought product's index.
    /// </summary>
    public ProductBoughtInfoDelegate productBoughtInfo;
    void Awake()
    {
        iapDaTa = this;
        DontDestroyOnLoad(this.gameObject);
    }

    void Start()
    {
    }

    /// <summary>
    /// The catalogue is read first because registration iterates it. InitializeIAP is invoked by
    /// name 0.25 s later, so renaming it breaks the start. The receipt flag is set right away,
    /// before that delayed call.
    /// </summary>
    public void InitializeMMIAP()
    {
        currentcuisineid_iap = 1;
        ReadFromJsonDataAndUpdateFields();
        AddProductsToProductMeta();
		Invoke("InitializeIAP", 0.25f);
		ToggleReceiptCheck(true);
    }
    /// <summary>
    /// Runs one second after a successful init and queries only Purchase cards, by main and slash
    /// id.
    /// </summary>
    public void IAPPriceInitialize()
    {
        for (int i = 0; i < allProduct.products.Count; i++)
        {
            if(allProduct.products[i].cardType == CardType.Purchase)
            {
                GetProductPrice(allProduct.products[i].productId);
                GetProductsSlashPrice(allProduct.products[i].slashProductId);
            }
            
        }
    }
    /// <summary>
    /// Replaced by BuyResult on each successful purchase with the matched product, or null.
    /// </summary>
    public GameProduct gameProduct;
    /// <summary>
    /// Written only by OnPurchaseButtonClicked.
    /// </summary>
    private int productCardID;
    public UIIapCard CurrentCard;

    private int coinsAmount;
    private int gemsAmount;
    private IapRewardData iapRewardType;

    public void adcompleteCallback()
    {

        // CurrentCard must be assigned before an ad completes.
        CurrentCard.adCompleteCallback();
    }

    /// <summary>
    /// The product is appended only when no existing entry has the same main id. A duplicate is
    /// logged and dropped.
    /// </summary>
    public void AddProducts(string productId_, int productType_, string googlePlayId_, string iosId_)
	{
		GameProduct product = new GameProduct();

		product.productId = productId_;
		product.googlePlaySepecificId = googlePlayId_;
		product.appleStoreSpecificId = iosId_;

		if(!IsAlreadyInTheList(product.productId))
		{
			allProduct.products.Add(product);
		}
	}


	private void AddProductsToProductMeta()
	{
		for (int i = 0; i < allProduct.products.Count; i++)
		{
            // Only Purchase cards are registered. The slash id is added when it is non-empty, and
            // every id uses the main product's type and store ids.
            if (allProduct.products[i].cardType == CardType.Purchase)
            {
                PurchasingManager.Instance.AddProductID(allProduct.products[i].productId,
                SpecificProductType(allProduct.products[i].productType), StoreSpecificDetails(allProduct.products[i]));

                if (!string.IsNullOrEmpty(allProduct.products[i].slashProductId))
                {
                    PurchasingManager.Instance.AddProductID(allProduct.products[i].slashProductId,
                    SpecificProductType(allProduct.products[i].productType), StoreSpecificDetails(allProduct.products[i]));
                }

                for (int j = 0; j < allProduct.products[i].alternateProductIDs.Count; j++)
                {
                    PurchasingManager.Instance.AddProductID(allProduct.products[i].alternateProductIDs[j],
                    SpecificProductType(allProduct.products[i].productType), StoreSpecificDetails(allProduct.products[i]));
                }
            }
			
		}
	}

	public void InitializeIAP()
	{
        if (PurchasingManager.Instance == null)
        {
            Debug.Log("Purchasing manager not instantiated");
        }

        Debug.Log("IAP...Init....Called");
        // Passes the init and purchase-result callbacks, so every later purchase outcome arrives
        // in BuyResult.
        PurchasingManager.Instance.InitializePurchasing(InitializeCallback, BuyResult);
      
    }

	private void ToggleReceiptCheck(bool enableReceptiCheck_)
	{
		PurchasingManager.Instance.CheckProductReceipt = enableReceptiCheck_;
	}

	private void InitializeCallback(InitializeFailError error_)
	{
		// A null error means success; prices are read one second later through an invoke by name.
		if(error_ == null)
		{
			Debug.Log("Initialze success...............!!!!!!!!!!!!!!!!!!");
            Invoke("IAPPriceInitialize", 1f);
		}
		else
		{
            Debug.Log("Initialize failed " + error_.ToString());
        }
	}

	/// <summary>
	/// Returns true on every path. On success it matches the store id against main ids and then
	/// alternates, and grants each coin or gem reward entry in order.
	/// </summary>
	private bool BuyResult(Product purchasedProduct_, PurchaseError purchaseError_)
	{
		if(purchasedProduct_ != null && purchaseError_ == null)
		{
            gameProduct = FoundGameProductInAllProducts(purchasedProduct_.ID);
            int coins = 0;
            int gems = 0;

            if (gameProduct != null && meGameController.instance != null)
            {
                for (int i = 0; i < gameProduct.productRewards.Count; i++)
                {
                    if(gameProduct.productRewards[i].rewardType == IapRewardData.COINS)
                    {
                        
                        // The counter rises once per reward entry, so a product with one coin and
                        // one gem reward adds 2.
                        meGameController.playerData.IAPRepeatCount++;

                        coins = gameProduct.productRewards[i].amount;
                        // The second argument tells the shop the reward kind: 1 here for coins and
                        // 2 for gems.
                        UIRoot.root.uiShop.CollectCoinNGem(coins, 1, CurrentCard.CurrentReward.transform.position, true);

                        string eventname = "IAP_Screen_Success";


                        // The XP index is zero-based, so index 0 is reported as level 1.
                        int levelIndex = meGameController.instance.currentXpIndex + 1; 
                        int itemLevel = (meGameController.playerData.lastlevelplayed );

                        {
                            // The first-purchase event fires only while the flag is false and then
                            // sets it, so it is sent once per player data.
                            if (!meGameController.playerData.FirstIAP)
                            {
                                meAnalyticsManager.instance.Set_First_Iap(levelIndex, eventname, currentcuisineid_iap, itemLevel,purchasedProduct_.ID, "true",
                                    meGameController.playerData.userID, purchasedProduct_.Price);
                                meGameController.playerData.FirstIAP = true;
                        }

                            meAnalyticsManager.instance.Set_IAP_Purchased(levelIndex,eventname, currentcuisineid_iap, itemLevel,purchasedProduct_.ID, "true",
                                     meGameController.playerData.userID, purchasedProduct_.Price, (meGameController.playerData.IAPRepeatCount));
                    }

                        if (meGameController.playerData.audioSettings.Sfx)
                        {
                            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.iAPSuccess);
                        }

                    }

                    if (gameProduct.productRewards[i].rewardType == IapRewardData.GEMS)
                    {
                        meGameController.playerData.IAPRepeatCount++;

                        gems = gameProduct.productRewards[i].amount;
                        UIRoot.root.uiShop.CollectCoinNGem(gems, 2, CurrentCard.CurrentReward.transform.position, true);

                        string eventname = "IAP_Screen_Success";


                        int levelIndex = meGameController.instance.currentXpIndex + 1;
                        int itemLevel = (meGameController.playerData.lastlevelplayed);

                        {
                            if (!meGameController.playerData.FirstIAP)
                            {
                                meAnalyticsManager.instance.Set_First_Iap(levelIndex, eventname, currentcuisineid_iap, itemLevel,purchasedProduct_.ID, "true",
                                    meGameController.playerData.userID, purchasedProduct_.Price);
                                meGameController.playerData.FirstIAP = true;
                            }

                            meAnalyticsManager.instance.Set_IAP_Purchased(levelIndex,eventname, currentcuisineid_iap, itemLevel,purchasedProduct_.ID, "true",
                                     meGameController.playerData.userID, purchasedProduct_.Price, (meGameController.playerData.IAPRepeatCount));
                        }

                        if (meGameController.playerData.audioSettings.Sfx)
                        {
                            meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.iAPSuccess);
                        }

                    }
                }

                if (productBoughtInfo != null)
                {
                    // The index comes from the same main-then-alternate match, so it points at the
                    // product that was rewarded.
                    productBoughtInfo(IndexOfTheProductByProductId(purchasedProduct_.ID));
                }

                return true;
            }
            else
            {
                // No reward is granted when the id is unknown or the game controller is missing,
                // yet the purchase is still reported as handled.
                Debug.Log("after" + (gameProduct != null ? gameProduct.productId : purchasedProduct_.ID));
                Debug.Log("All product does not contains any product with id : " + purchasedProduct_.ID + " . No Reward has been given for this product purchase.");
            }
            return true;
        }
        else
        {
            // The failure path reports "false" with the failed event name and plays the failure
            // sound if sound effects are on.
            string eventname = "IAP_Screen_Failed";

            int levelIndex = meGameController.instance.currentXpIndex + 1;
            int itemLevel = (meGameController.playerData.lastlevelplayed);

            meAnalyticsManager.instance.Set_IAP_Purchased(levelIndex, eventname, currentcuisineid_iap,itemLevel, purchasedProduct_.ID, "false",
                     meGameController.playerData.userID, purchasedProduct_.Price, (meGameController.playerData.IAPRepeatCount));

            if (meGameController.instance != null && meGameController.playerData.audioSettings.Sfx)
            {
                meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.iAPFailed);
            }
            return true;

        }
    }

    public void OnPurchaseButtonClicked(int gameProductIndex)
    {
        // Only the index is stored; the purchase itself starts through BuyProduct.
        productCardID = gameProductIndex;
    }
	       
	public void GetAllProductsPriceFromStore()
	{
		for (int i = 0; i < allProduct.products.Count; i++)
		{
			// Every product is queried, including non-Purchase ones, and each gets null if the
			// store does not know its id.
			allProduct.products[i].iapValue = GetProductPrice(i);
		}
        Debug.Log("meFire meiap getallProduct");
    }
    public void GetAllProductsSlashPriceFromStore()
    {
        for (int i = 0; i < allProduct.products.Count; i++)
        {
            allProduct.products[i].iapSlashValue = GetProductsSlashPrice(i);
        }
    }
    public string GetProductPrice(int productIndex_)
	{
		// An index outside the list makes the List indexer throw; an unknown store id returns
		// null.
		string productId = allProduct.products[productIndex_].productId;

		Product product = PurchasingManager.Instance.GetSpecificProductByProductId(productId);
		if(product != null)
		{
			return product.Price;
		}
		return null;
	}

    public string GetProductPrice(string productId_)
    {
        string productId = productId_;

        Product product = PurchasingManager.Instance.GetSpecificProductByProductId(productId);
        if (product != null)
        {
            return product.Price;
        }
        return null;
    }

    public string GetProductsSlashPrice(int productIndex_)
    {
        // Looks up the slash id; an empty or unregistered id yields null.
        string productId = allProduct.products[productIndex_].slashProductId;

        Product product = PurchasingManager.Instance.GetSpecificProductByProductId(productId);
        if (product != null)
        {
            return product.Price;
        }
        return null;
    }

    public string GetProductsSlashPrice(string slashProductId_)
    {
        Product product = PurchasingManager.Instance.GetSpecificProductByProductId(slashProductId_);
        if (product != null)
        {
            return product.Price;
        }
        return null;
    }

    public void DisplayProductPrice(int productIndex_)
	{
		// Logs the slash price of the product at this index.
		Debug.Log("Price : " + GetProductsSlashPrice(productIndex_));
	}

	public void BuyProduct(GameProduct gameProduct_)
	{
		// Only starts the purchase; the outcome arrives later in BuyResult.
		PurchasingManager.Instance.BuyProductID(gameProduct_.productId);
        Debug.Log("before" + gameProduct_.productId);
    }

    public void BuyProductById(string productId_)
    {
        PurchasingManager.Instance.BuyProductID(productId_);
    }
    public GameProduct FoundGameProductInAllProducts(string productId_)
	{
		// The first match wins, checking each product's main id before its alternates in list
		// order. If product 0 lists "x" as an alternate and product 1 has the main id "x", product
		// 0 is returned.
		for (int i = 0; i < allProduct.products.Count; i++)
		{
			if(string.Equals(allProduct.products[i].productId, productId_))
			{
				return allProduct.products[i];
			}

			for (int j = 0; j < allProduct.products[i].alternateProductIDs.Count; j++)
			{
				if(string.Equals(allProduct.products[i].alternateProductIDs[j], productId_))
				{
					return allProduct.products[i];
				}
			}
		}

		return null;
	}

	public GameProduct FoundGameProductInAllProducts(int productIndex_)
	{
		// Returns null when the index is at or past the count.
		if(productIndex_ < allProduct.products.Count)
		{
			return allProduct.products[productIndex_];
		}

		return null;
	}

	public int IndexOfTheProductByProductId(string productId_)
	{
		for (int i = 0; i < allProduct.products.Count; i++)
		{
			if(string.Equals(allProduct.products[i].productId, productId_))
			{
				// IndexOf finds the same reference, so this equals i; -1 is returned when nothing
				// matches.
				return allProduct.products.IndexOf(allProduct.products[i]);
			}

			for (int j = 0; j < allProduct.products[i].alternateProductIDs.Count; j++)
			{
				if(string.Equals(allProduct.products[i].alternateProductIDs[j], productId_))
				{
					return allProduct.products.IndexOf(allProduct.products[i]);
				}
			}
		}
		return -1;
	}

	private bool IsAlreadyInTheList(string id_)
	{
		string id;
		// Compares main ids only, so a match on an alternate id is not treated as a duplicate.
		for (int i = 0; i < allProduct.products.Count; i++)
		{
			id = allProduct.products[i].productId;
			if(string.Equals(id_, id))
			{
				Debug.Log("Product with ID [" + id_ + "] already exist in the List.");
				return true;
			}
		}
		return false;
	}

	private UnityEngine.Purchasing.ProductType SpecificProductType(int index_)
	{
		// 0 maps to consumable, 1 to non-consumable, and any other value falls through to
		// subscription.
		if(index_ == 0)
		{
			return UnityEngine.Purchasing.ProductType.Consumable;
		}
		else if (index_ == 1)
		{
			return UnityEngine.Purchasing.ProductType.NonConsumable;
		}
		else
		{
			return UnityEngine.Purchasing.ProductType.Subscription;
		}
	}
	
	private Dictionary<StoreSpecificIdsEnum, string> StoreSpecificDetails(GameProduct product_)
	{
		Dictionary<StoreSpecificIdsEnum, string> storeSpecificDetails = new Dictionary<StoreSpecificIdsEnum, string>();

		// Returns null when neither store-specific id is set; otherwise the dictionary has one or
		// two entries.
		if(string.IsNullOrEmpty(product_.googlePlaySepecificId) && string.IsNullOrEmpty(product_.appleStoreSpecificId))
		{
			return null;
		}
		
		if(!string.IsNullOrEmpty(product_.googlePlaySepecificId))
		{
			storeSpecificDetails.Add(StoreSpecificIdsEnum.GooglePlay, product_.googlePlaySepecificId);
		}
		if(!string.IsNullOrEmpty(product_.appleStoreSpecificId))
		{
			storeSpecificDetails.Add(StoreSpecificIdsEnum.AppleAppStore, product_.appleStoreSpecificId);
		}

		return storeSpecificDetails;
	}

    public void WriteJsonData()
    {
        // Writes the current catalogue through JSONTransport to the global config path.
        string path = DataConst.GlobalConfigPath(1) + "/MMIAPData";

        if (!File.Exists(path))
        {
            JSONTransport.Serialize(allProduct, path);
        }
        else
        {
            File.Delete(path + ".json");
            JSONTransport.Serialize(allProduct, path);
        }
    }

    public void ReadFromJsonDataAndUpdateFields()
    {
        string path = DataConst.GlobalConfigPath(1) + "MMIAPData";

        // Remote text is used only when it contains the products key and is longer than 30
        // characters. Deserializing replaces allProduct entirely, so entries added earlier through
        // AddProducts are lost.
        if (meFireRemote.meFireremote != null && meFireRemote.meFireremote.IAPRemoteData.Contains("{\"products\":") && meFireRemote.meFireremote.IAPRemoteData.Length > 30)
        {
            allProduct = JsonUtility.FromJson<AllProducts>(meFireRemote.meFireremote.IAPRemoteData);
            Debug.Log("@@@@@@@ IAP data changed remotely");
        }
        else
        {
            // The fallback loads the bundled MMIAPData text asset from Resources under the XP data
            // prefix.
            TextAsset savedData = (TextAsset)Resources.Load(DataConst.LoadXPData + "MMIAPData", typeof(TextAsset));
            allProduct = JsonUtility.FromJson<AllProducts>(savedData.ToString());

            Debug.Log("@@@@@@@ IAP data changed locally");
        }
    }

    public void ReadFromJsonDataAndUpdateFieldsREmotely()
    {
        for (int i = 0; i < allProduct.products.Count; i++)
        {
        }
    }

}
