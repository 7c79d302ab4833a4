/// <summary>
/// Saved progress of one shop product's video steps, by product ID. A struct: callers copy an
/// entry out of its list, change it and write it back.
/// </summary>
[System.Serializable]
public struct ShopTimerData
{
    public string ID;
    public int TimerStepCount;
}
