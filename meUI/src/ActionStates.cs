/// <summary>
/// Action a tutorial step waits for.
/// </summary>
public enum ActionStates
{
	TAP
}
