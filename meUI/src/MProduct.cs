using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A product's recipe (the ingredient IDs it is made of) and its images.
/// </summary>
[System.Serializable]
public class MProduct
{
    public int ID;
    public string productName;
    public List<int> ingredientIds;
    public Sprite productImage;
    public Sprite draggedImage;
}
