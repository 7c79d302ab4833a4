using UnityEngine.UI;

/// <summary>
/// XP level and XP progress shown outside the level HUD and inside it.
/// </summary>
[System.Serializable]
public class CommonText
{
    public Slider commonXP_Slider;
    public Slider inGameXP_Slider;
    public Text xpLevel_Text;
    public Text xp_Text;
}
