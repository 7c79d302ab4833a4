/*
 * Drives a raw-ingredient source that puts one pooled item into the first free slot among its
 * reference points. That slot is a holding container for plain taps, or a cooking station, which
 * then starts processing, when the item is for cooking. Enabling the object clears every slot's
 * held item and then sets the sprite and availability from the upgrade and unlock state.
 */
using UnityEngine;

public class meRawStation : meStation
{
    public GameObject[] referencePoints;
    public AudioClip attachedClip;
    public string Name;
    [HideInInspector]
    public int indexSelected;

    [Space(10)]
    public SpriteRenderer ImageHolder;
    public Sprite[] upgradeAssets;
    public int ID;
    public int upgLevel;
    private int unlockLevel;
    private AudioSource attachedSource;
    private Collider2D collider;
    private bool stopBurnProcess;

    void OnEnable()
    {
        // The collider is cached here so that SetUpgrades, called from Init, can toggle it.
        collider = GetComponent<Collider2D>();
        Init();
    }

    public void Init()
    {
        // Empties each slot's reference so that InstantiateOnSpots treats every slot as free
        // again.
        foreach (var item in referencePoints)
        {
            meContainer container = item.GetComponent<meContainer>();
            meStation station = item.GetComponent<meStation>();
            if (container != null)
            {
                container.ItemHolding = null;
            }
            if (station != null)
            {
                station.ObjectHolder = null;
            }
        }
        SetUpgrades();
    }

    public void CreateRawItem(bool isForCooking)
    {
        // The AudioSource is fetched on first use and kept afterward.
        if (attachedSource == null)
        {
            attachedSource = GetComponent<AudioSource>();
        }
        InstantiateOnSpots(isForCooking);
    }

    public void stopBurningfor_FTUE()
    {
        stopBurnProcess = true;
    }

    public void resumeBurningfor_FTUE()
    {
        stopBurnProcess = false;
    }

    private void InstantiateOnSpots(bool isForCooking)
    {
        if (isForCooking == false)
        {
            meAudioController.instance.PlayAudio(meAudioController.instance.aData.rawPlateTap);
        }
        // Walks the slots in array order and fills only the first one that qualifies; break stops
        // after one item.
        for (int i = 0; i < referencePoints.Length; i++)
        {
            meContainer container = referencePoints[i].GetComponent<meContainer>();
            meStation station = referencePoints[i].GetComponent<meStation>();

            // Taps that are not for cooking fill only free, active containers, and cooking
            // requests fill only free, active stations. Slots that match neither are skipped.
            if (isForCooking == false && container != null && container.ItemHolding == null && container.IsActive == true)
            {
                GameObject item = meObjectPoolController.GetObject(Name);
                item.transform.position = container.referencePos.position;
                item.transform.parent = referencePoints[i].transform;
                container.ItemHolding = item;
                item.transform.localScale = container.referencePos.localScale;
                item.GetComponent<meProduct>().Init();
                break;
            }
            else if (isForCooking == true && station != null && station.ObjectHolder == null && station.IsActive == true)
            {
                GameObject item = meObjectPoolController.GetObject(Name);
                item.transform.position = station.referencePos.position;
                item.transform.parent = referencePoints[i].transform;
                station.ObjectHolder = item;
                item.transform.localScale = station.referencePos.localScale;
                item.transform.rotation = station.referencePos.rotation;
                station.StartProcessing();
                // The warming rotation and scale are captured after the item takes the station's
                // transform, so they record its placed pose.
                item.GetComponent<meIngredient>().initWarmingRot = item.transform.eulerAngles;
                item.GetComponent<meIngredient>().initWarmingScale = item.transform.localScale;
                item.GetComponent<meIngredient>().Init();
                if (meGameController.getInstance.useFillMeter)
                {
                    // The fill meter index is the same i as the reference point, so kadaiFills and
                    // tawaFills must line up with referencePoints. Station IDs other than 3 and 4
                    // get no meter.
                    if (ID == 3)
                    {
                        meFillController.getInstance.kadaiFills[i].Init(station.getCookingTime(), station.getBurnTime());
                    }
                    else if (ID == 4)
                    {
                        meFillController.getInstance.tawaFills[i].Init(station.getCookingTime(), station.getBurnTime());
                    }
                }
                break;
            }
        }
    }

    private void SetUpgrades()
    {
        upgLevel = meGameController.getInstance.getUpgradeLevel(type: UpgradeCardType.FoodUpgrade, ID: ID);
        if (upgradeAssets.Length > 0)
        {
            // upgLevel indexes upgradeAssets directly, so the array needs one sprite for every
            // reachable upgrade level, starting at 0.
            ImageHolder.sprite = upgradeAssets[upgLevel];
        }
        unlockLevel = meCuisineController.instance.selectedCuisineController.getUnlockLevel(type: UpgradeCardType.FoodUpgrade, id: ID);
        // The unlock level must be reached and no longer marked as new; the collider and the
        // sprite are switched together.
        if (meGameController.getInstance.getTotalUnlockedLevels() >= unlockLevel && !meGameController.getInstance.getNewLevelState(unlockLevel))
        {
            if (collider != null) { collider.enabled = true; }
            ImageHolder.enabled = true;
        }
        else
        {
            if (collider != null) { collider.enabled = false; }
            ImageHolder.enabled = false;
        }
    }
}
