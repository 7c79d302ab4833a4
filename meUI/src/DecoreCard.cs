/*
 * Serializable record that holds a decor entry's two IDs and name, its current and next upgrade
 * data, text fields for coins, gems and timers, and upgrade-dot objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class DecoreCard
{
    public int ID;
    public int instanceID;
    public string name;
    public Text coinsText;
    public Text GemText;
    public Text timerText;
    public Text timerText_repos;
    public DecoreUpgrade decoreUpgData;
    public DecoreUpgrade nextDecoreUpgData;
    public List<GameObject> upgradeDots = new List<GameObject>();
    private List<Sprite> upgradeAssets = new List<Sprite>();

}
