/// <summary>
/// Visual effect states; NONE, the default, means no effect is playing.
/// </summary>
public enum effectStates
{
	NONE,
	PROCESSING,
	COOKING,
	COOKED,
	BURNT,
	WARMING
}
