/// <summary>
/// What one market upgrade tier improves.
/// </summary>
public enum Enum_Market_Card_Detail
{
	MachineSlotUnlock,
	MoreCoinsOnServe,
	SpeedUpCooking,
	IncreaseCustomerPatience,
	BurnTime
}
