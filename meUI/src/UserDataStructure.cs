/*
 * Serializable per-level settings and per-customer entries, so that Unity can show them in the
 * inspector and JsonUtility can fill them.
 */
using UnityEngine;
using System.Collections.Generic;
#region Remote Config
/// <summary>
/// Level.
/// </summary>

[System.Serializable]
public class Level
{
    public int levelNumber;
    public int customerpatience;
    public int totalNumberOfCustomersToServe;
    public int timeForLevel;
    public meCurrency chestReward;
    public int premiumOrderCount;
    public int[] coinsRequiredForStars;
    public int itemUnlocksID;
    public List<LevelCustomer> levelCustomer;
}

[System.Serializable]
public class LevelCustomer
{
    public string name;
    public int CustomerID;
    public Sprite icon;
    public float arrivalTime;
    public float customerPatience;
    public int[] productHoldingIds;
    public int premiumID;
    public bool isDeliveryGuy;

    /// <summary>
    /// Gives productHoldingIds three slots, all zero, so the array is never null. arrivalTime
    /// starts at 0 and premiumID starts at -1 rather than 0.
    /// </summary>
    public LevelCustomer()
    {
        productHoldingIds = new int[3];
        arrivalTime = 0;
        premiumID = -1;
    }
}
#endregion
