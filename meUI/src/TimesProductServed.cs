/// <summary>
/// Saved count of times a product was served, by product ID. A struct: callers replace the list
/// entry rather than change it in place.
/// </summary>
[System.Serializable]
public struct TimesProductServed
{
    public int ID;
    public int ServedCount;
}
