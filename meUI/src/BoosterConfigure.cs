/*
 * Loads booster definitions from a JSON text asset in Resources and fills a UI panel with one
 * cloned button per inspector-assigned Booster. Unity runs Awake, OnEnable and Start in that
 * order, so the static instance is set first, then Boosters is parsed, then the buttons are built.
 * The index getters read the parsed Boosters list, while the buttons and the details page read
 * BoosterList, so the two lists are indexed separately. The video and reset methods switch between
 * showing the equip button and showing the cost panel.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

[System.Serializable]
public class BoostConfig_List
{
    /// <summary>
    /// JsonUtility maps JSON keys by field name, so the JSON array must be stored under this exact
    /// name.
    /// </summary>
    public List<BoostConfig> boostList = new List<BoostConfig>();
}

public class BoosterConfigure : MonoBehaviour
{
    [Space]
    [Header("Booster UI Objects")]
    public GameObject BoosterPrefab_Ref;
    public GameObject BoosterUI_Ref;
    public Text GemsReq_Text;
    public Text BoostName_Text;
    public Text BoostInfo_Text;
    public Image BoosterThumbnail;
    public GameObject EquipButton;
    public GameObject Cost_And_Gems;
    public GameObject WatchVideo_Dummy;

    [Space]
    [Header("Booster List")]
    private static BoosterConfigure instance;
    [HideInInspector]
    public int tempSelectedID = 0;
    
    [Space(20)]
    [Header("Editor Data")]
    public BoostConfig_List Boosters;
    public BoostConfig_List boostList = new BoostConfig_List();
    public List<Booster> BoosterList = new List<Booster>();

    void Awake()
    {
        instance = this;
    }

    void OnEnable()
    {
        LoadBoostersData();
        print("BoostList.count=" + Boosters.boostList.Count);
    }
	
	void Start()
    {
       
        GenerateDynamic_Boosters();
    }

    public void Init()
    {
        Initialize();
    }

    private static BoosterConfigure Initialize()
    {
        instance = GameObject.FindObjectOfType<BoosterConfigure>();
        return instance;
    }

    public static BoosterConfigure getInstance
    {
        get
        {
            return instance;
        }
    }

    /// <summary>
    /// Clones the prefab once per BoosterList entry and parents each clone under BoosterUI_Ref. An
    /// empty list builds nothing.
    /// </summary>
    public void GenerateDynamic_Boosters()
    {
        for (int i = 0; i < BoosterList.Count; i++)
        {
            //CloneObject
            GameObject mCloneObj = Instantiate(BoosterPrefab_Ref, BoosterPrefab_Ref.transform.position, BoosterPrefab_Ref.transform.rotation) as GameObject;
            // SetParent keeps the world position and rotation that the clone copied from the
            // prefab reference.
            mCloneObj.transform.SetParent(BoosterUI_Ref.transform);
            InitializePrefab(mCloneObj, i);
        }
    }

    private void InitializePrefab(GameObject obj, int j)
    {
        obj.GetComponent<Image>().sprite = BoosterList[j].BoosterSprite;
        // The button ID is the entry's index in BoosterList, so it lines up with the index getters
        // only when both lists share the same order.
        obj.GetComponent<UIBoosterButton>().ID = j;
    }

    public void EquipBooster()
    {
    }

    public void WatchVideo_Callback()
    {
        Cost_And_Gems.SetActive(false);
        EquipButton.SetActive(true);
    }


    public void CheckEqupCondition()
    {
    }

    /// <summary>
    /// Shows the first booster. With a BoostCount of zero or less, the equip button hides and the
    /// gem price shows, so a cost of 50 displays "Gems:50". Otherwise the equip button is shown.
    /// </summary>
    private void ResetBooster_Page()
    {
        tempSelectedID = 0;
        if (BoosterList.Count > 0)
        {
            BoosterThumbnail.sprite = BoosterList[tempSelectedID].BoosterSprite;
            BoostName_Text.text = string.Empty + BoosterList[tempSelectedID].BoosterName;
            BoostInfo_Text.text = string.Empty + BoosterList[tempSelectedID].BoosterInfo_Text;

            if (BoosterList[tempSelectedID].BoostCount <= 0)
            {
                EquipButton.SetActive(false);
                Cost_And_Gems.SetActive(true);
                GemsReq_Text.text = "Gems:" + BoosterList[tempSelectedID].BoosterCost; ;
            }
            else
            {
                EquipButton.SetActive(true);
                Cost_And_Gems.SetActive(false);
                CheckEqupCondition();
            }
        }
    }

    public void WatchFree_Video()
    {
        WatchVideo_Dummy.SetActive(true);
    }

    /// <summary>
    /// Each getter indexes the parsed list directly, so BoosterID must be within
    /// Boosters.boostList.
    /// </summary>
    public string GetBoosterInfo(int BoosterID)
    {
        return Boosters.boostList[BoosterID].BoostInfo;
    }

    public int GetBoosterPrice(int BoosterID)
    {
        return Boosters.boostList[BoosterID].BoostPrice;
    }

    /// <summary>
    /// The Resources path is the icon folder constant followed by the entry's icon name.
    /// Resources.Load returns null when no sprite is found there.
    /// </summary>
    public Sprite GetBoosterIcon(int BoosterID)
    {
        Sprite mSpriteIcon;
        mSpriteIcon = Resources.Load<Sprite>(DataConst.BoosterIconsPath + Boosters.boostList[BoosterID].BoosterIconName);
        return mSpriteIcon;
    }

    public void LoadBoostersData()
    {
        // Boosters is replaced rather than merged each time the component is enabled.
        Boosters = new BoostConfig_List();
        TextAsset mBooster = (TextAsset)Resources.Load(DataConst.LoadBooster + "Boosters", typeof(TextAsset));
        Boosters = JsonUtility.FromJson<BoostConfig_List>(mBooster.ToString());
    }
}
