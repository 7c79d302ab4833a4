/// <summary>
/// Where a tutorial event is triggered.
/// </summary>
public enum EventTrigger_Point
{
	GAMEPLAY,
	RESULT_SCREEN
}
