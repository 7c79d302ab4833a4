using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State and settings of a product built in layers: a base, spreads and toppings, cooked and
/// burnt as one.
/// </summary>
[System.Serializable]
public class MultiProductSupport
{
    public int defaultprodId;
    public int baseLayerId;
    public string baseLayerName;
    public int maxSpreads;
    public bool setDefaultCooked;
    public Sprite[] burntImage;

    public bool cooked;
    public bool burnt;
    public List<int> assembledToppings = new List<int>();
    public List<int> assembledSpreads = new List<int>();
}
