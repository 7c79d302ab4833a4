// The game's analytics manager: every Set…/First_time… call sends one Firebase Analytics event.
// Event names are the method names without "Set_"/"SET_"/"Set" and "_Event(s)"; SetFTUE_X_Event
// sends "FTUE_X". Parameter names follow the arguments the callers pass.
// AnimationButtons.cs names the class STORM.Server.meAnalyticsManager and the other files name it
// bare, so the class lives in STORM.Server and the alias below serves the bare name.
global using meAnalyticsManager = STORM.Server.meAnalyticsManager;

using UnityEngine;

using Firebase;
using Firebase.Analytics;

namespace STORM.Server
{
	/// <summary>
	/// Singleton reached through instance. Each public method builds one fixed event name and a
	/// list of Parameters from its arguments and passes them to Send, which drops them until the
	/// Firebase check started in Awake has succeeded.
	/// </summary>
	public class meAnalyticsManager : MonoBehaviour
	{
		/// <summary>
		/// Set by the first Awake and kept for the app's life; a caller that uses it before that
		/// Awake has run finds it null. Nothing in this class clears it again.
		/// </summary>
		public static meAnalyticsManager instance;

		/// <summary>
		/// Set once Firebase reports its dependencies available. loadingScreen, meFireRemote and
		/// meFireInstanceId wait on it, and no event is sent before it.
		/// </summary>
		public bool isFirebaseAnalyticsEnabled;

		/// <summary>
		/// Each member's name is the event name sent, via ToString, so renaming a member changes
		/// the event recorded in Firebase. Reordering members changes nothing sent, because only
		/// the name travels.
		/// </summary>
		public enum EventName
		{
			FTUE_Drag_BatterAssemble_to_Stove,
			FTUE_Drag_BatterAssemble_to_Stove_TT,
			FTUE_Drag_BatterAssemble_to_Stove_Tom,
			FTUE_Drag_Onion_to_Batter,
			FTUE_Drag_Onion_to_Batter_TT,
			FTUE_Drag_Onion_to_Batter_Tom,
			FTUE_Drag_Tomato_Tom,
			FTUE_Drag_and_Drop_to_TT,
			FTUE_Serve_Uttapam_To_Customer,
			FTUE_Serve_Uttapam_To_Customer_Tom,
			FTUE_Tap_on_Batter,
			FTUE_Tap_on_Batter_TT,
			FTUE_Tap_on_Batter_Tom,
			FTUE_Tap_on_IdliMachine,
			FTUE_Waiting_for_Uttapam_to_be_cooked,
			FTUE_Waiting_for_Uttapam_to_be_cooked_TT,
			FTUE_Waiting_for_Uttapam_to_be_cooked_Tom,
			/// <summary>
			/// Like every member except the one the single-argument SetFirebaseEvent renames, these
			/// are sent unchanged and with no parameters through that overload.
			/// </summary>
			FT_C2_level6Completed,
			FT_C2_level10Completed,
			FT_C2_level20Completed,
			FT_C2_level30Completed,
			FT_C2_level40Completed,
			FT_Cuisine2_Level1_Start
		}

		/// <summary>
		/// Member names become parameter names in the two-argument SetFirebaseEvent, where the
		/// value is always the number 1.
		/// </summary>
		public enum EventParameter
		{
			Tap_on_Cuisine2_Level1
		}

		// Kept across scenes, like AssetBundleManager: the first instance stays, later ones remove
		// only their component.
		void Awake()
		{
			// The first instance to wake claims the field. A copy that wakes later, for example in
			// a scene loaded afterwards, finds the field set and takes the else branch.
			if (instance == null)
			{
				instance = this;
				// Keeps the whole GameObject, with every component on it, across scene loads.
				// Unity applies this only to a root GameObject, so the object has to sit at the
				// top of its scene's hierarchy.
				DontDestroyOnLoad(gameObject);
				// The dependency check is asynchronous: Awake returns at once and the flag turns
				// true only later. Events sent in the meantime are dropped by Send, not queued.
				FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
				{
					// Any status other than Available leaves the flag false for the rest of the
					// session, so no event at all is sent. Nothing here starts the check again.
					if (task.Result == DependencyStatus.Available)
						isFirebaseAnalyticsEnabled = true;
					else
						Debug.LogError("Could not resolve all Firebase dependencies: " + task.Result);
				});
			}
			else
				Destroy(this);
		}

