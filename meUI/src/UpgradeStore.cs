/// <summary>
/// Saved upgrade state of one food item, station or decor instance (ID plus instanceId for
/// decor), with the decor upgrade timer. A struct: callers copy an entry out of its list, change
/// it and write it back.
/// </summary>
[System.Serializable]
public struct UpgradeStore
{
    public int ID;
    public int instanceId;
    public int upgradeLevel;
    public bool selfUnlocked;
    public bool NewTag;
    public int burnCount;

    // Decor upgrade timer: the remaining seconds and the date and time they were set.
    public int RemUpgTime;
    public int HalftimeYear;
    public int HalftimeMonth;
    public int HalftimeDay;
    public int HalftimeHours;
    public int HalftimeMinutes;
    public int HalftimeSecs;
    public bool HalfTimeCalled;
    public bool isupdatedwhileinactive;
}
