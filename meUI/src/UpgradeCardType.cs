/// <summary>
/// Kind of market upgrade: food, appliance or decor.
/// </summary>
public enum UpgradeCardType
{
	FoodUpgrade,
	ApplianceUpgrade,
	DecorUpgrade
}
