/*
 * Holds the pre-level panel's level, objective and booster widget references, plus serialized
 * booster name, description and id lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class PreLevelSelect_Data
{
    public Text LevelNo_Text;
    public Text Objective_Text;

    [Header("Booster Panel Data")]
    public Text boosterName;
    public Text boosterDescription;
    public Image boosterIcon;

    public List<string> boosterNames;
    public List<string> boosterDescriptions;
    public List<int> boosterID;
}
