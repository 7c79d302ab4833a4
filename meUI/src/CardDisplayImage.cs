/// <summary>
/// Card art of a shop product; the value is an index into UIIapCard.CardImageTypes and comes from the product data.
/// </summary>
public enum CardDisplayImage
{
}
