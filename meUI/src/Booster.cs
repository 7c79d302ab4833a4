/*
 * Serializable data for one booster: name, sprite, info text, cost, owned count and regeneration
 * time.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


[Serializable]
public class Booster
{
    public string BoosterName;
    public Sprite BoosterSprite;
    public string BoosterInfo_Text;
    public float BoosterCost;
    public int BoostCount;
    [Space]
    public float RegenTime;
}
