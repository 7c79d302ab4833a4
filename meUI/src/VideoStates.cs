/// <summary>
/// Video reward state of the UIShop popup.
/// </summary>
public enum VideoStates
{
	none
}