		/// <summary>
		/// Single path for every event. Through params, a caller passes zero or more Parameters;
		/// the FTUE methods pass none and send a bare event name.
		/// </summary>
		void Send(string eventName, params Parameter[] parameters)
		{
			// Checked on every call rather than once, so events start going out as soon as the
			// asynchronous check sets the flag; calls made before that are lost.
			if (isFirebaseAnalyticsEnabled)
				FirebaseAnalytics.LogEvent(eventName, parameters);
		}

		// Firebase takes event names of at most 40 characters; FTUE_Waiting_for_Uttapam_to_be_cooked_Tom
		// has 41, so it goes as "FTUE_Wait_for_…".
		public void SetFirebaseEvent(EventName eventName)
		{
			// Every other member goes through ToString unchanged; for example,
			// FT_C2_level6Completed is sent as "FT_C2_level6Completed".
			Send(eventName == EventName.FTUE_Waiting_for_Uttapam_to_be_cooked_Tom ? "FTUE_Wait_for_Uttapam_to_be_cooked_Tom" : eventName.ToString());
		}

		public void SetFirebaseEvent(EventName eventName, EventParameter eventParameter)
		{
			// Example: (FT_Cuisine2_Level1_Start, Tap_on_Cuisine2_Level1) sends the event
			// "FT_Cuisine2_Level1_Start" with the parameter Tap_on_Cuisine2_Level1 = 1. Unlike the
			// one-argument overload, no name is shortened here.
			Send(eventName.ToString(), new Parameter(eventParameter.ToString(), 1));
		}

		public void TEstBedEvent()
		{
			// No parameters are sent, and the method name's odd capitals do not carry into the
			// event name.
			Send("TestBed");
		}

		#region Start-up and settings

		/// <summary>
		/// Firebase's Parameter has long, double and string constructors. An int argument such as
		/// loadingTime goes through the long one, a float through the double one and a string
		/// through the string one, and that choice fixes the parameter's type in Firebase. The same
		/// holds for every method below.
		/// </summary>
		public void Set_LoadingTime_Event(int loadingTime)
		{
			Send("LoadingTime", new Parameter("loading_time", loadingTime));
		}

		public void Set_AB_Test_Variant_Name_Event(string abTestVariant)
		{
			// The variant name goes out as text, exactly as the caller passes it.
			Send("AB_Test_Variant_Name", new Parameter("ab_test_variant", abTestVariant));
		}

		public void Set_Game_Launch_Event(int xpLevel, string userId, int coins, int gems, int coinsTotalEarned, int coinsSpent,
			int gemsTotalEarned, int gemsSpent, int videoAdsWatched, int cuisinesUnlocked, int sessionNumber, int lifeTimeSpent, int iapCount)
		{
			// Firebase keys parameters by name, so their order in this list does not matter. The
			// argument order does matter: eleven of the arguments are ints, and swapping two of
			// them at a call site still compiles while sending wrong values.
			Send("Game_Launch", new Parameter("xp_level", xpLevel), new Parameter("user_id", userId),
				new Parameter("coins", coins), new Parameter("gems", gems),
				new Parameter("coins_total_earned", coinsTotalEarned), new Parameter("coins_spent", coinsSpent),
				new Parameter("gems_total_earned", gemsTotalEarned), new Parameter("gems_spent", gemsSpent),
				new Parameter("video_ads_watched", videoAdsWatched), new Parameter("cuisines_unlocked", cuisinesUnlocked),
				new Parameter("session_number", sessionNumber), new Parameter("lifetime_spent", lifeTimeSpent),
				new Parameter("iap_count", iapCount));
		}

		public void Set_AverageFPS_Event(float fpsPerMin)
		{
			// A float goes out as a double; for example, 59.5f is recorded as 59.5.
			Send("AverageFPS", new Parameter("fps_per_min", fpsPerMin));
		}

		public void Set_Sound_Event(int xpLevel, string state)
		{
			// Sound and Music send the same two parameters. state is free text taken from the
			// caller as it is.
			Send("Sound", new Parameter("xp_level", xpLevel), new Parameter("state", state));
		}

		public void Set_Music_Event(int xpLevel, string state)
		{
			Send("Music", new Parameter("xp_level", xpLevel), new Parameter("state", state));
		}

		#endregion

		#region Levels, XP and cuisines

		public void Set_Level_Started_Event(int xpLevel, int level, int cuisineId)
		{
			// Level_Started, Level_Retry, Level_Win and Level_Fail share the same three int
			// parameters and differ only in the event name.
			Send("Level_Started", new Parameter("xp_level", xpLevel), new Parameter("level", level), new Parameter("cuisine_id", cuisineId));
		}

