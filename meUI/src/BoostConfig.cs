/// <summary>
/// One booster's entry in BoostersData/Boosters: its description, gem price and icon name under
/// DataConst.BoosterIconsPath.
/// </summary>
[System.Serializable]
public class BoostConfig
{
    public string BoostInfo;
    public int BoostPrice;
    public string BoosterIconName;
}
