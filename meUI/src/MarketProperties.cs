/*
 * Groups the market screen's UI references in one serializable object with no logic, filled in the
 * Inspector. It holds the food and equipment tab objects with the sprites and colors for a tab's
 * two looks, the selected card's icon, name, XP and unlock texts, the gain and preparation-time
 * bars with their texts, and the upgrade button with its coin and gem prices.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The market screen's detail panel for the selected card, and the food / equipment tabs.
/// </summary>
[System.Serializable]
public class MarketProperties
{
    [Header("Tabs")]
    public GameObject foodPanel_ref;
    public GameObject equipments_ref;
    public Image foodButton;
    public Image AppButton;
    public Image FoodButtonIcon;
    public Image AppButtonIcon;
    public Sprite active;
    public Sprite Deactive;
    public Color activec;
    public Color deactivec;

    [Header("Selected item")]
    public Image icon;
    public Image AutoMachineIcon;
    public Sprite lockedSprite;
    public GameObject LockedIconImage;
    public Text name_Txt;
    public Text XpText;
    public Text earningXP_Txt;
    public Text Unlockat_Text;
    public Text fullyUpg_Text;
    public GameObject premiumAdditionalInfo;
    public Text premiumCountText;
    public Text premiumGemsFillText;

    [Header("Gain and preparation time")]
    public GameObject gainBar;
    public GameObject PrepBar;
    public Text GainbarText;
    public Text Currentgain;
    public Text GainOnUpg;
    public Text CurrentPrepTime;
    public Text DecPrepTime;

    [Header("Upgrade")]
    public Button upgradeButton;
    public Text coins_Txt;
    public Text gems_Txt;
}
