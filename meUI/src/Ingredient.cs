/// <summary>
/// An ingredient's ID and name.
/// </summary>
[System.Serializable]
public class Ingredient
{
    public int Id;
    public string Name;
}