		public void Set_Level_Retry_Event(int xpLevel, int level, int cuisineId)
		{
			Send("Level_Retry", new Parameter("xp_level", xpLevel), new Parameter("level", level), new Parameter("cuisine_id", cuisineId));
		}

		public void Set_Level_Win_Event(int xpLevel, int level, int cuisineId)
		{
			Send("Level_Win", new Parameter("xp_level", xpLevel), new Parameter("level", level), new Parameter("cuisine_id", cuisineId));
		}

		public void Set_Level_Fail_Event(int xpLevel, int level, int cuisineId)
		{
			Send("Level_Fail", new Parameter("xp_level", xpLevel), new Parameter("level", level), new Parameter("cuisine_id", cuisineId));
		}

		public void Set_Level_End_Event(int xpLevel, int timesLevelPlayed, int level, string booster, string levelEndStatus, int stars,
			float levelScore, int videoAdsWatched, int coinsTotalEarned, int coinsSpent, int gemsTotalEarned, int gemsSpent, int reward,
			int premiumItemsServed, int earnings, int tips, float timeLeft, int customersServed, float levelTime, int levelXP, int cuisineId)
		{
			// Sends 21 parameters, under Firebase Analytics' limit of 25 per event, so at most
			// four more can be added. booster and level_end_status are text, and level_score,
			// time_left and level_time are doubles.
			Send("Level_End", new Parameter("xp_level", xpLevel), new Parameter("times_level_played", timesLevelPlayed),
				new Parameter("level", level), new Parameter("booster", booster), new Parameter("level_end_status", levelEndStatus),
				new Parameter("stars", stars), new Parameter("level_score", levelScore), new Parameter("video_ads_watched", videoAdsWatched),
				new Parameter("coins_total_earned", coinsTotalEarned), new Parameter("coins_spent", coinsSpent),
				new Parameter("gems_total_earned", gemsTotalEarned), new Parameter("gems_spent", gemsSpent),
				new Parameter("reward", reward), new Parameter("premium_items_served", premiumItemsServed),
				new Parameter("earnings", earnings), new Parameter("tips", tips), new Parameter("time_left", timeLeft),
				new Parameter("customers_served", customersServed), new Parameter("level_time", levelTime),
				new Parameter("level_xp", levelXP), new Parameter("cuisine_id", cuisineId));
		}

		public void Set_Trash_Item_Event(int xpLevel, int level, int trashItemAmount, int foodBurntCount)
		{
			// trash_item_amount and food_burnt_count are separate counts, both ints.
			Send("Trash_Item", new Parameter("xp_level", xpLevel), new Parameter("level", level),
				new Parameter("trash_item_amount", trashItemAmount), new Parameter("food_burnt_count", foodBurntCount));
		}

		public void First_time_food_burnt(int xpLevel, int cuisineId, int level, string userId)
		{
			// The event name matches the method name exactly. Any once-only rule belongs to the
			// caller.
			Send("First_time_food_burnt", new Parameter("xp_level", xpLevel), new Parameter("cuisine_id", cuisineId),
				new Parameter("level", level), new Parameter("user_id", userId));
		}

		public void Set_Player_Level_Achieved_Event(int xpLevel, string screen, int coinsRewarded, int gemsRewarded)
		{
			// screen is free text naming where the level-up was shown.
			Send("Player_Level_Achieved", new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("coins_rewarded", coinsRewarded), new Parameter("gems_rewarded", gemsRewarded));
		}

		public void Set_Chest_Collected_Event(int xpLevel, int cuisineId, int chestOpenLevels, int diamondsSpentToSkipAds)
		{
			// All four values are ints.
			Send("Chest_Collected", new Parameter("xp_level", xpLevel), new Parameter("cuisine_id", cuisineId),
				new Parameter("chest_open_levels", chestOpenLevels), new Parameter("diamonds_spent_to_skip_ads", diamondsSpentToSkipAds));
		}

		// The callers pass currentXpIndex + 1 first and the unlocked cuisine ("2") second.
		public void Set_Cuisine_Unlocked_Event(int xpLevel, string cuisineId, int coins, int gems, string userId)
		{
			// cuisine_id goes out as text here but as a number in every other event that carries
			// it, so the same parameter name holds two types in Firebase.
			Send("Cuisine_Unlocked", new Parameter("xp_level", xpLevel), new Parameter("cuisine_id", cuisineId),
				new Parameter("coins", coins), new Parameter("gems", gems), new Parameter("user_id", userId));
		}

