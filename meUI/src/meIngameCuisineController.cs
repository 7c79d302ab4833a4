/*
 * Holds one cuisine's scene setup, including its products, toppings, stations, customer prefabs
 * and slots, and answers name and ID lookups against it and against meCuisineController's
 * cuisineData. Unity calls OnEnable before Start. OnEnable makes this the selected cuisine, passes
 * its ingredient data and id, and reinitialises its stations. Start then copies upgrade tables
 * from cuisineData into the stations whose IDs match. Cost, XP and sprite lookups read the
 * player's FoodUpgrade level from meGameController and use it to index the upgrade or sprite
 * lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class meIngameCuisineController : MonoBehaviour
{
    /// <summary>
    /// Set only by Init; this class has no Awake that assigns it.
    /// </summary>
    public static meIngameCuisineController instance;
    public static meGameController instance2;

    public IngData cuisineIngData;

    [Space]
    public int cuisineId;

    [Space]
    [Header("Possible Products")]
    public List<meProduct> cuisineProducts;

    public List<meIngredient> cuisineToppingsNSpreads;

    [Space]
    [Header("Stations Upgrade Information")]
    public List<meStaionController> cuisineStations;
    [Space]
    [Header("Stations Upgrade Information")]
    public List<meRawStation> cuisineRawStations;
    [Space]
    [Header("Stations Upgrade Information")]
    public List<meToppings> cuisineToppings;

    [Space]
    [Header("Customers")]
    public List<meCustomer> customers;


    [Space]
    [Header("Customers Seat Reference")]
    public meCustomerSeatReference customersSeatReference;
    [Space]
    [Header("Pav Slots")]
    public List<GameObject> PavSlots;

    [Space]
    [Header("MasalaPav Slots")]
    public List<GameObject> masalaPavSlots;

    /// <summary>
    /// Finds the scene's controller and rebuilds its customers list from the global customer
    /// config, in config order, so customer indexes follow that order. When no controller exists it
    /// logs an error and returns.
    /// </summary>
    public static void Init()
    {
        instance = FindObjectOfType<meIngameCuisineController>();
        instance2 = FindObjectOfType<meGameController>();
        if (instance == null)
        {
            Debug.LogError("There is no Cuisine Controller in the Game!");
            return;
        }
        instance.customers.Clear();
        for (int i = 0; i < instance2.globalData.customerConfig.Length; i++)
        {
            instance.customers.Add(instance2.globalData.customerConfig[i].customerPrefab);
        }
    }


    void Start()
    {
        SetStationUpgradeData();
    }

    private void OnEnable()
    {
        // Each enable replaces whatever cuisine was selected before, so the most recently enabled
        // controller wins.
        meCuisineController.instance.selectedCuisineController = this;
        meCuisineController.instance.ingData = cuisineIngData;
        meCuisineController.instance.setCuisineData(cuisineId);
        ResetStations();
    }

    private void SetStationUpgradeData()
    {
        // For each station in cuisineData, every scene station with the same ID gets the full
        // upgrade list, a default entry and the name. The default is the entry at the player's
        // appliance level: level 2 picks upgrades[2]. Stations with no matching ID keep their
        // inspector values.
        for (int i = 0; i < meCuisineController.instance.cuisineData.stations.Count; i++)
        {
            for (int j = 0; j < cuisineStations.Count; j++)
            {
                if (meCuisineController.instance.cuisineData.stations[i].ID == cuisineStations[j].stationID)
                {
                    cuisineStations[j].upgrades = meCuisineController.instance.cuisineData.stations[i].upgrades;

                    cuisineStations[j].defaultParam = meCuisineController.instance.cuisineData.stations[i].upgrades[meGameController.getInstance.getUpgradeLevel(UpgradeCardType.ApplianceUpgrade, meCuisineController.instance.cuisineData.stations[i].ID)];

                    cuisineStations[j].stationName = meCuisineController.instance.cuisineData.stations[i].Name;
                }
            }
        }

    }

    /// <summary>
    /// Reinitialises cooking stations first, then raw stations, then toppings.
    /// </summary>
    public void ResetStations()
    {
        for (int i = 0; i < cuisineStations.Count; i++)
        {
            cuisineStations[i].Init();
        }
        for (int i = 0; i < cuisineRawStations.Count; i++)
        {
            cuisineRawStations[i].Init();
        }
        for (int i = 0; i < cuisineToppings.Count; i++)
        {
            cuisineToppings[i].Init();
        }
    }

    /// <summary>
    /// Returns the same array as getCustomersName.
    /// </summary>
    public string[] getCustomerNames()
    {
        return getCustomersName();
    }

    public string[] getCustomersName()
    {
        // Position i holds the name of customers[i], the same index that getCustomerIndex returns.
        string[] bucketString = new string[customers.Count];

        for (int i = 0; i < customers.Count; i++)
        {
            bucketString[i] = customers[i].customer.name;
        }

        return bucketString;
    }

    public LevelCustomer getLevelCustomer(string name)
    {
        // Returns a new LevelCustomer when nothing matches. The loop does not stop at a match, so
        // the last customer with the name wins.
        LevelCustomer lvlcst = new LevelCustomer();
        for (int i = 0; i < customers.Count; i++)
        {
            if (customers[i].customer.name == name)
            {
                lvlcst = customers[i].customer;
            }
        }
        return lvlcst;
    }

    public int getLevelCustomer_ID(string name)
    {
        for (int i = 0; i < customers.Count; i++)
        {
            if (customers[i].customer.name == name)
            {
                return customers[i].customer.CustomerID;
            }
        }

        // 0 when no customer has the name.
        return 0;
    }

    public float getLevelCustomer_arrivalTime(string name)
    {
        for (int i = 0; i < customers.Count; i++)
        {
            if (customers[i].customer.name == name)
            {
                return customers[i].customer.arrivalTime;
            }
        }

        return 0;
    }

    public float getLevelCustomer_patience(string name)
    {
        for (int i = 0; i < customers.Count; i++)
        {
            if (customers[i].customer.name == name)
            {
                return customers[i].customer.customerPatience;
            }
        }

        return 0;
    }

    public Sprite getLevelCustomer_Icon(string name)
    {
        for (int i = 0; i < customers.Count; i++)
        {
            if (customers[i].customer.name == name)
            {
                return customers[i].customer.icon;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the stored name when a customer matches, otherwise an empty string.
    /// </summary>
    public string getLevelCustomer_Name(string name)
    {
        for (int i = 0; i < customers.Count; i++)
        {
            if (customers[i].customer.name == name)
            {
                return customers[i].customer.name;
            }
        }

        return string.Empty;
    }

    public int getCustomerIndex(string name)
    {
        for (int i = 0; i < customers.Count; i++)
        {
            if (customers[i].customer.name == name)
            {
                return i;
            }
        }

        // -1 signals that no customer has the name.
        return -1;
    }
    public string[] getProductsName()
    {
        // Slot 0 holds "Select" and product i sits at i + 1, so 3 products give 4 entries.
        // getProduct and getProductIndex use the same offset.
        string[] bucketString = new string[cuisineProducts.Count + 1];
        bucketString[0] = "Select";
        for (int i = 0; i < cuisineProducts.Count; i++)
        {
            bucketString[i + 1] = cuisineProducts[i].product.productName;
        }

        return bucketString;
    }

    /// <summary>
    /// Index i returns cuisineProducts[i - 1], so 2 gives cuisineProducts[1]. An index of 0 or past
    /// the end gives null.
    /// </summary>
    public meProduct getProduct(int index)
    {
        for (int i = 1; i <= cuisineProducts.Count; i++)
        {
            if (index == i)
            {
                return cuisineProducts[i - 1];
            }
        }
        return null;
    }

    public meProduct getProductByID(int ID)
    {
        for (int i = 0; i < cuisineProducts.Count; i++)
        {
            if (cuisineProducts[i].product.ID == ID)
            {
                return cuisineProducts[i];
            }
        }

        return null;
    }


    public string getProductName(int ID)
    {
        for (int i = 0; i < cuisineProducts.Count; i++)
        {
            if (cuisineProducts[i].product.ID == ID)
            {
                return cuisineProducts[i].product.productName;
            }
        }

        return null;
    }

    public int getProductIndex(int ID)
    {
        for (int i = 0; i < cuisineProducts.Count; i++)
        {
            if (cuisineProducts[i].product.ID == ID)
            {
                // Shifted by one to line up with getProductsName; 0 means not found and points at
                // the "Select" slot.
                return i + 1;
            }
        }

        return 0;
    }

    public string getIngredientName(int ID)
    {
        for (int i = 0; i < cuisineToppingsNSpreads.Count; i++)
        {
            if (cuisineToppingsNSpreads[i].ingredient.Id == ID)
            {
                return cuisineToppingsNSpreads[i].ingredient.Name;
            }
        }

        return null;
    }
    /// <summary>
    /// A product matches only if its ingredient list has the same length and the same IDs in the
    /// same positions. For example, [3, 5] matches a product listing [3, 5] but not [5, 3]. The
    /// first match's ID is returned, or 0 if there is none.
    /// </summary>
    public int getProductID(List<int> ingID)
    {
        bool differ = false;
        for (int i = 0; i < cuisineProducts.Count; i++)
        {
            if (cuisineProducts[i].product.ingredientIds.Count == ingID.Count)
            {
                for (int k = 0; k < cuisineProducts[i].product.ingredientIds.Count; k++)
                {
                    if (cuisineProducts[i].product.ingredientIds[k] == ingID[k])
                    {
                        differ = true;
                    }
                    else
                    {
                        differ = false;
                        break;
                    }
                }
                if (differ)
                {
                    return cuisineProducts[i].product.ID;
                }
            }
        }

        return 0;
    }

    

    /// <summary>
    /// Adds the cost of every product carrying this ID. With ingredients, it sums each ingredient's
    /// coin value at that ingredient's FoodUpgrade level. For ingredients [3, 5] at levels 0 and 1,
    /// that is ingredient 3's upgrades[0] coins plus ingredient 5's upgrades[1] coins. Without
    /// ingredients, the product ID itself is looked up as an ingredient.
    /// </summary>
    public int getDirect_ProdCost(int ProdID)
    {
        int cost = 0;
        
        for (int i = 0; i < cuisineProducts.Count; i++)
        {
            if (cuisineProducts[i].product.ID == ProdID)
            {
                if (cuisineProducts[i].product.ingredientIds.Count > 0)
                {
                    for (int j = 0; j < cuisineProducts[i].product.ingredientIds.Count; j++)
                    {
                        int c = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, cuisineProducts[i].product.ingredientIds[j]);
                        cost += getCost(cuisineProducts[i].product.ingredientIds[j], c);
                    }
                }
                else
                {
                    cost += getDirectIngredientCost(cuisineProducts[i].product.ID);
                }
            }
        }
        return cost;
    }

    /// <summary>
    /// Same pattern as getDirect_ProdCost, summing servingXpGain instead of coins.
    /// </summary>
    public int getDirect_ProdXP(int ProdID)
    {
        int xp = 0;
        int getLevel = 0;
        for (int i = 0; i < cuisineProducts.Count; i++)
        {
            if (cuisineProducts[i].product.ID == ProdID)
            {
                if (cuisineProducts[i].product.ingredientIds.Count > 0)
                {
                    for (int j = 0; j < cuisineProducts[i].product.ingredientIds.Count; j++)
                    {
                        getLevel = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, cuisineProducts[i].product.ingredientIds[j]);
                        xp += getXP(cuisineProducts[i].product.ingredientIds[j], getLevel);
                    }
                }
                else
                {
                    xp += getDirectIngredientXp(cuisineProducts[i].product.ID);
                }
            }
        }
        return xp;
    }

    public int getProductCost(List<int> ingID)
    {
        int cost = 0;
        int getLevel = 0;
            
            // A repeated ID in the list is counted once for each occurrence.
            for (int j = 0; j < ingID.Count; j++)
            {
                getLevel = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, ingID[j]);
                cost += getCost(ingID[j], getLevel);
            }
            
        return cost;
    }

    public int getProductXP(List<int> ingID)
    {
        int xp = 0;
        int getLevel = 0;
            for (int j =0; j<ingID.Count; j++)
            {
            getLevel = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, ingID[j]);
            xp += getXP(ingID[j], getLevel);
            }
        return xp;
    }

    public int getDirectIngredientCost(int ingID)
    {
        int c = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, ingID);
        return getCost(ingID, c);
              
    }

    public int getDirectIngredientXp(int ingID)
    {
        int c = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, ingID);
        return getXP(ingID, c);
    }

    /// <summary>
    /// Uses the first upgrade entry with this ID and reads the coins at upgradeLevel, which must be
    /// a valid index into that entry's upgrades. Returns 0 when no entry has the ID.
    /// </summary>
    private int getCost(int id, int upgradeLevel)
    {
        for (int i = 0; i < meCuisineController.instance.cuisineData.ingredientUpgradeInformation.Count; i++)
        {
            if (id == meCuisineController.instance.cuisineData.ingredientUpgradeInformation[i].ID)
            {
                return meCuisineController.instance.cuisineData.ingredientUpgradeInformation[i].upgrades[upgradeLevel].currencyGainOnUpgrade._coins;
            }
        }

        return 0;
    }

    /// <summary>
    /// Reads unlocksAt from the first upgrade of the matching food or appliance entry. Returns 0
    /// when nothing matches or the type is neither of these two.
    /// </summary>
    public int getUnlockLevel(UpgradeCardType type, int id)
    {
        switch (type)
        {
            case UpgradeCardType.FoodUpgrade:
                for (int i = 0; i < meCuisineController.instance.cuisineData.ingredientUpgradeInformation.Count; i++)
                {
                    if (id == meCuisineController.instance.cuisineData.ingredientUpgradeInformation[i].ID)
                    {
                        return meCuisineController.instance.cuisineData.ingredientUpgradeInformation[i].upgrades[0].unlocksAt;
                    }
                }
                break;
            case UpgradeCardType.ApplianceUpgrade:
                for (int i = 0; i < meCuisineController.instance.cuisineData.stations.Count; i++)
                {
                    if (id == meCuisineController.instance.cuisineData.stations[i].ID)
                    {
                        return meCuisineController.instance.cuisineData.stations[i].upgrades[0].unlocksAt;
                    }
                }
                break;
        }

        return 0;
    }


    /// <summary>
    /// Same lookup as getCost, returning servingXpGain at upgradeLevel.
    /// </summary>
    private int getXP(int id, int upgradeLevel)
    {
        for (int i = 0; i < meCuisineController.instance.cuisineData.ingredientUpgradeInformation.Count; i++)
        {
            if (id == meCuisineController.instance.cuisineData.ingredientUpgradeInformation[i].ID)
            {
                return meCuisineController.instance.cuisineData.ingredientUpgradeInformation[i].upgrades[upgradeLevel].servingXpGain;
            }
        }

        return 0;
    }

    public Sprite getProductImage(int productId)
    {
        // The FoodUpgrade level is looked up with the product ID, and that level indexes
        // DefaultSprite_NonLayer, so the sprite list must reach every level the player can have.
        int upgradeL = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, productId);
        for (int i = 0; i < cuisineProducts.Count; i++)
        {
            if (productId == cuisineProducts[i].product.ID)
            {
                return cuisineProducts[i].DefaultSprite_NonLayer[upgradeL];
            }
        }

        return null;
    }
}
