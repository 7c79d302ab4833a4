/// <summary>
/// What a station cooks. 0 is a station that cooks ingredients, which has no product on it.
/// </summary>
public enum CookingType
{
	Product = 1
}