		public void Set_Cuisine_Purchased_Event(int xpLevel, string purchaseSource, int cuisineId, int coinsRequired, int gemsRequired,
			int coins, int gems, string userId)
		{
			// Sends eight parameters; the required prices and the current balances are separate
			// pairs.
			Send("Cuisine_Purchased", new Parameter("xp_level", xpLevel), new Parameter("purchase_source", purchaseSource),
				new Parameter("cuisine_id", cuisineId), new Parameter("coins_required", coinsRequired),
				new Parameter("gems_required", gemsRequired), new Parameter("coins", coins), new Parameter("gems", gems),
				new Parameter("user_id", userId));
		}

		public void Set_Cuisine_Income_Collect_Event(int xpLevel, int cuisineId, int dailyRewardAmount)
		{
			// The event is sent once per call, and daily_reward_amount is an int.
			Send("Cuisine_Income_Collect", new Parameter("xp_level", xpLevel), new Parameter("cuisine_id", cuisineId),
				new Parameter("daily_reward_amount", dailyRewardAmount));
		}

		#endregion

		#region Tasks

		public void Set_Task_completed(int xpLevel, int cuisineId, string screen, int level, string description, string userId)
		{
			// Same six parameters in the same order as Task_claimed below, so one set of values
			// can feed both.
			Send("Task_completed", new Parameter("xp_level", xpLevel), new Parameter("cuisine_id", cuisineId), new Parameter("screen", screen),
				new Parameter("level", level), new Parameter("description", description), new Parameter("user_id", userId));
		}

		// UITaskContent passes currentXpIndex + 1 (its taskID) first, as Set_Task_completed's callers do.
		public void Set_Task_claimed(int xpLevel, int cuisineId, string screen, int level, string description, string userId)
		{
			Send("Task_claimed", new Parameter("xp_level", xpLevel), new Parameter("cuisine_id", cuisineId), new Parameter("screen", screen),
				new Parameter("level", level), new Parameter("description", description), new Parameter("user_id", userId));
		}

		#endregion

		#region Shop and purchases

		public void Set_Entred_Shop(int xpLevel, int coins, int gems, string screen, string userId)
		{
			// The event name is "Entred_Shop", spelled as in the method name, so any query in
			// Firebase must use that spelling.
			Send("Entred_Shop", new Parameter("xp_level", xpLevel), new Parameter("coins", coins), new Parameter("gems", gems),
				new Parameter("screen", screen), new Parameter("user_id", userId));
		}

		public void Set_Exit_Shop(int xpLevel, int coins, int gems, string userId)
		{
			// Same currency snapshot as Entred_Shop, but with no screen parameter.
			Send("Exit_Shop", new Parameter("xp_level", xpLevel), new Parameter("coins", coins), new Parameter("gems", gems),
				new Parameter("user_id", userId));
		}

		public void Set_First_Iap(int xpLevel, string eventName, int cuisineId, int level, string productId, string success, string userId,
			string price)
		{
			// success and price are sent as text, not as numbers, so Firebase stores whatever
			// string the caller formatted.
			Send("First_Iap", new Parameter("xp_level", xpLevel), new Parameter("event_name", eventName), new Parameter("cuisine_id", cuisineId),
				new Parameter("level", level), new Parameter("product_id", productId), new Parameter("success", success),
				new Parameter("user_id", userId), new Parameter("price", price));
		}

		public void Set_IAP_Purchased(int xpLevel, string eventName, int cuisineId, int level, string productId, string success, string userId,
			string price, int iapCount)
		{
			// Same eight parameters as First_Iap, plus iap_count as a ninth.
			Send("IAP_Purchased", new Parameter("xp_level", xpLevel), new Parameter("event_name", eventName), new Parameter("cuisine_id", cuisineId),
				new Parameter("level", level), new Parameter("product_id", productId), new Parameter("success", success),
				new Parameter("user_id", userId), new Parameter("price", price), new Parameter("iap_count", iapCount));
		}

		public void Set_Booster_Buy_Event(int xpLevel, string screen, string booster, int cost, string byVideo)
		{
			// by_video is text, not a bool; Parameter has no bool constructor.
			Send("Booster_Buy", new Parameter("xp_level", xpLevel), new Parameter("screen", screen), new Parameter("booster", booster),
				new Parameter("cost", cost), new Parameter("by_video", byVideo));
		}

		#endregion

		#region Market

		public void Set_Kitchen_Upgrade_Equipment_Event(int xpLevel, string screen, string itemName, int itemLevel, int rfsCoins, int rfsGems,
			int xpEarned, int level)
		{
			// Kitchen_Upgrade_Equipment and Kitchen_Upgrade_Food take identical argument lists and
			// differ only in the event name.
			Send("Kitchen_Upgrade_Equipment", new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("item_name", itemName), new Parameter("item_level", itemLevel), new Parameter("rfs_coins", rfsCoins),
				new Parameter("rfs_gems", rfsGems), new Parameter("xp_earned", xpEarned), new Parameter("level", level));
		}

