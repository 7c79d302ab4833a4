/*
 * Serializable entry for a recommended level, holding its number, subject, subject upgrade level,
 * ID, card type and a hidden index.
 */
using UnityEngine;

/// <summary>
/// levelDetails Model Class
/// </summary>
[System.Serializable]
public class RecommendedMap
{
    public int iLevelNum;
    public string SubjectName;
    public int iSujectUpgradeLvl;
    public int ID;
    [HideInInspector] public int idIndex;
    public UpgradeCardType type;
}
