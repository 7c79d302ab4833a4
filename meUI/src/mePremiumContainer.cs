/*
 * Manages a countertop supply of a premium product whose stock is kept in
 * CurrentCusineStack.TotalPremiumCount and shown as a row of ItemsImages that empties from the
 * low-index end. On enable it decides whether the item is unlocked and matches the images, lock
 * object and refill button to the stock. InstantiateOnSpots hands out one pooled product at a
 * time, and ItemHolding must be cleared by ResetObjectReference or a refill before the next one
 * can appear. Each handout or auto-serve hides one image, decrements the count and saves.
 * Refill_Premium opens the gem purchase panel, and FillPremiumSuccessfully adds eight units once
 * the purchase completes.
 */
using UnityEngine;
using UnityEngine.UI;

public class mePremiumContainer : MonoBehaviour
{
    /// <summary>
    /// Assigned in Start, which Unity runs after the first OnEnable, so it is still unset during
    /// the first Init.
    /// </summary>
    public static mePremiumContainer instance;
    public AudioClip attachedClip;
    public Transform[] referencePos;
    public AcceptInput input;
    #region PRIVATE_VARIABLES
    private GameObject itemHolding;
    private int upgLevel;

    #endregion


    #region PUBLIC_VARIABLES
    public GameObject[] ItemsImages;
    public GameObject lockObj;
    public int premiumID;
    [Space(5)]
    public string Name;
    public int TotalPremiumServed;
    public Button refillButton;
    #endregion

    #region GETTER/SETTER
    /// <summary>
    /// Holds the pooled product currently handed out; while it is non-null InstantiateOnSpots
    /// produces nothing.
    /// </summary>
    public GameObject ItemHolding
    {					//maintain referene to actual burger 
        get { return itemHolding; }
        set { itemHolding = value; }
    }
    #endregion

    #region UNITY_CALLBACKS
    void Start()
    {
        instance = this;
    }
    void OnEnable()
    {
        Init();
    }
    #endregion

    #region PUBLIC_METHODS
    public void Init()
    {
        setUpgrades();
    }
    void Update()
    {
    }

    public void InstantiateOnSpots()
    {
        // At most one product is out at a time, and nothing is produced once stock reaches zero.
        if (meGameController.getInstance.CurrentCusineStack.TotalPremiumCount > 0 && ItemHolding == null)
        {
            GameObject BurgerPatty = meObjectPoolController.GetObject(Name);
            BurgerPatty.GetComponent<meProduct>().Init();
            int index;
            // Above eight units the visible row is full, so the product appears at slot 7 and no
            // image is hidden.
            if (meGameController.getInstance.CurrentCusineStack.TotalPremiumCount > 8)
            {
                BurgerPatty.transform.position = ItemsImages[7].transform.position;
            }
            else
            {
                // The row is filled from the last index backward, so the lowest visible slot is
                // Length minus count: with 8 images and 3 left, slots 5 to 7 are shown, and slot 5
                // is taken and hidden.
                index = (ItemsImages.Length) - meGameController.getInstance.CurrentCusineStack.TotalPremiumCount;
                BurgerPatty.transform.position = ItemsImages[index].transform.position;
                ItemsImages[index].SetActive(false);
            }

            ItemHolding = BurgerPatty;
            // Gives the product a back reference to this container.
            BurgerPatty.GetComponent<meProduct>().ContainerRef = this.GetComponent<mePremiumContainer>();
            meGameController.getInstance.CurrentCusineStack.TotalPremiumCount--;
            meGameController.getInstance.Save();
        }
    }

    /// <summary>
    /// Consumes one unit without spawning a product, hiding the same slot that InstantiateOnSpots
    /// would have used.
    /// </summary>
    public void premiumAutoServe()
    {
        if (meGameController.getInstance.CurrentCusineStack.TotalPremiumCount > 8)
        {
        }
        else
        {
            int index = (ItemsImages.Length) - meGameController.getInstance.CurrentCusineStack.TotalPremiumCount;
            ItemsImages[index].SetActive(false);
        }

        meGameController.getInstance.CurrentCusineStack.TotalPremiumCount--;
        meGameController.getInstance.Save();
    }

    public void ResetObjectReference()
    {
        ItemHolding = null;
    }
    #endregion