		public void Set_Kitchen_Upgrade_Food_Event(int xpLevel, string screen, string itemName, int itemLevel, int rfsCoins, int rfsGems,
			int xpEarned, int level)
		{
			Send("Kitchen_Upgrade_Food", new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("item_name", itemName), new Parameter("item_level", itemLevel), new Parameter("rfs_coins", rfsCoins),
				new Parameter("rfs_gems", rfsGems), new Parameter("xp_earned", xpEarned), new Parameter("level", level));
		}

		public void Set_Early_Unlock_Item_Event(int xpLevel, string screen, string itemName, int itemId, int price, int rfsGems, int level)
		{
			// item_id is the number and item_name the text of the same item; both come from the
			// caller.
			Send("Early_Unlock_Item", new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("item_name", itemName), new Parameter("item_id", itemId), new Parameter("price", price),
				new Parameter("rfs_gems", rfsGems), new Parameter("level", level));
		}

		// The callers refill 8 premium items and pass 8 for both counts.
		public void Set_Item_Refill_Event(int xpLevel, string screen, string itemName, int refillAmount, int itemCount, int gemsCost,
			int level, int cuisineId)
		{
			// Both counts are ints taken as passed; neither is checked against the other.
			Send("Item_Refill", new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("item_name", itemName), new Parameter("refill_amount", refillAmount), new Parameter("item_count", itemCount),
				new Parameter("gems_cost", gemsCost), new Parameter("level", level), new Parameter("cuisine_id", cuisineId));
		}

		public void Set_One_Time_Offer_AM(int xpLevel, int level, int offerId, string purchased, string userId, int coinsCost, int offerTime)
		{
			// purchased is text, like by_video and success elsewhere. offer_time is an int in
			// whatever unit the caller uses.
			Send("One_Time_Offer_AM", new Parameter("xp_level", xpLevel), new Parameter("level", level),
				new Parameter("offer_id", offerId), new Parameter("purchased", purchased), new Parameter("user_id", userId),
				new Parameter("coins_cost", coinsCost), new Parameter("offer_time", offerTime));
		}

		public void Set_AM_Offer_Time_Started(int xpLevel, int level)
		{
			// Only two parameters, with no user_id, unlike One_Time_Offer_AM.
			Send("AM_Offer_Time_Started", new Parameter("xp_level", xpLevel), new Parameter("level", level));
		}

		public void SET_ATM_Purchase_Events(int xpLevel, int cuisineId, string screen, int level, int remainingHours, int remainingMinutes,
			int remainingSeconds, string userId, int gems)
		{
			// The method's "SET_" and "_Events" do not reach Firebase; the event is
			// "ATM_Purchase". The remaining time arrives already split into hours, minutes and
			// seconds by the caller.
			Send("ATM_Purchase", new Parameter("xp_level", xpLevel), new Parameter("cuisine_id", cuisineId),
				new Parameter("screen", screen), new Parameter("level", level), new Parameter("remaining_hours", remainingHours),
				new Parameter("remaining_minutes", remainingMinutes), new Parameter("remaining_seconds", remainingSeconds),
				new Parameter("user_id", userId), new Parameter("gems", gems));
		}

		#endregion

		#region Decor

		public void Set_Decor_Upgrade_Event(int xpLevel, string screen, string itemName, int upgradeLevel, int coins, int gems, int xpGained,
			int level)
		{
			// Eight parameters. upgrade_level is the level reached, as passed by the caller.
			Send("Decor_Upgrade", new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("item_name", itemName), new Parameter("upgrade_level", upgradeLevel), new Parameter("coins", coins),
				new Parameter("gems", gems), new Parameter("xp_gained", xpGained), new Parameter("level", level));
		}

		public void Set_Decor_Time_Skipped_Event(int xpLevel, string screen, string itemName, int upgradeLevel, int gemsSpent,
			string marketType, int level)
		{
			// market_type is free text from the caller.
			Send("Decor_Time_Skipped", new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("item_name", itemName), new Parameter("upgrade_level", upgradeLevel), new Parameter("gems_spent", gemsSpent),
				new Parameter("market_type", marketType), new Parameter("level", level));
		}

		#endregion

		#region Video ads

