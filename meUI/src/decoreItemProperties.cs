using UnityEngine;

/// <summary>
/// A decor item's ID and name, the sprite for each upgrade level, and its upgrade data, which
/// meDecoreController fills from the cuisine config.
/// </summary>
[System.Serializable]
public class decoreItemProperties
{
    public int ID;
    public string name;
    public Sprite[] upgradeAssets;
    public DecoreUpgradeStatus decoreUpgData;
}
