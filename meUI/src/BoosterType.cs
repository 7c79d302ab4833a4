/// <summary>
/// Boosters by their UIPreLevelSelect.selectedBooster number; 0 there means no booster.
/// </summary>
public enum BoosterType
{
	dancer = 1,
	Give_A_Way,
	Assist_priya
}