		public void Set_Video_Ad_Requested_Event(int xpLevel, string screen, int level, string placement, int cuisineId)
		{
			// The argument order differs between the video-ad methods: placement comes fourth
			// here, third in Watched and the Plus events, and last in Failed and Canceled. Because
			// screen and placement are both strings, swapping them still compiles.
			Send("Video_Ad_Requested", new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("level", level), new Parameter("placement", placement), new Parameter("cuisine_id", cuisineId));
		}

		// UIIapCard passes its video_ads_requested/video_ads_watched (both 0) where the others pass coins and gems.
		public void Set_Video_Ad_Watched_Event(int xpLevel, string screen, string placement, int coins, int gems, int level, int cuisineId)
		{
			// coins and gems are plain ints, recorded exactly as passed.
			Send("Video_Ad_Watched", new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("placement", placement), new Parameter("coins", coins), new Parameter("gems", gems),
				new Parameter("level", level), new Parameter("cuisine_id", cuisineId));
		}

		public void Set_Video_Ad_Failed_Event(int xpLevel, string screen, int level, int cuisineId, string placement)
		{
			// Failed and Canceled take identical argument lists and differ only in the event name.
			Send("Video_Ad_Failed", new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("level", level), new Parameter("cuisine_id", cuisineId), new Parameter("placement", placement));
		}

		public void Set_Video_Ad_Canceled_Event(int xpLevel, string screen, int level, int cuisineId, string placement)
		{
			Send("Video_Ad_Canceled", new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("level", level), new Parameter("cuisine_id", cuisineId), new Parameter("placement", placement));
		}

		public void Set_Video_Ads_3Plus_Event(int xpLevel, string screen, string placement, int level, int cuisineId)
		{
			// The five Plus methods pass a fixed event name to SendVideoAdsPlus. None of them
			// checks a count: the caller decides when a 3, 5, 10, 25 or 50 threshold has been
			// crossed.
			SendVideoAdsPlus("Video_Ads_3Plus", xpLevel, screen, placement, level, cuisineId);
		}

		public void Set_Video_Ads_5Plus_Event(int xpLevel, string screen, string placement, int level, int cuisineId)
		{
			SendVideoAdsPlus("Video_Ads_5Plus", xpLevel, screen, placement, level, cuisineId);
		}

		public void Set_Video_Ads_10Plus_Event(int xpLevel, string screen, string placement, int level, int cuisineId)
		{
			SendVideoAdsPlus("Video_Ads_10Plus", xpLevel, screen, placement, level, cuisineId);
		}

		public void Set_Video_Ads_25Plus_Event(int xpLevel, string screen, string placement, int level, int cuisineId)
		{
			SendVideoAdsPlus("Video_Ads_25Plus", xpLevel, screen, placement, level, cuisineId);
		}

		public void Set_Video_Ads_50Plus_Event(int xpLevel, string screen, string placement, int level, int cuisineId)
		{
			SendVideoAdsPlus("Video_Ads_50Plus", xpLevel, screen, placement, level, cuisineId);
		}

		void SendVideoAdsPlus(string eventName, int xpLevel, string screen, string placement, int level, int cuisineId)
		{
			// Shared body of the Plus events: five parameters in the Plus methods' argument order.
			Send(eventName, new Parameter("xp_level", xpLevel), new Parameter("screen", screen),
				new Parameter("placement", placement), new Parameter("level", level), new Parameter("cuisine_id", cuisineId));
		}

		#endregion

		#region First-time (FTUE) events: the callers send each once, under their is_… PlayerPrefs keys,
		// except SetFTUE_Tap_On_Free_Button_Decor_Event

		public void SetFTUE_Tap_On_Cuisine_Event() { Send("FTUE_Tap_On_Cuisine"); }
		/// <summary>
		/// Each FTUE method sends a bare name with no parameters, so Firebase records only that the
		/// step happened.
		/// </summary>
		public void SetFTUE_Tap_On_Enter_Event() { Send("FTUE_Tap_On_Enter"); }
		public void SetFTUE_FT_Cuisine_Claim_Event() { Send("FTUE_FT_Cuisine_Claim"); }
		public void SetFTUE_Tap_On_Level1_Event() { Send("FTUE_Tap_On_Level1"); }
		public void SetFTUE_Tap_On_Play_Button_Event() { Send("FTUE_Tap_On_Play_Button"); }
		public void SetFTUE_Tap_On_Collect_Button_Event() { Send("FTUE_Tap_On_Collect_Button"); }
		public void SetFTUE_FT_Xp_LevelUP_Event() { Send("FTUE_FT_Xp_LevelUP"); }
		public void SetFTUE_FT_Level_Completed_Event() { Send("FTUE_FT_Level_Completed"); }
		public void SetFTUE_FT_Level_Failed_Event() { Send("FTUE_FT_Level_Failed"); }
		public void SetFTUE_FT_Trashing_Event() { Send("FTUE_FT_Trashing"); }
		public void SetFTUE_Food_Burnt_For_The_First_Time_Event() { Send("FTUE_Food_Burnt_For_The_First_Time"); }
		public void SetFTUE_HotPlate_Unlocked_Event() { Send("FTUE_HotPlate_Unlocked"); }
		public void SetFTUE_Chai_Filled_Event() { Send("FTUE_Chai_Filled"); }
		public void SetFTUE_Tap_On_Next_Button_Market_Event() { Send("FTUE_Tap_On_Next_Button_Market"); }
		public void SetFTUE_Tap_On_Next_Button_Result_Screen_Event() { Send("FTUE_Tap_On_Next_Button_Result_Screen"); }

