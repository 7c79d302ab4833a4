/*
 * Declares the serializable data shapes used for in-app purchase setup. AllProducts wraps the
 * product list that meIAPData fills from JSON. GameProduct describes one store card with its ids,
 * type, price strings and rewards. ProductReward pairs a reward type with an amount. The three
 * card classes hold lists of UI cards by category.
 */
using System.Collections.Generic;
using UnityEngine;
using LorroNix.Purchasing;
using UnityEngine.Purchasing;
using UnityEngine.UI;

[System.Serializable]
public class AllProducts
{
	/// <summary>
	/// JsonUtility maps fields by name, so this name must match the catalogue JSON key; meIAPData
	/// checks remote text for this key before using it.
	/// </summary>
	public List<GameProduct> products = new List<GameProduct>();
}


[System.Serializable]
public class IAPCARDS 
{
    public int NumberOfcards;
    public GameObject IAPCoinPanelRoot;
    public GameObject IAPGemPanelRoot;
    public GameObject IAPCoinGridRoot;
    public GameObject IAPGemGridRoot;
    public List<UIIapCard> IAPCoins = new List<UIIapCard>();
    public List<UIIapCard> IAPGems = new List<UIIapCard>();
    public List<UIIapCard> IAPCombo = new List<UIIapCard>();
}

[System.Serializable]
public class SeasonalCARDS
{
    public List<UIIapCard> SeasonalCoins = new List<UIIapCard>();
    public List<UIIapCard> SeasonalGems = new List<UIIapCard>();
    public List<UIIapCard> SeasonalCombo = new List<UIIapCard>();
}

[System.Serializable]
public class StarterCARDS
{
    public List<UIIapCard> StarterCoins = new List<UIIapCard>();
    public List<UIIapCard> StarterGems = new List<UIIapCard>();
    public List<UIIapCard> StarterCombo = new List<UIIapCard>();
}


[System.Serializable]
public class GameProduct
{
	[Header("------------IAP data---------------")]
	public string productId;
    public string slashProductId;
    public string Cardname;
    /// <summary>
    /// Each alternate id is registered with the same type and store ids as the main id, and a
    /// purchase under it resolves back to this product. For Purchase cards this list must not be
    /// null, because its Count is read.
    /// </summary>
    public List<string> alternateProductIDs;
    public CardType cardType;
    public CardDisplayImage cardDisplayType;
    public int cardPriority;
    public bool slashEnable;
    public int VideoadSteps;
    public int timerCooldown;
    /// <summary>
    /// In meIAPData.SpecificProductType, 0 maps to consumable, 1 to non-consumable and any other
    /// value to subscription.
    /// </summary>
    public int productType;
    public string googlePlaySepecificId;
	public string appleStoreSpecificId;
	public List<ProductReward> productRewards;
    public CardTag cardTag;

    [Header("----------Card Specific data-----")]
    public bool isMostPopularTag;
    public bool isBestValue;
    public bool isSaleTag;
    /// <summary>
    /// Holds the store's price string, or null when the store has no product with this id.
    /// </summary>
    public string iapValue;
    public string iapSlashValue;
    
}

[System.Serializable]
public class ProductReward
{
	public IapRewardData rewardType;
	/// <summary>
	/// For coin and gem rewards this amount is what the shop collects on a successful purchase.
	/// </summary>
	public int amount;
    public int SlashAmount;
}
