/// <summary>
/// What an automatic machine does with its slots.
/// </summary>
public enum AutomationType
{
	KitchenCookerStation,
	AutoStart,
	RefreshProduct,
	Assembly,
	tapToDrop
}
