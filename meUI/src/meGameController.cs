/*
 * Central game controller: one scene object, exposed through the static instance, that owns the
 * saved PlayerData and the XP table, and routes back-button presses to whichever screen is open.
 * Awake finds the instance, reads the XP table and loads the encrypted save file; Start then runs
 * InitPlayerData, which waits for the cuisine config, creates a save on first launch and schedules
 * the XP level check. Most per-cuisine reads and writes (upgrade stores, level info, serve and
 * burn counters) go through currentCusineStack, so getCurrentCuisineStack must run before them.
 * Setters change the in-memory data; only some call Save, which writes the whole PlayerData back
 * to disk.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class meGameController : MonoBehaviour
{

	/// <summary>
	/// Chooses which branch of Escapefunctions runs and whether getXPlevel writes to the HUD or
	/// queues values for the in-game display.
	/// </summary>
	public GameState gameState = GameState.idle;
	public ScreenState screenstate = ScreenState.WorldMap;
	/// <summary>
	/// Static, so every script reads one shared copy; LoadData replaces the whole object, so
	/// references kept to its old nested data go stale.
	/// </summary>
	public static PlayerData playerData;
	public GlobalConfig globalData;
	/// <summary>
	/// Set by Initialize or initi through FindObjectOfType; getInstance returns this field.
	/// </summary>
	public static meGameController instance = null;
	/// <summary>
	/// The unlocked cuisine whose data all per-cuisine methods here read and write; stays null
	/// until getCurrentCuisineStack selects one.
	/// </summary>
	CuisineStack currentCusineStack;

	public bool gamePlayStarted;
	/// <summary>
	/// Set with gamePlayXPIndex by ShowXP_LevelUp when a level-up happens during play, so the popup
	/// can be shown after the level ends.
	/// </summary>
	public bool isGamePlayXPlevelUp;
	public int gamePlayXPIndex;

	public static bool isDataLoaded;
	/// <summary>
	/// Running XP total; LoadData reads it from the save, and getXPlevel and SaveCurrency_Data copy
	/// it back into playerCurrencyStack._xp.
	/// </summary>
	public int TotalPlayer_XP;
	/// <summary>
	/// XP of the level just played; SetLevelProgression and unlockLevel keep it only when it beats
	/// the stored best.
	/// </summary>
	public int levelXPEarned;

	string dataPath, dataPath2;
	public XPData xpValues;
	public CuisineUnlockConfig cuisineUnlockValues;

	public float score = 0f;


	public bool useFillMeter;
	public bool addTimeBonus_Runtime;
	bool PausedStatus;

	/// <summary>
	/// Stars from the current level, added to the saved total by getTotalStars.
	/// </summary>
	public int totalstars;

	public bool stopRawBurning;
	public bool stopRawProcessing;

	[Space(10)]
	public bool unlockAllLevels;
	public int TotalCuisines;


	[Space(50)]
	public List<string> ftueEventNames;
	public int PerLevelCoins;
	public ScreenState tempScreenState, tempScreenStateForUpgradeScreens, tempScreenStateForMarket;

    [Header("For Patience Bar color")]
	public Color orangeColorBar;

    [Header("For booster TakeAway PopUp Colors")]
	public Color takeAwayColorLerp1;
	public Color takeAwayColorLerp2;
	public float takeAwayLerpSpeed;
	int totalunlockedcuisines;

	[Space(20)]
	[Header("For booster TakeAway PopUp Colors")]
	public List<IngredientBurntColData> burntColorData;
	public float ingBurntLerpSpeed;

	[HideInInspector]
	public int currentXpIndex;
	/// <summary>
	/// Multicast delegates built by GetAudioSources from every meAudio in the scene.
	/// </summary>
	public Action Audioactioins = null, StopAllInGameSfx = null;

	public bool FirstLaunch;
	public bool canAccess;

	[HideInInspector]
	public bool BoosterFtue;
	public Transform CoinsBonus, GemsBonus;

	/// <summary>
	/// Index of the XP level whose coin and gem reward is pending; FirstGiveAway and RewardXP read
	/// it and RewardXP resets it to 0.
	/// </summary>
	int xpLevelUpIndex;

	/// <summary>
	/// Map each product or ingredient ID to its position in the matching list of the current
	/// cuisine, so the index-based counter methods can be called by ID.
	/// </summary>
	public Dictionary<int, int> tempServeData = new Dictionary<int, int>();
	public Dictionary<int, int> tempburntprodData = new Dictionary<int, int>();
	public Dictionary<int, int> tempburntingData = new Dictionary<int, int>();

	/// <summary>
	/// Holds the last colour getBurntColor found and is returned again when a name has no match.
	/// </summary>
	Color tempColor = Color.white;

	/// <summary>
	/// Read-only view of the selected cuisine's data; only getCurrentCuisineStack changes it.
	/// </summary>
	public CuisineStack CurrentCusineStack
	{
		get
		{
			return currentCusineStack;
		}
	}

	void Awake()
	{
		PerLevelCoins = 0;

		if(PlayerPrefs.GetInt("FtueStart") == 1)
		{
			canAccess = true;
		}
		else
		{
			canAccess = true;
		}

		// Sets instance first, so code that runs during this Awake can already use getInstance.
		Init();
		gameState = GameState.idle;
		screenstate = ScreenState.WorldMap;
		tempScreenState = ScreenState.WorldMap;
		tempScreenStateForMarket = ScreenState.none;
		tempScreenStateForUpgradeScreens = ScreenState.none;

		// Save and LoadData use dataPath.
		dataPath = Application.persistentDataPath + "/MasalaMadness.gd";
		dataPath2 = Application.persistentDataPath + "/MasalaMadness2.gd";

		BoosterFtue = false;

		// A fresh PlayerData is in place before loading, so playerData is never null even when no
		// save exists or reading it fails.
		playerData = new PlayerData();

		#region Init XpData



		// The XP table loads before the save, and neither depends on the cuisine config, which
		// InitPlayerData waits for later.
		LoadXpData();
		LoadData();

		#endregion

		FirstLaunch = true;
		PausedStatus = false;
	}

	/// <summary>
	/// Waits three seconds and then sends the launch analytics event with the current level and
	/// currency totals.
	/// </summary>
	IEnumerator GameLaunchAnalytics()
	{
		yield return new WaitForSeconds(3f);
		meAnalyticsManager.instance.Set_Game_Launch_Event(getInstance.getXPlevel(), playerData.userID, playerData.playerCurrencyStack._coins, playerData.playerCurrencyStack._gems,
															playerData.playerCurrencyStack._coinsTotalEarned, playerData.playerCurrencyStack._coinsSpent, playerData.playerCurrencyStack._gemsTotalEarned,
															playerData.playerCurrencyStack._gemsSpent,
															playerData.sumVideoAdSuccess, totalunlockedcuisines, playerData.sessionNumber, (int)playerData.UserLifeTimeSpent, playerData.IAPRepeatCount);
	}

	void Start()
	{
		totalunlockedcuisines = 0;

		Audioactioins = null;
		StopAllInGameSfx = null;
		// Started by name, so the method name string must stay in step with InitPlayerData.
		StartCoroutine("InitPlayerData");
	}

	IEnumerator InitPlayerData()
	{
		// Runs LoadCuisineConfigData on the cuisine controller and waits for it to finish, so
		// cuisine data exists before the save is checked or created.
		yield return meCuisineController.instance.StartCoroutine("LoadCuisineConfigData");
		if (!File.Exists(dataPath))
		{
			playerData.Init();
			print("...........................................path did not exist.......................");
			Save();
			// Read back, so the nested data a new PlayerData leaves null hold the save's defaults.
			LoadData();
		}
		else
		{
			print("...........................................path exist.......................");

			// An existing save was already read in Awake; here its cuisine list is checked against
			// the loaded config.
			playerData.verifyCuisineStack();
		}
		// Cuisine IDs are 1-based, so list position i is checked as ID i+1; with three cuisines of
		// which IDs 1 and 2 are unlocked, the count becomes 2.
		for(int i = 0; i < playerData.cuisineStack.Count; i++)
		{
			if (playerData.GetCuisineUnlockStatus(i+1))
			{
				totalunlockedcuisines++;
			}
		}
		

       

        // Invoke calls getXPlevel by name after half a second and discards its return value; the
        // delay runs on scaled time.
        Invoke("getXPlevel", 0.5f);
        UIRoot.root.uiSettings.InitSettings();
		useFillMeter = false;
		// Only changes memory; the new session count reaches disk with the next Save.
		playerData.sessionNumber++;

        yield return null;

    }

	/// <summary>
	/// Takes a 1-based cuisine ID; when that cuisine is locked, the previously selected stack stays
	/// current.
	/// </summary>
	public void getCurrentCuisineStack(int selectedCuisineId)
	{

		if (playerData.GetCuisineUnlockStatus(selectedCuisineId))
		{
			CuisineStack cuisineStack = playerData.cuisineStack[selectedCuisineId - 1];
			currentCusineStack = cuisineStack;
		}

	}

	/// <summary>
	/// Rebuilds the ID-to-index map; Dictionary.Add throws if two entries share an ID.
	/// </summary>
	public void setTempServeProductDataDictionary()
	{
		tempServeData.Clear();
		for(int i = 0; i < currentCusineStack.timesproductserved.Count; i++)
		{
			tempServeData.Add(currentCusineStack.timesproductserved[i].ID,i);
		}
	}

	public void setTempBurntProductDataDictionary()
	{
		tempburntprodData.Clear();
		for (int i = 0; i < currentCusineStack.timesproductBurnt.Count; i++)
		{
			tempburntprodData.Add(currentCusineStack.timesproductBurnt[i].ID, i);
		}
	}

	public void setTempBurntingrediantDataDictionary()
	{
		tempburntingData.Clear();
		for (int i = 0; i < currentCusineStack.timesIngrediantBurnt.Count; i++)
		{
			tempburntingData.Add(currentCusineStack.timesIngrediantBurnt[i].ID, i);
		}
	}

	public void Init()
	{
		Initialize();
	}

	/// <summary>
	/// Elapsed time since the splash stamp in PlayerPrefs; TimeSpan.Seconds is only the seconds
	/// part, so 75 elapsed seconds are sent as 15.
	/// </summary>
	void GetLoadingTime(){
		DateTime start_time = DateTime.Parse(PlayerPrefs.GetString("SplashLoadingTime"));
		TimeSpan timeSpan = new TimeSpan();
		timeSpan = DateTime.Now - start_time;
		meAnalyticsManager.instance.Set_LoadingTime_Event(timeSpan.Seconds);
	}

	

	#region IAP TIMER LOGIC
	/// <summary>
	/// A steps value of 0 resets the timer step count of shop entry index; any other value adds
	/// exactly one to it, whatever steps is.
	/// </summary>
	public void setIapTimerData(int index,int steps)
	{
		int tempSteps=0;
		if(playerData.IAPShopTimerData != null){
			// The entry is copied out, changed and written back, which matters if ShopTimerData is
			// a struct.
			if(steps==0){
				tempSteps = 0;
				ShopTimerData tempshopTimerData = playerData.IAPShopTimerData[index];
				tempshopTimerData.TimerStepCount=tempSteps;
				playerData.IAPShopTimerData[index] = tempshopTimerData;
			}else{
				ShopTimerData tempshopTimerData = playerData.IAPShopTimerData[index];
				tempSteps = tempshopTimerData.TimerStepCount + 1;
				tempshopTimerData.TimerStepCount=tempSteps;
				playerData.IAPShopTimerData[index] = tempshopTimerData;
			}
		}
		// Saves even when no timer data exists.
		Save();
	}
	#endregion

	#region escape BUTTION CLICK FOR QUIT POP UP
	/// <summary>
	/// Escapefunctions this instance.
	/// </summary>
	public void Escapefunctions()
	{
		// Back-button handling: most cases first set screenstate to none and then close the screen
		// that matches the current state.
		if (gameState == GameState.idle)
		{
			switch (screenstate)
			{

				case ScreenState.WorldMap:
					UIRoot.root.UIQuit.manualShow();
					screenstate = ScreenState.none;
					break;


				case ScreenState.cuisineStates:
					screenstate = ScreenState.none;
					if (UIRoot.root.worldmap != null)
					{
						UIRoot.root.worldmap.closeWorldPopUp();
					}
					break;


				case ScreenState.Market:
					screenstate = ScreenState.none;
					// A market opened from level selection closes with argument 1, otherwise with
					// 2; the decor screen follows the same rule.
					if (tempScreenStateForUpgradeScreens != ScreenState.LevelSelection)
					{
						UIRoot.root.marketData.OnMarketClose(2);
					}
					else
					{
						UIRoot.root.marketData.OnMarketClose(1);
					}

					break;


				case ScreenState.decore:
					screenstate = ScreenState.none;
					if (tempScreenStateForUpgradeScreens != ScreenState.LevelSelection)
					{
						UIRoot.root.uiDecore.OnDecorClose(2);
					}
					else
					{
						UIRoot.root.uiDecore.OnDecorClose(1);
					}

					break;

				case ScreenState.LevelSelection:
					screenstate = ScreenState.none;
					UIRoot.root.levelSelection.LevelSelectionHide(0);
					break;

				case ScreenState.Settings:
					screenstate = ScreenState.none;
					UIRoot.root.uiSettings.SettingButtonClose();
					break;

				case ScreenState.PreLevel:
					screenstate = ScreenState.none;
					UIRoot.root.preLevelSelect.PreLevelSelectClose(0);
					break;

				case ScreenState.result:
					screenstate = ScreenState.none;
					UIRoot.root.result.ResultHide(1);
					break;

				case ScreenState.Shop:
					screenstate = ScreenState.none;
					UIRoot.root.uiShop.closeButton();
					break;

				// Quit and LevelUp leave screenstate unchanged.
				case ScreenState.Quit:
					UIRoot.root.UIQuit.NativeClosePopUp();
					break;

				case ScreenState.LevelUp:
					break;

				case ScreenState.FeedBack:
					screenstate = ScreenState.none;
					UIRoot.root.UiFeedBack.NativeClosePopUp();
					break;

				case ScreenState.NoCoins:
					screenstate = ScreenState.none;
					UIRoot.root.UINoCoins.NativeClosePopUp();
					break;

				case ScreenState.NoJem:
					screenstate = ScreenState.none;
					UIRoot.root.UINoJems.NativeClosePopUp();
					break;

				case ScreenState.Offer:
					screenstate = ScreenState.none;
					UIRoot.root.UIOffer.NativeClosePopUp();
					break;

				case ScreenState.noNet:
					screenstate = ScreenState.none;
					UIRoot.root.UIConnection.NativeClosePopUp();
					break;

				case ScreenState.NoAds:
					screenstate = ScreenState.none;
					UIRoot.root.UIAds.NativeClosePopUp();
					break;

				case ScreenState.Info:
					screenstate = ScreenState.none;
					UIRoot.root.UIInfo.NativeClosePopUp();
					break;

				case ScreenState.Task:
					screenstate = ScreenState.none;
					UITasks.instance.CloseButton();
					break;

				case ScreenState.AutoMachineOffer:
					screenstate = ScreenState.none;
					UIRoot.root.marketData.RejectedAutoMachineOffer();
					UIRoot.root.UIOfferAutoMachine.NativeClosePopUp();
					break;

				case ScreenState.cuisineUnlockScreen:
					screenstate = ScreenState.none;
					UIRoot.root.worldmap.closeWorldPopUp();
					break;

				case ScreenState.comingSoon:
					screenstate = ScreenState.none;
					UIRoot.root.worldmap.closeWorldPopUp();
					break;

				case ScreenState.creditScreen:
					screenstate = ScreenState.none;
					UIRoot.root.uicredit.OnClose();
					break;

				case ScreenState.decoreStateScreen:

					screenstate = ScreenState.none;
					UIRoot.root.uiDecore.OpenStatsPopup(false);
					break;

				case ScreenState.BoosterPanel:
					screenstate = ScreenState.none;
					UIRoot.root.preLevelSelect.BoosterSelectClose();
					break;
			}
		}

		// During play, back on the game screen opens the pause menu and back on the pause menu
		// closes it.
		if (gameState == GameState.Playing)
		{
			switch (screenstate)
			{

				case ScreenState.none:
					break;

				case ScreenState.Pause:
					screenstate = ScreenState.none;
					UIRoot.root.pause.PauseCloseAnimation();
					break;

				case ScreenState.goalBoard:
					break;

				case ScreenState.InGame:
					screenstate = ScreenState.none;
					UIRoot.root.pause.Show();
					break;

				case ScreenState.Settings:
					screenstate = ScreenState.none;
					UIRoot.root.uiSettings.SettingButtonClose();
					break;

				case ScreenState.NoJem:
					screenstate = ScreenState.none;
					UIRoot.root.UINoJems.NativeClosePopUp();
					break;

				case ScreenState.NoAds:
					screenstate = ScreenState.none;
					UIRoot.root.UIAds.NativeClosePopUp();
					break;

				case ScreenState.Shop:
					screenstate = ScreenState.none;
					UIRoot.root.uiShop.closeButton();
					break;

				case ScreenState.creditScreen:
					screenstate = ScreenState.none;
					UIRoot.root.uicredit.OnClose();
					break;
			}
		}
	}
	#endregion


	/// <summary>
	/// Looks up the scene's controller and stores it in the static instance before returning it.
	/// </summary>
	public static meGameController Initialize()
	{
		instance = FindObjectOfType<meGameController>();
		Debug.LogError("instance:");
		return instance;
	}

	public static void initi()
	{
		instance = FindObjectOfType<meGameController>();
	}

	/// <summary>
	/// Clears both delegates first, so repeated calls do not subscribe the same meAudio twice.
	/// </summary>
	public void GetAudioSources()
	{
		StopAllInGameSfx = null;
		Audioactioins = null;
		meAudio[] audios = FindObjectsOfType<meAudio>();
		foreach (meAudio s in audios)
		{
			StopAllInGameSfx += s.StopInGameSfx;
			Audioactioins += s.Mute;
		}
	}

	public static meGameController getInstance
	{
		get
		{
			return meGameController.instance;
		}
	}
    #region XP sectionbr 
    /// <summary>
    /// Finds the player's XP level index from TotalPlayer_XP, gives or shows any reward not yet
    /// claimed, pushes progress to the HUD or in-game lists and saves. Example with level 0 = (0,
    /// 100] and level 1 = (100, 250]: 180 XP gives index 1, 80 XP into the level, a span of 150 and
    /// level number 2; 50 XP gives index 0 and 50 XP into it.
    /// </summary>
    public int getXPlevel()
	{
		int _totalXPValue = TotalPlayer_XP;

		int _returnIndex = 0;
		bool haveXP = false;
		// If the total exceeds every level's max, nothing matches and the index stays 0 with the
		// full total.
		for (int i = 0; i < xpValues.xpValues.Length; i++)
		{
			// Totals at or below level 0's max skip the range search and are handled in the else
			// branch on the first pass.
			if (_totalXPValue > xpValues.xpValues[0].max)
			{
				if (_totalXPValue > xpValues.xpValues[i].min && _totalXPValue <= xpValues.xpValues[i].max)
				{
					_returnIndex = i;
					_totalXPValue = _totalXPValue - xpValues.xpValues[i].min;
					if (playerData.rewardCheck.Count > 0)
					{
						currentXpIndex = _returnIndex;

						if (!playerData.rewardCheck[i] && !haveXP)
						{
							if (playerData.firstXpLevelUp != 0)
							{
								ShowXP_LevelUp(_returnIndex);
							}
							else
							{
								xpLevelUpIndex = _returnIndex;
								FirstGiveAway();
								playerData.rewardCheck[i] = true;
								playerData.firstXpLevelUp = 1;
								Save();
							}

							haveXP = true;
						}
					}
					else
					{
						// rewardCheck is empty: it gets one false flag per XP level, and the call
						// repeats, which runs the whole method including its save and HUD update
						// before this call finishes its own tail.
						for (int j = 0; j < xpValues.xpValues.Length; j++)
						{
							playerData.rewardCheck.Add(false);
						}

						// The recursive result is discarded; this call continues with its own
						// unchanged index.
						getXPlevel();
					}
					break;
				}
			}
			else
			{
				// Reached only when i is 0, so the index is always 0 here.
				_returnIndex = i;
				_totalXPValue = _totalXPValue - xpValues.xpValues[0].min;

				if (playerData.rewardCheck.Count > 0)
				{
					currentXpIndex = _returnIndex;

					// The very first level reached is credited at once through FirstGiveAway
					// instead of the popup; later levels go to ShowXP_LevelUp.
					if (!playerData.rewardCheck[i] && !haveXP)
					{
						if (playerData.firstXpLevelUp != 0)
						{
							ShowXP_LevelUp(_returnIndex);
						}
						else
						{
							xpLevelUpIndex = _returnIndex;
							playerData.rewardCheck[i] = true;
							FirstGiveAway();
							playerData.firstXpLevelUp = 1;
							Save();
						}

						haveXP = true;
					}
				}
				else
				{
					for (int j = 0; j < xpValues.xpValues.Length; j++)
					{
						playerData.rewardCheck.Add(false);
					}

					getXPlevel();
				}
				break;
			}
		}
		// Keeps the saved XP field in step with the running total.
		playerData.playerCurrencyStack._xp = TotalPlayer_XP;
		// Sends the launch analytics once per run, on the first call after Awake.
		if(FirstLaunch)
		{
			int xpLevel = _returnIndex + 1;
			string screen = tempScreenState.ToString();
			int coinsRewarded = xpValues.xpValues[currentXpIndex].gain._coins;
			int gemsRewarded = xpValues.xpValues[currentXpIndex].gain._gems;
			string userId = playerData.userID;
			meAnalyticsManager.instance.Set_Game_Launch_Event(xpLevel, playerData.userID, playerData.playerCurrencyStack._coins, playerData.playerCurrencyStack._gems,
																playerData.playerCurrencyStack._coinsTotalEarned, playerData.playerCurrencyStack._coinsSpent, playerData.playerCurrencyStack._gemsTotalEarned,
																playerData.playerCurrencyStack._gemsSpent, playerData.sumVideoAdSuccess, totalunlockedcuisines, playerData.sessionNumber, (int)playerData.UserLifeTimeSpent,
																playerData.IAPRepeatCount);
			FirstLaunch = false;
		}

		// The HUD is updated only on idle screens; during play the values are queued in the
		// meUIReferences lists.
		if (gameState == GameState.idle)
		{
			UIRoot.root.hud.SetXPText(_totalXPValue,
				xpValues.xpValues[_returnIndex >= 0 ? _returnIndex : _returnIndex + 1].max - xpValues.xpValues[_returnIndex >= 0 ? _returnIndex : _returnIndex + 1].min,
				_returnIndex + 1);
		}
		else
		{
			meUIReferences.instance.InGameXPValue.Add(_totalXPValue);
			meUIReferences.instance.InGameMaxXP.Add(xpValues.xpValues[_returnIndex >= 0 ? _returnIndex : _returnIndex + 1].max - xpValues.xpValues[_returnIndex >= 0 ? _returnIndex : _returnIndex + 1].min);
			meUIReferences.instance.InGameXPLevel.Add(_returnIndex + 1);

		}

		// Stores the 0-based index; the displayed level number is this plus one.
		playerData.xpLevel = _returnIndex;
		Save();

		return _returnIndex;
	}

	/// <summary>
	/// On idle screens shows the level-up popup at once; during play it only records the level so
	/// it can be shown later.
	/// </summary>
	public void ShowXP_LevelUp(int index)
	{
		if (getInstance.gameState == GameState.idle)
		{
			xpLevelUpIndex = index;
			getInstance.gamePlayStarted = false;

			int playerXPLevel= currentXpIndex + 1;
			string screen = tempScreenState.ToString();
			int coinsRewarded = xpValues.xpValues[currentXpIndex].gain._coins;
			int gemsRewarded = xpValues.xpValues[currentXpIndex].gain._gems;
			// Default player level at which the cuisine level-up popup is used; cuisine info data,
			// when present, replaces it with the second cuisine's XpRequired plus one.
			int unlockLevel = 6;

			if(UIRoot.root.CInfoData != null)
			{
				unlockLevel = UIRoot.root.CInfoData.CuisineInfos[1].XpRequired + 1;
			}
			

            // Example: XpRequired 5 makes level 6 show the cuisine popup, and every other level
            // shows the normal one.
            if (playerXPLevel == unlockLevel)
            {
				UIRoot.root.UICuisineLevelUp.UpdateXPLevelUp(playerXPLevel,
															 xpValues.xpValues[xpLevelUpIndex].gain._coins,
															 xpValues.xpValues[xpLevelUpIndex].gain._gems);
				UIRoot.root.UICuisineLevelUp.manualShow();

				int cuisinenumber = instance.currentXpIndex + 1;
				meAnalyticsManager.instance.Set_Cuisine_Unlocked_Event(cuisinenumber, "2", playerData.playerCurrencyStack._coins,
																		playerData.playerCurrencyStack._gems,
																		playerData.userID);
			}
			else
            {
				UIRoot.root.UILevelUP.UpdateXPLevelUp(xpValues.xpValues[xpLevelUpIndex].gain._coins,
													  xpValues.xpValues[xpLevelUpIndex].gain._gems);
				UIRoot.root.UILevelUP.manualShow();
			}
			

			if (playerData.audioSettings.Sfx)
			{
				meAudioController.instance.aData.mainSource.PlayOneShot(meAudioController.instance.aData.XPLevelUp, 1.0f);
			}

			meAnalyticsManager.instance.Set_Player_Level_Achieved_Event(playerXPLevel, screen, coinsRewarded, gemsRewarded);
		}
		else
		{
			// Deferred case: nothing is shown and xpLevelUpIndex is left as it was.
			isGamePlayXPlevelUp = true;
			gamePlayXPIndex = index;
		}
	}
    /// <summary>
    /// Credits the pending level's coins and gems to both balance and lifetime totals, refreshes
    /// the display and saves.
    /// </summary>
    public void FirstGiveAway()
	{
		playerData.playerCurrencyStack._coins += xpValues.xpValues[xpLevelUpIndex].gain._coins;
		playerData.playerCurrencyStack._coinsTotalEarned += xpValues.xpValues[xpLevelUpIndex].gain._coins;
		playerData.playerCurrencyStack._gems += xpValues.xpValues[xpLevelUpIndex].gain._gems;
		playerData.playerCurrencyStack._gemsTotalEarned += xpValues.xpValues[xpLevelUpIndex].gain._gems;
		UIRoot.root.UpdateCoinsNGems();
		Save();
	}

	/// <summary>
	/// Plays the coin and gem collection from the bonus anchors for the pending level's reward,
	/// then clears the pending index.
	/// </summary>
	public void RewardXP()
	{
		UIRoot.root.uiShop.CollectCoinNGem(xpValues.xpValues[xpLevelUpIndex].gain._coins, 1, CoinsBonus.position, true);
		UIRoot.root.uiShop.CollectCoinNGem(xpValues.xpValues[xpLevelUpIndex].gain._gems, 2, GemsBonus.position , true);

		// PlayerPrefs flag that sends the first-XP-level-up tutorial event only once per install.
		int LevelOne = PlayerPrefs.GetInt("is_FT_Xp_LevelUP");
		if (LevelOne == 0)
		{
			meAnalyticsManager.instance.SetFTUE_FT_Xp_LevelUP_Event();
			PlayerPrefs.SetInt("is_FT_Xp_LevelUP", 1);
		}
		int playerXPLevel = xpLevelUpIndex + 1;
		xpLevelUpIndex = 0;
	}

	#endregion



	#region Load& Save Methods
	/// <summary>
	/// Adds the level's stars to the saved total without saving.
	/// </summary>
	public void getTotalStars()
	{
		playerData.total_stars.totalStar_count += totalstars;
	}

	public void updateCompletedLevel()
	{
		playerData.completedlevel.completedLevel++;
	}

	public void updateCurrentLevel(int level)
	{
		playerData.currentlevel.currentLevel = level;
	}

	/// <summary>
	/// Replaces playerData with the decrypted save when the file exists and is not empty, and syncs
	/// TotalPlayer_XP from it.
	/// </summary>
	public void LoadData()
	{
		if (File.Exists(dataPath))
		{
			try
			{

				string json = File.ReadAllText(dataPath);
				// An empty file leaves playerData as it was.
				if (json.Length > 0)
				{


					string decodedJson = DecryptSTrinG(json);
					// FromJson builds a new object, so values set on the old playerData before
					// this call are lost.
					playerData = JsonUtility.FromJson<PlayerData>(decodedJson);
					TotalPlayer_XP = playerData.playerCurrencyStack._xp;
				}
			}
			catch (Exception)
			{
				// Bad Base64, a failed decryption or invalid JSON all land here; playerData keeps
				// its previous state.
				Debug.LogError("Error while reading the file");
			}
		}
	}
    #endregion


    #region Different methods for burn,serve, unlock & Upgrade

    /// <summary>
    /// Adds one to the burn count of every food upgrade entry with this ID; the change stays in
    /// memory until the next Save.
    /// </summary>
    public void setBurnCount(int ID)
	{
		int burntCount = 0;
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(UpgradeCardType.FoodUpgrade);
		for (int i = 0; i < upgradedStoreList.Count; i++)
		{
			UpgradeStore store = new UpgradeStore();
			if (upgradedStoreList[i].ID == ID)
			{
				store = upgradedStoreList[i];
				store.ID = ID;
				burntCount = upgradedStoreList[i].burnCount + 1;

				store.burnCount = burntCount;
				upgradedStoreList[i] = store;
			}
		}
	}

	/// <summary>
	/// Returns the count of the last entry with this ID, or 0 when none matches or no cuisine is
	/// selected.
	/// </summary>
	public int getBurnCount(int ID)
	{
		int burnCount = 0;
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(UpgradeCardType.FoodUpgrade);
		if (upgradedStoreList != null)
		{
			for (int i = 0; i < upgradedStoreList.Count; i++)
			{
				if (upgradedStoreList[i].ID == ID)
				{
					burnCount = upgradedStoreList[i].burnCount;
				}
			}
		}
		return burnCount;
	}

	/// <summary>
	/// Index is a list position, such as those tempServeData maps IDs to; an index outside the list
	/// throws.
	/// </summary>
	public void setProductServeCount(int index)
	{
		int serveCount = 0;
		List<TimesProductServed> servedCountList = currentCusineStack.timesproductserved;
		TimesProductServed store = new TimesProductServed();
		store.ID = servedCountList[index].ID;
		serveCount = servedCountList[index].ServedCount + 1;
		
		store.ServedCount = serveCount;
		servedCountList[index] = store;
	}

	/// <summary>
	/// Guards only a null list; currentCusineStack itself must already be selected.
	/// </summary>
	public int getProductServeCount(int index)
	{
		int serveCount = 0;
		List<TimesProductServed> servedCountList = currentCusineStack.timesproductserved;
		if (servedCountList != null)
		{
			
			serveCount = servedCountList[index].ServedCount;
		}
		return serveCount;
	}

	/// <summary>
	/// Same pattern as setProductServeCount for the product burn list; setingburnCount repeats it
	/// for ingredients.
	/// </summary>
	public void setProductburnCount(int index)
	{
		int burntCount = 0;
		List<TimesBurnt> burnCountList = currentCusineStack.timesproductBurnt;
		TimesBurnt store = new TimesBurnt();
		store.ID = burnCountList[index].ID;
		burntCount = burnCountList[index].BurnCount + 1;
		
		store.BurnCount = burntCount;
		burnCountList[index] = store;
	}

	public int getProductburnCount(int index)
	{
		int burnCount = 0;
		List<TimesBurnt> burnCountList = currentCusineStack.timesproductBurnt;
		if (burnCountList != null)
		{
			
			burnCount = burnCountList[index].BurnCount;
		}
		return burnCount;
	}


	public void setingburnCount(int index)
	{
		int burntCount = 0;
		List<TimesBurnt> burnCountList = currentCusineStack.timesIngrediantBurnt;
		TimesBurnt store = new TimesBurnt();
		store.ID = burnCountList[index].ID;
		burntCount = burnCountList[index].BurnCount + 1;
		
		store.BurnCount = burntCount;
		burnCountList[index] = store;
	}

	public int getingburnCount(int index)
	{
		int burnCount = 0;
		List<TimesBurnt> burnCountList = currentCusineStack.timesIngrediantBurnt;
		if (burnCountList != null)
		{
		
			burnCount = burnCountList[index].BurnCount;
		}
		return burnCount;
	}

	/// <summary>
	/// Searches by ID instead of index and increments every matching entry.
	/// </summary>
	public void setboosterServeCount(int ID)
	{
		int serveCount = 0;
		List<TimesBoosterServed> servedCountList = currentCusineStack.timeservedusingbooster;
		for (int i = 0; i < servedCountList.Count; i++)
		{
			TimesBoosterServed store = new TimesBoosterServed();
			if (servedCountList[i].ID == ID)
			{
				store.ID = ID;
				serveCount = servedCountList[i].ServedCount + 1;

				store.ServedCount = serveCount;
				servedCountList[i] = store;
			}
		}
	}

	public int getboosterServeCount(int ID)
	{
		int serveCount = 0;
		List<TimesBoosterServed> servedCountList = currentCusineStack.timeservedusingbooster;
		if (servedCountList != null)
		{
			for (int i = 0; i < servedCountList.Count; i++)
			{
				if (servedCountList[i].ID == ID)
				{
					serveCount = servedCountList[i].ServedCount;
				}
			}
		}
		return serveCount;
	}
    #endregion

    #region XP data load&KEY encrypt&Save
    /// <summary>
    /// Uses the remotely fetched XP table only when it has the expected opening key and is longer
    /// than 30 characters; otherwise reads the XPData text asset from Resources.
    /// </summary>
    public void LoadXpData()
	{
		
		if (meFireRemote.meFireremote != null && meFireRemote.meFireremote.remoteXpData.Contains("{\"menuxp_Text\":") && meFireRemote.meFireremote.remoteXpData.Length > 30)
		{
			xpValues = JsonUtility.FromJson<XPData>(meFireRemote.meFireremote.remoteXpData);
			Debug.Log("@@@@@@@ xp data changed remotely");
		}
		else
		{
			TextAsset levelData = (TextAsset)Resources.Load(DataConst.LoadXPData + "XPData", typeof(TextAsset));
			xpValues = JsonUtility.FromJson<XPData>(levelData.ToString());
		}
	}


	/// <summary>
	/// Serialises all of playerData, encrypts it and overwrites the save file; a failure is logged
	/// and not rethrown, so callers carry on.
	/// </summary>
	public void Save()
	{
		try
		{
			string json = JsonUtility.ToJson(playerData);
			string encodedJson = EncryptSTrinG(json);
			File.WriteAllText(dataPath, encodedJson);
		}
		catch (Exception)
		{
			Debug.LogError("Error while writing the file");
		}
	}

	/// <summary>
	/// AES through RijndaelManaged, whose default block size is 128 bits; the 32-byte UTF-8 key
	/// makes a 256-bit key, and ECB with PKCS7 padding needs no IV.
	/// </summary>
	public static string EncryptSTrinG(string toEncrypt)
	{
		// Encryption and decryption must use the same key bytes, mode and padding, or existing
		// save files can no longer be read.
		byte[] keyArray = Encoding.UTF8.GetBytes("12345678901234567890123456789015");
		byte[] toEncryptArray = Encoding.UTF8.GetBytes(toEncrypt);
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = rDel.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		// Base64 keeps the ciphertext as text for File.WriteAllText.
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	/// <summary>
	/// Reverses EncryptSTrinG: Base64 decode, decrypt, then read the bytes as UTF-8.
	/// </summary>
	public static string DecryptSTrinG(string toDecrypt)
	{
		byte[] keyArray = Encoding.UTF8.GetBytes("12345678901234567890123456789015");
		byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = rDel.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
		return Encoding.UTF8.GetString(resultArray);
	}
    #endregion


    #region Different currency methods
    /// <summary>
    /// Adds the amounts to both balance and lifetime earned totals, copies XP and saves; with coins
    /// 50, _coins and _coinsTotalEarned both rise by 50.
    /// </summary>
    public void SaveCurrency_Data(int coins, int gems)
	{
		playerData.playerCurrencyStack._coins += coins;
		playerData.playerCurrencyStack._coinsTotalEarned += coins;
		playerData.playerCurrencyStack._gems += gems;
		playerData.playerCurrencyStack._gemsTotalEarned += gems;
		playerData.playerCurrencyStack._xp = TotalPlayer_XP;

		Save();
	}

	/// <summary>
	/// Cuisine IDs are 1-based, so ID 1 reads list position 0.
	/// </summary>
	public CuisineStack getCurrentCusine(int cusineID)
	{
		return playerData.cuisineStack[cusineID - 1];
	}
	#endregion


	#region Unlock& Upgrade Methods
	/// <summary>
	/// Linear scan of the selected cuisine's store where the last entry with the ID wins; false
	/// when none matches.
	/// </summary>
	public bool getUnlockstate(UpgradeCardType type, int ID)
	{
		bool retValue = false;
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(type);
		for (int i = 0; i < upgradedStoreList.Count; i++)
		{
			if (upgradedStoreList[i].ID == ID)
			{
				retValue = upgradedStoreList[i].selfUnlocked;
			}
		}
		return retValue;
	}

	/// <summary>
	/// Returns 0 when no entry matches or no cuisine is selected.
	/// </summary>
	public int getUpgradeLevel(UpgradeCardType type, int ID)
	{
		int currentLevel = 0;
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(type);
		if (upgradedStoreList != null)
		{

			for (int i = 0; i < upgradedStoreList.Count; i++)
			{
				if (upgradedStoreList[i].ID == ID)
				{
					currentLevel = upgradedStoreList[i].upgradeLevel;
				}
			}
		}
		return currentLevel;
	}

	/// <summary>
	/// For food and appliances instanceID is ignored; decor needs both ID and instanceId to match.
	/// </summary>
	public int getUpgradeLevel(UpgradeCardType type, int ID, int instanceID)
	{
		int currentLevel = 0;
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(type);

		if (type != UpgradeCardType.DecorUpgrade)
		{
			for (int i = 0; i < upgradedStoreList.Count; i++)
			{
				if (upgradedStoreList[i].ID == ID)
				{
					currentLevel = upgradedStoreList[i].upgradeLevel;
				}
			}
		}
		else if (instanceID != 0)
		{
			// Reached only for decor with a non-zero instanceID; decor with instanceID 0 always
			// gets 0.
			for (int i = 0; i < upgradedStoreList.Count; i++)
			{
				if (upgradedStoreList[i].ID == ID)
				{
					if (upgradedStoreList[i].instanceId == instanceID)
					{
						currentLevel = upgradedStoreList[i].upgradeLevel;
					}
				}
			}
		}

		return currentLevel;
	}

	/// <summary>
	/// Writes the level and the unlocked flag to every entry with this ID without saving;
	/// UIUpgradeCard.UpdateCard saves afterwards.
	/// </summary>
	public void setUpgradeLevel(UpgradeCardType type, int ID, int upgradeLevel, bool state)
	{
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(type);

		for (int i = 0; i < upgradedStoreList.Count; i++)
		{
			UpgradeStore store = new UpgradeStore();
			if (upgradedStoreList[i].ID == ID)
			{
				store = upgradedStoreList[i];

				store.ID = ID;
				store.upgradeLevel = upgradeLevel;
				store.selfUnlocked = state;
				// The store list holds structs, so the changed copy must be written back by index
				// to take effect.
				upgradedStoreList[i] = store;
			}
		}
	}

	/// <summary>
	/// Sets only the unlocked flag; the level is left unchanged.
	/// </summary>
	public void setUnlockMarket(UpgradeCardType type, int ID, bool state)
	{
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(type);

		for (int i = 0; i < upgradedStoreList.Count; i++)
		{
			UpgradeStore store = new UpgradeStore();
			if (upgradedStoreList[i].ID == ID)
			{
				store = upgradedStoreList[i];

				store.ID = ID;
				store.selfUnlocked = state;
				upgradedStoreList[i] = store;
			}
		}
	}

	/// <summary>
	/// Sets the new-item tag on every entry with this ID, without saving.
	/// </summary>
	public void setNewTagMarket(UpgradeCardType type, int ID, bool state)
	{
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(type);

		for (int i = 0; i < upgradedStoreList.Count; i++)
		{
			UpgradeStore store = new UpgradeStore();
			if (upgradedStoreList[i].ID == ID)
			{
				store = upgradedStoreList[i];

				store.ID = ID;
				store.NewTag = state;
				upgradedStoreList[i] = store;
			}
		}
	}

	public bool getUnlockMarketState(UpgradeCardType type, int ID)
	{
		bool retValue = false;
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(type);
		if (upgradedStoreList != null)
		{
			for (int i = 0; i < upgradedStoreList.Count; i++)
			{
				if (upgradedStoreList[i].ID == ID)
				{
					retValue = upgradedStoreList[i].selfUnlocked;
				}
			}
		}
		return retValue;
	}

	public bool getNewTagMarketState(UpgradeCardType type, int ID)
	{
		bool retValue = false;
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(type);
		if (upgradedStoreList != null)
		{
			for (int i = 0; i < upgradedStoreList.Count; i++)
			{
				if (upgradedStoreList[i].ID == ID)
				{
					retValue = upgradedStoreList[i].NewTag;
				}
			}
		}
		return retValue;
	}

	/// <summary>
	/// Decor variant: writes the level and instance ID to every entry with this ID, then saves.
	/// </summary>
	public void setUpgradeLevel(UpgradeCardType type, int ID, int upgradeLevel, int instanceID)
	{
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(type);

		for (int i = 0; i < upgradedStoreList.Count; i++)
		{
			UpgradeStore store = new UpgradeStore();
			if (upgradedStoreList[i].ID == ID)
			{
				store = upgradedStoreList[i];

				store.ID = ID;
				store.upgradeLevel = upgradeLevel;
				// Every entry with this ID takes the same instanceID.
				store.instanceId = instanceID;
				upgradedStoreList[i] = store;
			}
		}
		Save();
	}

	/// <summary>
	/// Returns the instanceId of the last entry with this ID, or 0.
	/// </summary>
	public int getUpgradeInstance(UpgradeCardType type, int ID)
	{
		List<UpgradeStore> upgradedStoreList = getUpgradeStore(type);

		int currentLevel = 0;
		for (int i = 0; i < upgradedStoreList.Count; i++)
		{
			if (upgradedStoreList[i].ID == ID)
			{
				currentLevel = upgradedStoreList[i].instanceId;
			}
		}
		return currentLevel;
	}
	#endregion



	/// <summary>
	/// Returns the live list inside the selected cuisine, not a copy, so writes through it change
	/// the save data; null when no cuisine is selected.
	/// </summary>
	List<UpgradeStore> getUpgradeStore(UpgradeCardType type)
	{
		if (currentCusineStack != null)
		{
			if (type == UpgradeCardType.FoodUpgrade)
			{
				return currentCusineStack.foodUpgrade;
			}
			else if (type == UpgradeCardType.ApplianceUpgrade)
			{
				return currentCusineStack.stationsUpgrade;
			}
			else if (type == UpgradeCardType.DecorUpgrade)
			{
				return currentCusineStack.decoreItemRef;
			}
		}

		return null;
	}




	public void SetUnlockSlots(int id, bool state)
	{
	}



	#region Level Completed Methods
	/// <summary>
	/// Finds the level by number or appends a new entry; stars are overwritten, while XP keeps the
	/// higher of old and new, so a stored 120 stays after a run earning 90.
	/// </summary>
	public void SetLevelProgression(int levelNo, int levelStarsEarned)
	{
		UserLevel userLevel = getUserLevel(levelNo);
		if (userLevel == null)
		{
			userLevel = new UserLevel();
			currentCusineStack.levelInfo.Add(userLevel);
		}

		userLevel.levelNumber = levelNo;
		userLevel.levelStars = levelStarsEarned;
		userLevel.isNewLevel = false;

		// Nothing is saved here.
		if (levelXPEarned > userLevel.levelXP)
		{
			userLevel.levelXP = levelXPEarned;
		}
		

	}

	/// <summary>
	/// levelNo is used as a list position here, while getNewLevelState takes a 1-based level
	/// number.
	/// </summary>
	public void SetNewLevelState(int levelNo)
	{
		if (getInstance.currentCusineStack.levelInfo[levelNo].isNewLevel)
		{
			getInstance.currentCusineStack.levelInfo[levelNo].isNewLevel = false;
		}
		getInstance.Save();
	}

	public void SetPreLevelState(int levelNo)
	{
		if (!getInstance.currentCusineStack.levelInfo[levelNo].preLevelOpened)
		{
			getInstance.currentCusineStack.levelInfo[levelNo].preLevelOpened = true;
		}
		getInstance.Save();
	}

	/// <summary>
	/// Cuisine ID 2 always reports false; other cuisines report true for a level beyond the stored
	/// entries, so with 3 entries level 4 returns true.
	/// </summary>
	public bool getNewLevelState(int levelNo)
	{
		bool returnNewLevelState = true;
		if(meCuisineController.instance.selectedCuisineController.cuisineId != 2)
        {
			if (levelNo <= getInstance.currentCusineStack.levelInfo.Count)
			{
				if (getInstance.currentCusineStack.levelInfo[levelNo - 1].isNewLevel)
				{
					returnNewLevelState = true;
				}
				else
				{
					returnNewLevelState = false;
				}
			}
        } 
        else
        {
			returnNewLevelState = false;
		}
		return returnNewLevelState;

		
    }

	/// <summary>
	/// levelNo is 1-based; a level beyond the stored entries reports true.
	/// </summary>
	public bool getPreLevelState(int levelNo)
    {
		bool returnPreLevelState = true;
		if (levelNo <= getInstance.currentCusineStack.levelInfo.Count)
		{
			if (!getInstance.currentCusineStack.levelInfo[levelNo -1].preLevelOpened)
			{
				returnPreLevelState = false;
			}
			else
			{
				returnPreLevelState = true;
			}

		}
		return returnPreLevelState;
	}

	/// <summary>
	/// Finds or appends the entry and resets it to a new, unplayed level with no stars and its
	/// pre-level screen not yet opened.
	/// </summary>
	public void unlockLevel(int levelNo)
	{

		UserLevel userLevel = getUserLevel(levelNo);
		if (userLevel == null)
		{
			userLevel = new UserLevel();
			currentCusineStack.levelInfo.Add(userLevel);
		}

		userLevel.levelNumber = levelNo;
		userLevel.levelStars = 0;
		userLevel.isNewLevel = true;
		userLevel.preLevelOpened = false;

		if (levelXPEarned > userLevel.levelXP)
		{
			userLevel.levelXP = levelXPEarned;
		}
		
	}


	/// <summary>
	/// Same test as getUserLevel returning non-null.
	/// </summary>
	bool hasEntry(int levelNo)
	{
		for (int i = 0; i < currentCusineStack.levelInfo.Count; i++)
		{
			if (currentCusineStack.levelInfo[i].levelNumber == levelNo)
			{
				return true;
			}
		}
		return false;
	}

	public UserLevel getUserLevel(int levelNo)
	{
		for (int i = 0; i < currentCusineStack.levelInfo.Count; i++)
		{
			if (currentCusineStack.levelInfo[i].levelNumber == levelNo)
			{
				return currentCusineStack.levelInfo[i];
			}
		}

		return null;
	}

	public int getTotalUnlockedLevels()
	{
		return currentCusineStack.levelInfo.Count;
	}

	/// <summary>
	/// True when at least levelNo entries exist; with 5 entries, level 5 is true and level 6 false.
	/// </summary>
	public bool getMarketUnlock(int levelNo)
	{
		if (currentCusineStack.levelInfo.Count >= levelNo)
		{
			return true;
		}
		return false;
	}
	#endregion

	/// <summary>
	/// Takes the tip behaviour of the last customer config with this ID, defaulting to T_Low, then
	/// reads the tip for the patience level.
	/// </summary>
	public int getCustomerTipValue(int customerID, CustomerPatienceConfig.Patience patience)
	{
		TipBehaviour.Behaviour bh = TipBehaviour.Behaviour.T_Low;

		for (int i = 0; i < globalData.customerConfig.Length; i++)
		{
			if (globalData.customerConfig[i].ID == customerID)
			{
				bh = globalData.customerConfig[i].behaviour;
			}
		}

		return getPatienceData(bh, patience);
	}

	/// <summary>
	/// customerID is not read; the tip always uses the T_VeryHigh behaviour.
	/// </summary>
	public int getHappyCustomerTipValue(int customerID, CustomerPatienceConfig.Patience patience)
	{
		TipBehaviour.Behaviour bh = TipBehaviour.Behaviour.T_VeryHigh;

		return getPatienceData(bh, patience);
	}


	/// <summary>
	/// Uses the first tip behaviour table and its first entry with the matching behaviour, plus the
	/// selected cuisine's decor TipAmount; a medium tip of 10 with TipAmount 3 returns 13.
	/// </summary>
	int getPatienceData(TipBehaviour.Behaviour bh, CustomerPatienceConfig.Patience pt)
	{
		for (int i = 0; i < globalData.tipBehaviour[0].cuisineTips.Length; i++)
		{
			if (globalData.tipBehaviour[0].cuisineTips[i].behaviour == bh)
			{
				if (pt == CustomerPatienceConfig.Patience.Low)
				{
					return globalData.tipBehaviour[0].cuisineTips[i].valLowTip + playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipAmount;
				}
				else if (pt == CustomerPatienceConfig.Patience.Medium)
				{
					return globalData.tipBehaviour[0].cuisineTips[i].valMediumTip + playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipAmount;
				}
				else if (pt == CustomerPatienceConfig.Patience.High)
				{
					return globalData.tipBehaviour[0].cuisineTips[i].valHightTip + playerData.cuisineStack[meCuisineController.instance.selectedCuisineController.cuisineId - 1].cuisineDecorStatsData.TipAmount;
				}
			}
		}
		// No matching behaviour, or a patience value other than Low, Medium or High, gives 0 and
		// no decor bonus.
		return 0;
	}

	void OnApplicationPause(bool check)
	{

		// True means the app is going to the background, so progress is written first.
		if (check)
		{
			Save();
		}
		else
		{
			// On resume in idle screens, each active timer with an instance ID that has started
			// catches up on the time spent away.
			if (playerData.userID != string.Empty && gameState == GameState.idle)
			{
				meTimer[] meTimerClass = FindObjectsOfType<meTimer>();

				foreach (meTimer Timer in meTimerClass)
				{
					if (Timer.gameObject.activeSelf && Timer.instanceID != null && Timer.checkforTimer_Start())
					{
						Timer.CheckTime_Difference();
					}
				}
			}
		}
		// During play the pause menu opens on return, unless a tutorial event is running or the
		// booster tutorial is active.
		if (gameState == GameState.Playing)
		{

			if (meFTUEController.getInstance != null)
			{
				if (meFTUEController.getInstance.currentEvent == null && screenstate == ScreenState.InGame && !getInstance.BoosterFtue)
				{
					UIRoot.root.pause.Show();
				}
			}
			else if (screenstate == ScreenState.InGame && !getInstance.BoosterFtue)
			{
				UIRoot.root.pause.Show();
			}
		}
	}

	/// <summary>
	/// Sets Time.timeScale directly; 1 and 0 also switch the in-game sound flag and call the Mute
	/// handlers, while other values such as 2 only change the time scale.
	/// </summary>
	public void setTimeState(int state)
	{
		Time.timeScale = state;
		if (state == 1)
		{
			playerData.audioSettings.InGameSfx = true;
			if (getInstance.Audioactioins != null)
			{
				getInstance.Audioactioins();
			}
		}
		if (state == 0)
		{
			playerData.audioSettings.InGameSfx = false;

			if (getInstance.Audioactioins != null)
			{

				getInstance.Audioactioins();
			}
		}
	}

	public void setMeterCondition(Toggle toggle)
	{
		useFillMeter = toggle.isOn;
	}

	#region xp Hack Logic
	/// <summary>
	/// Adds XP directly, saves it through SaveCurrency_Data with no currency, recomputes the level,
	/// which can trigger a level-up, and refreshes the display.
	/// </summary>
	public void xpLevelInc_Hack(int xpVal)
	{
		getInstance.TotalPlayer_XP = getInstance.TotalPlayer_XP + xpVal;
		getInstance.SaveCurrency_Data(0, 0);
		getInstance.getXPlevel();
		UIRoot.root.UpdateCoinsNGems();
	}
	#endregion

	/// <summary>
	/// idle covers menus and map screens; Playing is a running level.
	/// </summary>
	public enum GameState
	{
		idle = 0,
		Playing
	}

	/// <summary>
	/// Only WorldMap has an explicit value; the rest are positional, so inserting a member
	/// renumbers every member after it.
	/// </summary>
	public enum ScreenState
	{
		WorldMap = 0,
		LevelSelection,
		decore,
		Market,
		Pause,
		Settings,
		PreLevel,
		Shop, 
		NoCoins,
		NoJem,
		NoAds,
		cuisineStates,
		noNet,
		FeedBack,
		Offer,
		Quit,
		LevelUp,
		goalBoard,
		InGame,
		result,
		Info,
		none,
		AutoMachineOffer,
		Task,
		cuisineUnlockScreen,
        comingSoon,
        decoreStateScreen,
		creditScreen,
		BoosterPanel,
		cuisineLevelUp
	}

	/// <summary>
	/// First entry whose name matches wins; colorType 0 picks the first lerp colour and any other
	/// value the second.
	/// </summary>
	public Color getBurntColor(string ingName,int colorType)
	{
		for(int i=0;i<burntColorData.Count;i++)
		{
			if(burntColorData[i].ingName == ingName)
			{
				if(colorType == 0)
				{
					tempColor = burntColorData[i].ingBurntColorLerp1;
				}
				else
				{
					tempColor = burntColorData[i].ingBurntColorLerp2;
				}
				break;
			}
		}
		// When no name matches, the colour from the previous successful call is returned, or white
		// if none has succeeded yet.
		return tempColor;
	}

}
