/// <summary>
/// Customer stat that a decor item affects.
/// </summary>
public enum statsParam
{
	customerWaitingTime,
	TipAmountIncreased,
	TipTimeIncreased,
	ExtraClient
}