		/// <summary>
		/// Only these nine levels have Enter and Complete events, and each of the two lists covers
		/// the same nine level numbers.
		/// </summary>
		public void SetFTUE_Enter_Level4_Event() { Send("FTUE_Enter_Level4"); }
		public void SetFTUE_Enter_Level6_Event() { Send("FTUE_Enter_Level6"); }
		public void SetFTUE_Enter_Level8_Event() { Send("FTUE_Enter_Level8"); }
		public void SetFTUE_Enter_Level10_Event() { Send("FTUE_Enter_Level10"); }
		public void SetFTUE_Enter_Level11_Event() { Send("FTUE_Enter_Level11"); }
		public void SetFTUE_Enter_Level13_Event() { Send("FTUE_Enter_Level13"); }
		public void SetFTUE_Enter_Level18_Event() { Send("FTUE_Enter_Level18"); }
		public void SetFTUE_Enter_Level21_Event() { Send("FTUE_Enter_Level21"); }
		public void SetFTUE_Enter_Level23_Event() { Send("FTUE_Enter_Level23"); }

		public void SetFTUE_Complete_Level4_Event() { Send("FTUE_Complete_Level4"); }
		public void SetFTUE_Complete_Level6_Event() { Send("FTUE_Complete_Level6"); }
		public void SetFTUE_Complete_Level8_Event() { Send("FTUE_Complete_Level8"); }
		public void SetFTUE_Complete_Level10_Event() { Send("FTUE_Complete_Level10"); }
		public void SetFTUE_Complete_Level11_Event() { Send("FTUE_Complete_Level11"); }
		public void SetFTUE_Complete_Level13_Event() { Send("FTUE_Complete_Level13"); }
		public void SetFTUE_Complete_Level18_Event() { Send("FTUE_Complete_Level18"); }
		public void SetFTUE_Complete_Level21_Event() { Send("FTUE_Complete_Level21"); }
		public void SetFTUE_Complete_Level23_Event() { Send("FTUE_Complete_Level23"); }

		/// <summary>
		/// Booster numbers 1 to 3 are fixed in the names. Tap, Enter and Activate each have one
		/// method per number.
		/// </summary>
		public void SetFTUE_Tap_On_Booster1_Icon_Event() { Send("FTUE_Tap_On_Booster1_Icon"); }
		public void SetFTUE_Tap_On_Booster2_Icon_Event() { Send("FTUE_Tap_On_Booster2_Icon"); }
		public void SetFTUE_Tap_On_Booster3_Icon_Event() { Send("FTUE_Tap_On_Booster3_Icon"); }
		public void SetFTUE_Enter_Level_With_Booster1_Event() { Send("FTUE_Enter_Level_With_Booster1"); }
		public void SetFTUE_Enter_Level_With_Booster2_Event() { Send("FTUE_Enter_Level_With_Booster2"); }
		public void SetFTUE_Enter_Level_With_Booster3_Event() { Send("FTUE_Enter_Level_With_Booster3"); }
		public void SetFTUE_Activate_Booster1_For_1st_Time_Event() { Send("FTUE_Activate_Booster1_For_1st_Time"); }
		public void SetFTUE_Activate_Booster2_For_1st_Time_Event() { Send("FTUE_Activate_Booster2_For_1st_Time"); }
		public void SetFTUE_Activate_Booster3_For_1st_Time_Event() { Send("FTUE_Activate_Booster3_For_1st_Time"); }

		public void SetFTUE_Tap_On_Equipment_Section_Event() { Send("FTUE_Tap_On_Equipment_Section"); }
		public void SetFTUE_Tap_On_Chai_Dispenser_Event() { Send("FTUE_Tap_On_Chai_Dispenser"); }
		public void SetFTUE_Tap_On_Upgrade_Button_Event() { Send("FTUE_Tap_On_Upgrade_Button"); }
		public void SetFTUE_Early_Unlock_Gulab_Jamun_Event() { Send("FTUE_Early_Unlock_Gulab_Jamun"); }

