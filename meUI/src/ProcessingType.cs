/// <summary>
/// How a raw station or station processes: by tap, or by cooking with a burn timer.
/// </summary>
public enum ProcessingType
{
	standardForTap,
	CookingAndBurning
}
