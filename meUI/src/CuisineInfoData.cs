/*
 * Asset holding a list of cuisine entries, each with required XP, level, coins and gems, a popup
 * sprite, a description and an idle earning value.
 */
using System.Collections.Generic;
using UnityEngine;

public class CuisineInfoData : ScriptableObject
{

    public List<Infos> CuisineInfos;
   
}
[System.Serializable]

public class Infos
{
    public string CuisineName;
    public int XpRequired;
    public int LevelRequired;
    public int CoinsRequired;
    public int GemsRequired;
    public Sprite PopupImage;
    [TextArea]
    public string Description;
    public int IdleEarning;
   
}
