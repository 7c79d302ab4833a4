using UnityEngine.UI;

/// <summary>
/// The level HUD: time left, customers left, coins toward the stars and the XP level.
/// </summary>
[System.Serializable]
public class InGameData
{
    public Slider LevelTimeMeter;
    public Text CustomersCount_Text;
    public Slider CoinsFillMeter;
    public Text CoinsCount_Text;
    public Text XPLevel_Text;
    public Text XPValueCount_Text;
}
