/*
 * Asset holding a list of Ing entries, each with a name, integer ID and default sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class IngData : ScriptableObject
{

    public List<Ing> ingData;
   
}
[System.Serializable]

public class Ing
{
    public string ingName;
    public int ingID;
    public Sprite ingDefualtImage;
}
