/// <summary>
/// Cuisine argument of the unused market loaders in UIMarket; no value is used.
/// </summary>
public enum EnumCusine
{
}
