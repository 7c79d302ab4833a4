/*
 * Asset holding a list of Decoreidsdata entries, each a DName with two integer IDs.
 */
using System.Collections.Generic;
using UnityEngine;

public class DecoreIDdatas : ScriptableObject
{

    public List<Decoreidsdata> decoreData;
   
}
[System.Serializable]

public class Decoreidsdata
{
    public string DName;
    public int ID;
    public int insID;
}
