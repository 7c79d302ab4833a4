using UnityEngine;
public class UIBoosterButton : MonoBehaviour 
{

    public int ID;

	// Use this for initialization
	void Start () 
    {

	}

    /// <summary>
    /// ID must be a valid index into BoosterList.
    /// </summary>
    public void SelectBooster()
    {
        BoosterConfigure.getInstance.tempSelectedID = ID;
        BoosterConfigure.getInstance.BoosterThumbnail.sprite = BoosterConfigure.getInstance.BoosterList[ID].BoosterSprite;
        BoosterConfigure.getInstance.BoostName_Text.text = string.Empty + BoosterConfigure.getInstance.BoosterList[ID].BoosterName;
        BoosterConfigure.getInstance.BoostInfo_Text.text = string.Empty + BoosterConfigure.getInstance.BoosterList[ID].BoosterInfo_Text;

        // With no boosters left the purchase panel replaces the equip button, and the gem cost is
        // shown.
        if (BoosterConfigure.getInstance.BoosterList[ID].BoostCount <= 0)
        {
            BoosterConfigure.getInstance.EquipButton.SetActive(false);
            BoosterConfigure.getInstance.Cost_And_Gems.SetActive(true);
            BoosterConfigure.getInstance.GemsReq_Text.text = "Gems:" + BoosterConfigure.getInstance.BoosterList[ID].BoosterCost;
            BoosterConfigure.getInstance.CheckEqupCondition(); // Here we disabling Equip depending upon gems you have to buy
        }
        else
        {
            BoosterConfigure.getInstance.EquipButton.SetActive(true);
            BoosterConfigure.getInstance.Cost_And_Gems.SetActive(false);
            // Even when boosters remain, the equip check still runs because of the limit on
            // already equipped boosters.
            BoosterConfigure.getInstance.CheckEqupCondition();// This time even if count not zero it will check for current equiped one.
                                                              // it can't equip one more if you have already equiped three different.
        }
    }
}
