using UnityEngine;

/// <summary>
/// Holds a topping's upgrade artwork and unlock state and hands out pooled copies of it to drag.
/// </summary>
public class meToppings : MonoBehaviour
{ //this class is unique to the Uttapa Shop
    public string toppingName;
    public int toppingId; //toppoing ID for the uttapa shop 6
    [Space(5)]
    public SpriteRenderer ImageHolder;
    public Sprite[] upgradeAssets;
    public bool isUnlocked;

    private int upgLevel;
    private int unlockLevel;

    private GameObject itemHolding;

    private void OnEnable()
    {
        Init();
    }

    public void Init()
    {
        SetUpgrades(); //on the handle we set the upgrade level images for toppings, spread, bun, etc is set as per the level , this is done at every scene turn ( ?? ) to instantiation
    }

    /// <summary>
    /// Every read pulls a new pooled object and overwrites itemHolding; read it once for each drag.
    /// </summary>
    public GameObject ItemHolding
    {
        get
        {
            itemHolding = meObjectPoolController.GetObject(toppingName); // the base ingredient that gets instantiated to the central reference object
            itemHolding.GetComponent<meIngredient>().Init();
            itemHolding.transform.position = transform.position;
            return itemHolding;
        }
    }

    public void ResetObjectReference()
    {
        meObjectPoolController.objectPool.PoolObject(itemHolding);
        itemHolding = null;
        meInputController.instance.ResetDraggedObj(); //resets the main ingredient that is controlling all the ingredients in the game
    }

    private void SetUpgrades()
    {
        upgLevel = meGameController.getInstance.getUpgradeLevel(UpgradeCardType.FoodUpgrade, toppingId); //topping id =9
        // upgLevel must be lower than upgradeAssets.Length.
        if (upgradeAssets.Length > 0) //we have upgrade as a authoring specific to the ingredient class and hence this sprite changes accrdingly
            ImageHolder.sprite = upgradeAssets[upgLevel]; // set sprite as per upgrade level

        unlockLevel = meCuisineController.instance.selectedCuisineController.getUnlockLevel(UpgradeCardType.FoodUpgrade, toppingId);
        // Needs the unlock level to be reached and that level no longer flagged as new; otherwise
        // the topping is hidden.
        if (meGameController.getInstance.getTotalUnlockedLevels() >= unlockLevel && !meGameController.getInstance.getNewLevelState(unlockLevel))
        {
            isUnlocked = true;
            ImageHolder.enabled = true;
        }
        else
        {
            isUnlocked = false;
            ImageHolder.enabled = false;
        }
    }
}
