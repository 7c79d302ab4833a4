/// <summary>
/// Static hub of delegate fields that serve as global events: any code can add handlers with += and
/// raise an event by invoking its field. Each field is null until a handler is added, so code that
/// raises an event must null-check it first or use ?.Invoke. Because the fields are static,
/// handlers stay attached until they are removed, even after the object that added them is gone.
/// </summary>
public class Events  { 

	public delegate void OnAdsCancled ( );
	public static OnAdsCancled	adCancled;

	public delegate void OnAdsComplete ( );
	public static OnAdsComplete	adCompleted;

	public delegate void OnAdsFail ( );
	public static OnAdsFail	adFailed;

	public delegate void OnAdsLoad ( );
	public static OnAdsLoad	adLoaded;

	public delegate void OnCustomerAppear ( );
	public static OnCustomerAppear	onCustomerAppear;

	public delegate void OnCustomerDisappear ( );
	public static OnCustomerDisappear	onCustomerDisappear;

	public delegate void OnGameForceQuit ( );
	public static OnGameForceQuit	onGameForceQuit;

	public delegate void OnGameOver ( );
	public static OnGameOver	onGameOver;

	public delegate void OnInGame ( );
	public static OnInGame	onInGame;

	public delegate void OnInternetFail ( );
	public static OnInternetFail	internetFailed;

	public delegate void OnLevelDataLoaded ( );
	public static OnLevelDataLoaded	onLevelDataLoaded;

	public delegate void OnLevelEndHide ( );
	public static OnLevelEndHide	onLevelEndHide;

	public delegate void OnLevelIntroHide ( );
	public static OnLevelIntroHide	onLevelIntroHide;

	public delegate void	OnLevelLoad ( );
	public static OnLevelLoad	onLevelLoad;

	/// <summary>
	/// The only event with a payload: the id of the station whose upgrade finished.
	/// </summary>
	public delegate void OnStationUpgradeDone (int stationID) ;
	public static OnStationUpgradeDone	onStationUpgradeDone;

	public delegate void OnStoryComplete ( );
	public static OnStoryComplete	onStoryComplete;
	
	public delegate void OnUIMarketAppliaces ( );
	public static OnUIMarketAppliaces	onUIMarketAppliaces;

	public delegate void OnUpgradeDone ( );
	public static OnUpgradeDone	onUpgradeDone;

    public delegate void OnExtraCustomer_Upg();
    public static OnExtraCustomer_Upg onExtraCustomer_Upg;

    public delegate void OnMarketOpen ( );
	public static OnMarketOpen	onMarketOpen;

	
}
