/// <summary>
/// Saved count of times a product or ingredient burnt, by its ID. A struct: callers replace the
/// list entry rather than change it in place.
/// </summary>
[System.Serializable]
public struct TimesBurnt
{
    public int ID;
    public int BurnCount;
}
