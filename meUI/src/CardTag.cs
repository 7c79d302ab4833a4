/// <summary>
/// Shop tag of a product; only Forsale products are shown.
/// </summary>
public enum CardTag
{
	Forsale
}
