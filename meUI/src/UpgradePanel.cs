/// <summary>
/// The market's upgrade panel reference; the code reads no member of it.
/// </summary>
[System.Serializable]
public class UpgradePanel
{
}
