using UnityEngine.UI;

/// <summary>
/// What a market upgrade card shows and sells; SetCardDetails fills it.
/// </summary>
[System.Serializable]
public class CardDetails
{
    public Image Thumbnail;
    public string Name;
    public int ID;
    public int coinsCost;
    public int gemsCost;
    public int upgradeLevel;
    public int earningXP;
    public int servingXP;
    public int cardIndex;
}
