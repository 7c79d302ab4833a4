/*
 * Asset holding a list of in-game products, each a name with an integer ID.
 */
using System.Collections.Generic;
using UnityEngine;

public class InGameProductData : ScriptableObject
{

    public List<inGameProducts> PData;
   
}
[System.Serializable]

public class inGameProducts
{
    public string PName;
    public int ID;
}
