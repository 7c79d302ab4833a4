/// <summary>
/// Screen that asked for a video ad, so the close and failure handlers know what to grant or log.
/// </summary>
public enum AdsType
{
	None,
	IAPCoinAds,
	IAPGemAds,
	LevelPreloadAds,
	LevelEndAds,
	DecoreUpgradeAds
}