		public void SetFTUE_FT_Visit_Decor_Upgrade_Event() { Send("FTUE_FT_Visit_Decor_Upgrade"); }
		public void SetFTUE_Is_Tap_On_Video_Decor_Event() { Send("FTUE_Is_Tap_On_Video_Decor"); }
		public void SetFTUE_Is_Tap_On_Gems_Decor_Event() { Send("FTUE_Is_Tap_On_Gems_Decor"); }
		// meDecoreItem calls this at each free upgrade in the decor tutorial with no key of its own,
		// so it is sent once here.
		public void SetFTUE_Tap_On_Free_Button_Decor_Event()
		{
			// GetInt returns 0 for a key never set, so the first call on a device sends the event
			// and stores 1; later calls find 1 and send nothing.
			if (PlayerPrefs.GetInt("is_Tap_On_Free_Button_Decor") == 0)
			{
				Send("FTUE_Tap_On_Free_Button_Decor");
				// Set after Send, so the stored 1 records that the call was made, whether or not
				// Send actually logged the event.
				PlayerPrefs.SetInt("is_Tap_On_Free_Button_Decor", 1);
			}
		}

		/// <summary>
		/// These cuisine-step events follow the same bare-name pattern; each name is the method
		/// name without "Set" and "_Event".
		/// </summary>
		public void SetFTUE_Tap_On_Pav_Event() { Send("FTUE_Tap_On_Pav"); }
		public void SetFTUE_Tap_On_Raw_Vada_Event() { Send("FTUE_Tap_On_Raw_Vada"); }
		public void SetFTUE_Tap_On_MP_Event() { Send("FTUE_Tap_On_MP"); }
		public void SetFTUE_Tap_On_Raw_Bhaji_PB_Event() { Send("FTUE_Tap_On_Raw_Bhaji_PB"); }
		public void SetFTUE_Tap_On_Raw_Bhaji_HP_Event() { Send("FTUE_Tap_On_Raw_Bhaji_HP"); }
		public void SetFTUE_Tap_On_Sandwich_machine_Event() { Send("FTUE_Tap_On_Sandwich_machine"); }
		public void SetFTUE_Assemble_Vada_Into_Pav_Event() { Send("FTUE_Assemble_Vada_Into_Pav"); }
		public void SetFTUE_Assemble_Chutney_To_VadaPav_Event() { Send("FTUE_Assemble_Chutney_To_VadaPav"); }
		public void SetFTUE_Assemble_Mirchi_To_VadaPav_Event() { Send("FTUE_Assemble_Mirchi_To_VadaPav"); }
		public void SetFTUE_Assemble_Onion_To_PavBhaji_Event() { Send("FTUE_Assemble_Onion_To_PavBhaji"); }
		public void SetFTUE_Assemble_Bhaji_To_MP_Event() { Send("FTUE_Assemble_Bhaji_To_MP"); }
		public void SetFTUE_Drag_And_Drop_To_Hot_Plate_Event() { Send("FTUE_Drag_And_Drop_To_Hot_Plate"); }
		public void SetFTUE_Waiting_For_Bhaji_To_Be_Cooked_PB_Event() { Send("FTUE_Waiting_For_Bhaji_To_Be_Cooked_PB"); }
		public void SetFTUE_Waiting_For_Bhaji_To_Be_Cooked_HP_Event() { Send("FTUE_Waiting_For_Bhaji_To_Be_Cooked_HP"); }
		public void SetFTUE_Serve_VadaPav_To_Customer_Event() { Send("FTUE_Serve_VadaPav_To_Customer"); }
		public void SetFTUE_Serve_Chai_To_Customer_Event() { Send("FTUE_Serve_Chai_To_Customer"); }
		public void SetFTUE_Serve_VadaPav_With_Chutney_Event() { Send("FTUE_Serve_VadaPav_With_Chutney"); }
		public void SetFTUE_Serve_VadaPav_With_Mirchi_Event() { Send("FTUE_Serve_VadaPav_With_Mirchi"); }
		public void SetFTUE_Serve_PavBhaji_With_Onion_Event() { Send("FTUE_Serve_PavBhaji_With_Onion"); }
		public void SetFTUE_Serve_Sandwich_To_Customer_Event() { Send("FTUE_Serve_Sandwich_To_Customer"); }

		#endregion
	}
}
