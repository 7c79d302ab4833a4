/// <summary>
/// Outcome of a video ad request, reported to the player by meVideoAdController.
/// </summary>
public enum AdsStatus
{
	AdsNotAvailable,
	InternetNotAvliable,
	AdsCancled,
	AdsFinished,
	AdsSkiped
}
