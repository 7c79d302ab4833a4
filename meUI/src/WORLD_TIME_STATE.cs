/// <summary>
/// Time scale values for meGameController.setTimeState; playing is 1, normal speed.
/// </summary>
public enum WORLD_TIME_STATE
{
	playing = 1
}
