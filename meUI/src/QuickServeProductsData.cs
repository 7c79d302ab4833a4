/*
 * Serializable record that pairs a product ID with a float ServeTime.
 */
using UnityEngine;

[System.Serializable]
public class QuickServeProductsData
{
    public int ID;
    public float ServeTime;
}