    #region PRIVATE_METHODS
    private void setUpgrades()
    {
        {
            int upgradeUnlockLevel = meCuisineController.instance.selectedCuisineController.getUnlockLevel(type: UpgradeCardType.FoodUpgrade, id: premiumID);
            TotalPremiumServed = meGameController.getInstance.CurrentCusineStack.TotalPremiumCount;
            bool isUpgradePurchased = meGameController.getInstance.getUnlockstate(type: UpgradeCardType.FoodUpgrade, ID: premiumID);
            // Runs before the lock branch, so a locked container's collider ends up off even when
            // stock remains.
            checkForEmpty();
            // Unlocked once the player has reached the unlock level and that level is no longer
            // flagged as new, or whenever the food upgrade was bought.
            if ((meGameController.getInstance.getTotalUnlockedLevels() >= upgradeUnlockLevel && !meGameController.getInstance.getNewLevelState(upgradeUnlockLevel))
                                                                                             || isUpgradePurchased == true)
            {
                // Queues the premium tutorial only if PlayerPrefs still holds 0 for it and a
                // tutorial controller exists.
                if (PlayerPrefs.GetInt("PremiumFTUE") == 0 && meFTUEController.getInstance != null )
                {
                    meFTUEController.getInstance.queuePremiumFTUE = true;
                }
                ItemsImages[0].transform.parent.gameObject.transform.parent.gameObject.SetActive(true);
                for (int i = 0; i < ItemsImages.Length; i++)
                {
                    ItemsImages[i].GetComponent<SpriteRenderer>().sprite =
                                  meCuisineController.instance.selectedCuisineController.getProductImage(productId: premiumID);
                }
                lockObj.SetActive(false);
            }
            else
            {
                this.gameObject.GetComponent<Collider2D>().enabled = false;
                lockObj.SetActive(true);
                ItemsImages[0].transform.parent.gameObject.transform.parent.gameObject.SetActive(false);
            }

            for (int j = 0; j < ItemsImages.Length; j++)
            {
                // Shows the last count images and hides the rest. With 8 images and a count of 3,
                // j = 0..2 shows slots 7, 6 and 5, and j = 3..7 hides slots 4 down to 0. A count
                // above the image count shows them all.
                if (j > meGameController.getInstance.CurrentCusineStack.TotalPremiumCount - 1)
                {
                    ItemsImages[(ItemsImages.Length - 1) - j].SetActive(false);
                }
                else
                {
                    ItemsImages[(ItemsImages.Length - 1) - j].SetActive(true);
                }

            }
        }
    }

    public void Refill_Premium()
    {
        // Opens the purchase panel only when no tutorial event is running and the game is in the
        // Playing state.
        if (meFTUEController.getInstance == null || (meFTUEController.getInstance != null && meFTUEController.getInstance.currentEvent == null))
        {
            if (meGameController.getInstance.gameState == meGameController.GameState.Playing)
            {
                // The price label uses the remote setting when it is positive and otherwise falls
                // back to 2.
                if (meFireRemote.meFireremote.premiumItemGemCost > 0)
                {
                    UIRoot.root.hud.GemsCostPremium.text = meFireRemote.meFireremote.premiumItemGemCost.ToString();
                }
                else
                {
                    UIRoot.root.hud.GemsCostPremium.text = "2";
                }
                UIRoot.root.hud.premiumGemsPanel.SetActive(true);
            }
        }
    }

    public void FillPremiumSuccessfully( int premiumRefillGemsCost)
    {

        // The stock is saved before any visuals change; the analytics call below reports fixed
        // quantities of 8 alongside the gem cost.
        meGameController.getInstance.CurrentCusineStack.TotalPremiumCount = meGameController.getInstance.CurrentCusineStack.TotalPremiumCount + 8;
        meGameController.getInstance.Save();
        this.gameObject.GetComponent<Collider2D>().enabled = true;
        ItemsImages[0].transform.parent.gameObject.SetActive(true);
        for (int i = 0; i < ItemsImages.Length; i++)
        {
            ItemsImages[i].gameObject.SetActive(true);
        }
        lockObj.SetActive(false);
        refillButton.gameObject.SetActive(false);
        // Clearing the held reference lets InstantiateOnSpots hand out a new product right away.
        ItemHolding = null;
        UIRoot.root.hud.premiumGemsPanel.SetActive(false);
       

        int coinCost = premiumRefillGemsCost;
        int lockedLevel = meGameController.getInstance.currentXpIndex;
        int level = meGameController.getInstance.CurrentCusineStack.lastPlayedLevel;

        //Analytics
        meAnalyticsManager.instance.Set_Item_Refill_Event(lockedLevel, "Gameplay_Screen", "GulabJamun",
            8, 8, premiumRefillGemsCost, level, meCuisineController.instance.selectedCuisineController.cuisineId);
    }
    #endregion

    public void checkForEmpty()
    {
        // Zero or negative stock shows the refill button and blocks taps by disabling the
        // collider.
        if (meGameController.getInstance.CurrentCusineStack.TotalPremiumCount <= 0)
        {
            refillButton.gameObject.SetActive(true);
            gameObject.GetComponent<Collider2D>().enabled = false;
        }
        else
        {
            refillButton.gameObject.SetActive(false);
            gameObject.GetComponent<Collider2D>().enabled = true;
        }
    }
}
