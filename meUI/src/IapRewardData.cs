/// <summary>
/// Currency a shop product rewards.
/// </summary>
public enum IapRewardData
{
	COINS,
	GEMS
}
