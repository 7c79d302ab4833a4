/// <summary>
/// Result screen settings: the pooled effect played for each star.
/// </summary>
[System.Serializable]
public class resultScreenElements
{
    public string _StarEffectName;
}
