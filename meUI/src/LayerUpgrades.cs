/*
 * Serializable record naming a layer and holding its upgrade sprite lists, uncooked and cooked
 * variants, plus a flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LayerUpgrades
{
    public String Layername;
    public List<Sprite> UpgradeImages;

    public List<Sprite> uncookedUpgrades;
    public List<Sprite> cookedUpgrades;

    public bool notUpgradeImages;
}
