/// <summary>
/// How a shop card is paid for: a store purchase, one video, or several videos in steps.
/// </summary>
public enum CardType
{
	Purchase,
	VideoAd,
	VideoAdWithSteps
}
