/// <summary>
/// One XP level: the total XP range (min, max] it covers and the coins and gems given on
/// reaching it.
/// </summary>
[System.Serializable]
public class XPSystem
{
    public int min;
    public int max;
    public meCurrency gain = new meCurrency();
}
