using UnityEngine;

/// <summary>
/// Card Details for ApplianceUpgrades in Roots selection panel
/// </summary>
[System.Serializable]
public class ApplianceUpgrades
{
    /// <summary>
    /// Entry in the appliance selection, pairing a display sprite with the object it stands for.
    /// </summary>
    public string name;
    public Sprite processImg;
    public GameObject processObject;
    public int pid;
}
