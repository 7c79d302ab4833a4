/// <summary>
/// Which station sound meAudio plays.
/// </summary>
public enum PlayType
{
	PROCESSING,
	POST_PROCESSING,
	BURNT
}
