/*
 * Serializable market card with an id, name, image and active level (0 by default), plus an
 * upgrade array with details, cost, video-ad flag and type.
 */
using UnityEngine;

[System.Serializable]
public class MarketCard
{
    public int id;
    public int iActiveLvl = 0;
    public string stName;
    public Sprite spImage;
    public MarketUpgrade[] upgrades;
}

[System.Serializable]
public class MarketUpgrade
{
    public string stDetails;
    public int icost;
    public bool isVidAdUpgrade = false;
    public Enum_Market_Card_Detail CardType;
}
