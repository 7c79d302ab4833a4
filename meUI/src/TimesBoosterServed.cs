/// <summary>
/// Saved count of servings made with a booster, by booster ID. A struct: callers replace the
/// list entry rather than change it in place.
/// </summary>
[System.Serializable]
public struct TimesBoosterServed
{
    public int ID;
    public int ServedCount;
}
