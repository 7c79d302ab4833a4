/*
 * Runs cuisine 1's level selection and pre-level screen in the host for a returning player and
 * checks what the host prints and what it saves. Returning builds that player in two steps: a
 * first launch writes the save, then the save's level list is rebuilt from its first entry and
 * written back encrypted. Each test then launches a command string built from the constants below,
 * which chain in order: ToLevelSelection, then ToPreLevel, then Booster taps, then Play. Printed
 * values come back through HostRun.Value or Values. Some tests launch again on the same folder or
 * read the save afterwards, so each launch sees what the earlier one stored.
 */
using System.IO;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Cuisine 1's level selection and the pre-level booster screen, as the host runs them for a returning
/// player (past the tutorials, with the progress a save holds). A button's animation ends in an event
/// (LevelSelectionIn, ButtonEvents, LevelSelectionClose, PreLevelOpened, PlayButton, PreLevelClose...);
/// the commands call each where the animation would, on its object.
/// </summary>
public class LevelSelectionTests
{
	/// <summary>
	/// Opens the world map, taps cuisine 1's play button and plays the world popup's events, then
	/// fires LevelSelectionIn. Launch turns each ';' into a line, so each part is one host command.
	/// The waits let the screens the clicks start settle before the next click is sent.
	/// </summary>
	const string ToLevelSelection = "wait 8;click UIWorldMap.fullWorldButtonClicked 1;click AnimationButtons@Cuisine1.WorldPlayButton;wait 1"
		+ ";click UIWorldMap.WorldToLevelSelect_Event;click AnimationButtons@EnterButton.PlayButton;wait 1;click AnimationButtons@WorldPopUp.CloseWorldPopUP;wait 10"
		+ ";click AnimationButtons.LevelSelectionIn;wait 3";
	/// <summary>
	/// Taps the first level button, which is level 1, then fires the two events its animations
	/// would: level selection's close and the pre-level's opened.
	/// </summary>
	const string ToPreLevel = ToLevelSelection + ";click UILevel@LevelButton0.thisButton.onClick.Invoke;click AnimationButtons.LevelSelectionClose;click AnimationButtons.PreLevelOpened;wait 1";
	/// <summary>
	/// Begins with ';' so it can be appended to any command string. It taps the play button, then
	/// fires that button's animation event and the pre-level's close event.
	/// </summary>
	const string Play = ";click UIPreLevelSelect.PlayButton;click AnimationButtons@PreLevelPlay.PlayButton;click AnimationButtons.PreLevelClose;wait 1";
	/// <summary>
	/// The expressions below are printed with `print`. Value and Values find a line only if it
	/// starts with exactly the expression followed by " = ", so the text here must match what the
	/// command was given character for character.
	/// </summary>
	const string Coins = "meGameController.playerData.playerCurrencyStack._coins";
	const string Gems = "meGameController.playerData.playerCurrencyStack._gems";
	const string Stock = "meGameController.playerData.boosterscount.Boostercnt";
	const string Equipped = "meBoostersController.instance.Booster.EquippedBooster";
	const string InUse = "UIRoot.root.preLevelSelect.Inuse";
	const string State = "meGameController.getInstance.screenstate";
	const string PreLevelShown = "UIRoot.root.preLevelSelect.root.activeSelf";
	const string LevelsShown = "UIRoot.root.levelSelection.root.activeSelf";
	const string PopupShown = "UIRoot.root.preLevelSelect.selectedBooster_Panel.activeSelf";

	/// <summary>A tap on a booster's icon on the pre-level screen (1 to 3).</summary>
	static string Booster(int booster)
	{
		// Button indexes are zero-based while boosters are counted from 1. For example, Booster(2)
		// gives ";click UIPreLevelSelect.Booster_Buttons.1.onClick.Invoke".
		return ";click UIPreLevelSelect.Booster_Buttons." + (booster - 1) + ".onClick.Invoke";
	}

	/// <summary>
	/// Reads the save as it stands after the last launch. Index 0 is the first level of cuisine 0's
	/// list, shown as level 1.
	/// </summary>
	static JsonNode Level(HostRun run, int index)
	{
		return JsonNode.Parse(run.ReadSave())["cuisineStack"][0]["levelInfo"][index];
	}

	/// <summary>
	/// A player past the tutorials (the booster ones too) whose save, made by a first launch, holds the
	/// levels played so far with their stars (every pre-level seen, a chest opened unless told), the
	/// booster stock and the gems.
	/// </summary>
	static HostRun Returning(int[] stars, int[] boosters, int gems = 10, bool chestOpened = true)
	{
		// Gets a fresh data folder, which is removed when the run is disposed.
		HostRun run = new HostRun();
		// These flags are written before the first launch so that launch already skips the
		// tutorials, the pre-level booster ones included.
		run.WritePrefs("{\"FtueStart\":1,\"doneWithFTUE\":1,\"DailyRewardFTUE\":1,\"Booster_0PreLevel\":1,\"Booster_1PreLevel\":1,\"Booster_2PreLevel\":1}");
		// This launch exists only so the game writes its save. ReadSave needs exactly one .gd file
		// in the folder.
		run.Launch("wait 8");
		JsonNode save = JsonNode.Parse(run.ReadSave());
		JsonArray levels = save["cuisineStack"][0]["levelInfo"].AsArray();
		// The first saved level is kept as a template for every other field. It is cloned before
		// Clear because the array is emptied next.
		JsonNode first = levels[0].DeepClone();
		levels.Clear();
		// For example, stars {3, 1, 0} gives levels numbered 0, 1 and 2 with 3, 1 and 0 stars.
		// Every one is unlocked and has its pre-level marked as seen.
		for (int i = 0; i < stars.Length; i++)
		{
			// Each entry gets its own clone. A JsonNode that already has a parent cannot be added
			// to a second array.
			JsonNode level = first.DeepClone();
			level["levelNumber"] = i;
			level["levelStars"] = stars[i];
			level["isUnlocked"] = true;
			level["preLevelOpened"] = true;
			level["isChestUlocked"] = chestOpened;
			levels.Add(level);
		}
		// Only the first three entries of boosters are read, so the array must hold at least
		// three.
		save["boosterscount"]["Boostercnt"] = new JsonArray(boosters[0], boosters[1], boosters[2]);
		save["playerCurrencyStack"]["_gems"] = gems;
		// Encrypted as the game writes it. The next Launch starts from this save.
		run.WriteSave(save);
		return run;
	}

	[Fact]
	public void LevelSelectionShowsTheSavedLevelsWithTheirStarsAndOnlyAnUnlockedOneOpensItsPreLevel()
	{
		// Three saved levels with 3, 1 and 0 stars. Buttons 3 and 4 have no saved level behind
		// them.
		using (HostRun run = Returning(new[] { 3, 1, 0 }, new[] { 1, 1, 1 }))
		{
			// Prints each button's state, taps the locked button 3, then taps button 1 and plays
			// its animation events. The screen and state are printed after each tap, so Values can
			// compare them before and after.
			string output = run.Launch(ToLevelSelection + ";texts"
				+ ";print UILevel@LevelButton0.stars.2.activeSelf;print UILevel@LevelButton0.MasterChefIcon.activeSelf"
				+ ";print UILevel@LevelButton1.stars.0.activeSelf;print UILevel@LevelButton1.stars.1.activeSelf;print UILevel@LevelButton1.MasterChefIcon.activeSelf"
				+ ";print UILevel@LevelButton2.stars.0.activeSelf;print UILevel@LevelButton2.ClosedChest.activeSelf;print UILevel@LevelButton2.thisButton.interactable"
				+ ";print UILevel@LevelButton3.thisButton.interactable;print UILevel@LevelButton3.starBase.activeSelf;print UILevel@LevelButton4.thisButton.interactable"
				+ ";click UILevel@LevelButton3.thisButton.onClick.Invoke;wait 1;print UIRoot.root.preLevelSelect.currentLevel;print " + LevelsShown + ";print " + State
				+ ";click UILevel@LevelButton1.thisButton.onClick.Invoke;click AnimationButtons.LevelSelectionClose;click AnimationButtons.PreLevelOpened;wait 1"
				+ ";texts;print " + PreLevelShown + ";print " + LevelsShown + ";print LevelConfigure.instance.currentLevel.levelNumber;print " + State);

			// `texts` prints lines of the form "path: text". The buttons' labels count from 1, so
			// button 0 reads 1 and button 4 reads 5.
			Assert.Contains("LevelButton0/LevelNo: 1", output);
			Assert.Contains("LevelButton4/LevelNo: 5", output);
			// Three stars light the third star and the master chef icon. One star lights only the
			// first star.
			Assert.Equal("True", HostRun.Value(output, "UILevel@LevelButton0.stars.2.activeSelf"));
			Assert.Equal("True", HostRun.Value(output, "UILevel@LevelButton0.MasterChefIcon.activeSelf"));
			Assert.Equal("True", HostRun.Value(output, "UILevel@LevelButton1.stars.0.activeSelf"));
			Assert.Equal("False", HostRun.Value(output, "UILevel@LevelButton1.stars.1.activeSelf"));
			Assert.Equal("False", HostRun.Value(output, "UILevel@LevelButton1.MasterChefIcon.activeSelf"));
			// A level with no stars still shows its closed chest and stays tappable.
			Assert.Equal("False", HostRun.Value(output, "UILevel@LevelButton2.stars.0.activeSelf"));
			Assert.Equal("True", HostRun.Value(output, "UILevel@LevelButton2.ClosedChest.activeSelf"));
			Assert.Equal("True", HostRun.Value(output, "UILevel@LevelButton2.thisButton.interactable"));
			// Buttons with no saved level behind them can't be tapped and show no star base.
			Assert.Equal("False", HostRun.Value(output, "UILevel@LevelButton3.thisButton.interactable"));
			Assert.Equal("False", HostRun.Value(output, "UILevel@LevelButton3.starBase.activeSelf"));
			Assert.Equal("False", HostRun.Value(output, "UILevel@LevelButton4.thisButton.interactable"));
			// The locked level's button does nothing; level 2's opens its pre-level screen.
			Assert.Equal("0", HostRun.Value(output, "UIRoot.root.preLevelSelect.currentLevel"));
			// The first value is from before button 1's tap and the second from after it. The
			// locked button's tap left the screen as it was.
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, LevelsShown));
			Assert.Equal(new[] { "LevelSelection", "PreLevel" }, HostRun.Values(output, State));
			Assert.Equal("True", HostRun.Value(output, PreLevelShown));
			// Button 1 opens level 2. The printed level number and the "level 2" label agree.
			Assert.Equal("2", HostRun.Value(output, "LevelConfigure.instance.currentLevel.levelNumber"));
			Assert.Contains("PreLevelRoot/LevelNo: level 2", output);
		}
	}

	[Fact]
	public void PreLevelOfLevelOneHoldsItsGoalsAndPlayStartsTheLevel()
	{
		// A single unplayed level with one of each booster in stock.
		using (HostRun run = Returning(new[] { 0 }, new[] { 1, 1, 1 }))
		{
			string output = run.Launch(ToPreLevel + ";texts;print LevelConfigure.instance.currentLevel.coinsRequiredForStars"
				+ ";print LevelConfigure.instance.currentLevel.totalNumberOfCustomersToServe;print LevelConfigure.instance.currentLevel.timeForLevel"
				+ ";print UIRoot.root.preLevelSelect.BoosterIcons.0.activeSelf;print " + State + Play
				+ ";print meGameController.getInstance.gameState;print UIRoot.root.hud.root.activeSelf;print " + PreLevelShown + ";print " + LevelsShown + ";print " + Stock);

			Assert.Contains("PreLevelRoot/LevelNo: level 1", output);
			// The star thresholds, customers to serve and time limit come from the level's own
			// configuration.
			Assert.Equal("[45, 80, 110]", HostRun.Value(output, "LevelConfigure.instance.currentLevel.coinsRequiredForStars"));
			Assert.Equal("4", HostRun.Value(output, "LevelConfigure.instance.currentLevel.totalNumberOfCustomersToServe"));
			Assert.Equal("90", HostRun.Value(output, "LevelConfigure.instance.currentLevel.timeForLevel"));
			// Boosters unlock from level 2 on.
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.preLevelSelect.BoosterIcons.0.activeSelf"));
			// The printed text holds a line break, so it is matched in the whole output and not
			// through Value.
			Assert.Contains("Booster1/BoosterLocked/UnlockText: Unlocks at\nLevel 2", output);
			// Printed before Play, while the screen state is still the pre-level.
			Assert.Equal("PreLevel", HostRun.Value(output, State));
			Assert.Equal("Playing", HostRun.Value(output, "meGameController.getInstance.gameState"));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.hud.root.activeSelf"));
			Assert.Equal("False", HostRun.Value(output, PreLevelShown));
			Assert.Equal("False", HostRun.Value(output, LevelsShown));
			// No booster was equipped, so the stock after Play is unchanged.
			Assert.Equal("[1, 1, 1]", HostRun.Value(output, Stock));
			Assert.Contains("analytics: FTUE_Tap_On_Play_Button", output);
			// A JSON true is written lowercase as "true".
			Assert.Equal("true", Level(run, 0)["preLevelOpened"].ToJsonString());
		}
	}

	[Fact]
	public void AStarredLevelsChestOpensOnceAndAddsItsCoins()
	{
		// The first level has two stars but its chest is saved as closed, so the chest sequence
		// starts when level selection opens.
		using (HostRun run = Returning(new[] { 2, 0 }, new[] { 1, 1, 1 }, chestOpened: false))
		{
			// The chest's sequence starts by itself (its button glows, then the chest pops up); its
			// animation's event makes it tappable; the tap opens it, and the coins fly once it is open.
			string output = run.Launch(ToLevelSelection + ";print UIRoot.root.levelSelection.disableImage.activeSelf;print UIRoot.root.levelSelection.ChestAnim.parameters"
				+ ";click AnimationButtons.ChestOpen;print UIRoot.root.levelSelection.Chest.transform.mChildren.0.gameObject.mComponents.1.interactable"
				+ ";click UILevelSelection.TapOpenChest;wait 5;print UIRoot.root.levelSelection.textChestWin.text;print " + Coins
				+ ";print meGameController.playerData.playerCurrencyStack._coinsTotalEarned;click AnimationButtons.Chestclose;print UIRoot.root.levelSelection.disableImage.activeSelf;print " + State);

			// The blocking image is on while the chest is shown and off after Chestclose.
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, "UIRoot.root.levelSelection.disableImage.activeSelf"));
			Assert.Equal("[[ChestAnim, True]]", HostRun.Value(output, "UIRoot.root.levelSelection.ChestAnim.parameters"));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.levelSelection.Chest.transform.mChildren.0.gameObject.mComponents.1.interactable"));
			Assert.Equal("+ 100", HostRun.Value(output, "UIRoot.root.levelSelection.textChestWin.text"));
			// The 100 shown on the chest are added to the coins the save held, making 400. The
			// total earned matches.
			Assert.Equal("400", HostRun.Value(output, Coins));
			Assert.Equal("400", HostRun.Value(output, "meGameController.playerData.playerCurrencyStack._coinsTotalEarned"));
			Assert.Equal("LevelSelection", HostRun.Value(output, State));
			Assert.Contains("analytics: Chest_Collected xp_level=1 cuisine_id=1 chest_open_levels=0 diamonds_spent_to_skip_ads=100", output);
			Assert.Equal("true", Level(run, 0)["isChestUlocked"].ToJsonString());

			// A second launch on the same folder. The chest is now saved as opened, so its
			// sequence does not start and the coins stay at 400.
			string again = run.Launch(ToLevelSelection + ";print UIRoot.root.levelSelection.disableImage.activeSelf;print UIRoot.root.levelSelection.ChestAnim.parameters;print " + Coins);

			Assert.Equal("False", HostRun.Value(again, "UIRoot.root.levelSelection.disableImage.activeSelf"));
			Assert.Equal("[]", HostRun.Value(again, "UIRoot.root.levelSelection.ChestAnim.parameters"));
			Assert.Equal("400", HostRun.Value(again, Coins));
		}
	}

	[Fact]
	public void HomeDecorMarketAndTaskButtonsLeaveForTheirScreens()
	{
		// Each button's tap animation ends in its event; Home, Decor and Market then play the level
		// selection's close, whose end acts on the button.
		string[] buttons = { "Home", "Decor", "Market" };
		// These arrays run parallel to buttons and are read at the same index i: the handler
		// tapped, what shows after, and the screen state expected.
		string[] taps = { "HomeButtonClick", "DecoreButtonClick", "MarketButtonClick" };
		string[] shown = { "UIWorldMap.isActiveAndEnabled", "UIRoot.root.uiDecore.root.activeSelf", "UIRoot.root.marketData.root.activeSelf" };
		string[] states = { "WorldMap", "decore", "Market" };
		// Each button gets its own fresh run, because leaving level selection changes the screen
		// the next button would need.
		for (int i = 0; i < buttons.Length; i++)
			using (HostRun run = Returning(new[] { 1 }, new[] { 1, 1, 1 }))
			{
				string output = run.Launch(ToLevelSelection + ";click UILevelSelection." + taps[i] + ";click AnimationButtons@Level" + buttons[i] + "Button.ButtonEvents"
					+ ";click AnimationButtons.LevelSelectionClose;wait 8;print " + LevelsShown + ";print " + shown[i] + ";print " + State);

				Assert.Equal("False", HostRun.Value(output, LevelsShown));
				Assert.Equal("True", HostRun.Value(output, shown[i]));
				Assert.Equal(states[i], HostRun.Value(output, State));
			}
		// Tasks play no level selection close, so level selection stays shown under them.
		using (HostRun run = Returning(new[] { 1 }, new[] { 1, 1, 1 }))
		{
			// Tasks open over the level selection.
			string output = run.Launch(ToLevelSelection + ";click UILevelSelection.TaskButtonClick;click AnimationButtons@LevelTaskButton.ButtonEvents;wait 1"
				+ ";print " + LevelsShown + ";print UITasks.instance.root.activeSelf");

			Assert.Equal("True", HostRun.Value(output, LevelsShown));
			Assert.Equal("True", HostRun.Value(output, "UITasks.instance.root.activeSelf"));
		}
	}

	[Fact]
	public void AnEquippedBoosterIsSpentWhenTheLevelStartsAndARemovedOneIsNot()
	{
		// Four saved levels, with a stock of one for booster 2 and none for the others.
		using (HostRun run = Returning(new[] { 1, 1, 1, 0 }, new[] { 0, 1, 0 }))
		{
			// The first launch equips booster 2, removes it, then plays. CountRoot.1 hides while
			// the booster is in use and shows again once it is removed.
			string removed = run.Launch(ToPreLevel + Booster(2) + ";print " + InUse + ";print UIRoot.root.preLevelSelect.CountRoot.1.activeSelf"
				+ ";click UIPreLevelSelect.removeBooseter;print " + InUse + ";print UIRoot.root.preLevelSelect.CountRoot.1.activeSelf" + Play
				+ ";print " + Stock + ";print " + Equipped + ";print UIRoot.root.DeliveryGuy_Button.activeSelf");

			Assert.Equal(new[] { "True", "False" }, HostRun.Values(removed, InUse));
			Assert.Equal(new[] { "False", "True" }, HostRun.Values(removed, "UIRoot.root.preLevelSelect.CountRoot.1.activeSelf"));
			// The booster was removed before Play, so the stock stays at one and nothing is
			// equipped.
			Assert.Equal("[0, 1, 0]", HostRun.Value(removed, Stock));
			Assert.Equal("NONE", HostRun.Value(removed, Equipped));
			Assert.Equal("False", HostRun.Value(removed, "UIRoot.root.DeliveryGuy_Button.activeSelf"));

			// A second launch on the same save equips booster 2 and plays. Its stock drops from 1
			// to 0 and its in-game button shows.
			string equipped = run.Launch(ToPreLevel + Booster(2) + Play + ";print " + Stock + ";print " + Equipped + ";print UIRoot.root.DeliveryGuy_Button.activeSelf");

			Assert.Equal("[0, 0, 0]", HostRun.Value(equipped, Stock));
			Assert.Equal("DeliveryGuy", HostRun.Value(equipped, Equipped));
			Assert.Equal("True", HostRun.Value(equipped, "UIRoot.root.DeliveryGuy_Button.activeSelf"));
			// The save is compact JSON without spaces, unlike the printed arrays, which use ", ".
			Assert.Contains("\"Boostercnt\":[0,0,0]", run.ReadSave());
		}
	}

	[Fact]
	public void ClosingAnEmptyBoostersPopupAfterEquippingAnotherStillStartsTheLevel()
	{
		// Booster 2 has one in stock and booster 1 has none.
		using (HostRun run = Returning(new[] { 1, 1, 1, 0 }, new[] { 0, 1, 0 }))
		{
			// The popup of an empty booster drops the selection to 0 while the screen still counts a booster in use.
			string output = run.Launch(ToPreLevel + Booster(2) + Booster(1) + ";print " + PopupShown + ";click UIPreLevelSelect.BoosterSelectClose"
				+ ";click AnimationButtons@BoosterPopup.GenericPopClose;print " + InUse + Play + ";wait 3;print " + State + ";print UIRoot.root.hud.InstaServe.interactable");

			Assert.Equal("True", HostRun.Value(output, PopupShown));
			Assert.Equal("True", HostRun.Value(output, InUse));
			// Despite the dropped selection, the level still reaches play and the booster's HUD
			// button can be tapped.
			Assert.Equal("InGame", HostRun.Value(output, State));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.hud.InstaServe.interactable"));
		}
	}

	[Fact]
	public void ABoosterBoughtWithGemsTakesTheRemoteCostAndWithTooFewGemsOnlyTheNoGemsPopupShows()
	{
		// No stock of any booster and 5 gems.
		using (HostRun run = Returning(new[] { 1, 1, 1, 0 }, new[] { 0, 0, 0 }, gems: 5))
		{
			// With none in stock, a booster's tap opens its popup: buy or watch.
			string output = run.Launch(ToPreLevel + Booster(3) + ";print " + PopupShown + ";click UIPreLevelSelect.useJems;print " + Gems + ";print " + Stock
				+ ";print " + Equipped + ";print UIRoot.root.preLevelSelect.BoosterPopupAnim.parameters;click AnimationButtons@BoosterPopup.GenericPopClose;print " + PopupShown
				+ Booster(1) + ";print " + PopupShown + ";click UIPreLevelSelect.useJems;print " + Gems + ";print " + Stock + ";print UIRoot.root.UINoJems.root.activeSelf");

			Assert.Equal(new[] { "True", "False", "True" }, HostRun.Values(output, PopupShown));
			// The remote cost is 3: 5 - 3 = 2. The second purchase, needing 3 with only 2 left,
			// spends nothing.
			Assert.Equal(new[] { "2", "2" }, HostRun.Values(output, Gems));
			// Only booster 3 was bought, and it is equipped as soon as it is bought.
			Assert.Equal(new[] { "[0, 0, 1]", "[0, 0, 1]" }, HostRun.Values(output, Stock));
			Assert.Equal("AssistPriya", HostRun.Value(output, Equipped));
			// The popup's animator was set to open, then to close.
			Assert.Equal("[[GenericPopUp, True], [GenericPopUp, False]]", HostRun.Value(output, "UIRoot.root.preLevelSelect.BoosterPopupAnim.parameters"));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.UINoJems.root.activeSelf"));
			JsonNode save = JsonNode.Parse(run.ReadSave());
			// The save holds the same spend: 2 gems left and 3 spent.
			Assert.Equal(2, (int)save["playerCurrencyStack"]["_gems"]);
			Assert.Equal(3, (int)save["playerCurrencyStack"]["_gemsSpent"]);
			Assert.Equal("[0,0,1]", save["boosterscount"]["Boostercnt"].ToJsonString());
		}
	}

	[Fact]
	public void WithoutARemoteGemCostABoosterCostsTwoGems()
	{
		using (HostRun run = Returning(new[] { 1, 1, 1, 0 }, new[] { 0, 0, 0 }, gems: 5))
		{
			// remoteconfig.json is in the data folder after Returning's first launch. Its gem cost
			// is rewritten to 0 before this launch reads it.
			string config = Path.Combine(run.data, "remoteconfig.json");
			File.WriteAllText(config, File.ReadAllText(config).Replace("\"BoosterGemsCost\": 3", "\"BoosterGemsCost\": 0"));

			string output = run.Launch(ToPreLevel + Booster(3) + ";texts;click UIPreLevelSelect.useJems;print " + Gems + ";print " + Stock
				+ ";print meGameController.playerData.playerCurrencyStack._gemsSpent");

			// With a cost of 0 the popup shows 2 gems, and 5 - 2 = 3 remain.
			Assert.Contains("BoosterPopup/GemCost: 2", output);
			Assert.Equal("3", HostRun.Value(output, Gems));
			Assert.Equal("[0, 0, 1]", HostRun.Value(output, Stock));
			Assert.Equal("2", HostRun.Value(output, "meGameController.playerData.playerCurrencyStack._gemsSpent"));
		}
	}

	[Fact]
	public void ABoosterByVideoIsAddedAndEquippedThenItsVideoWaitsOutTheCooldown()
	{
		// Booster 1 is out of stock, so tapping it opens the popup with the video choice.
		using (HostRun run = Returning(new[] { 1, 1, 1, 0 }, new[] { 0, 1, 0 }))
		{
			// Remote Config sets the cooldown to 20 s.
			string output = run.Launch(ToPreLevel + Booster(1) + ";click UIPreLevelSelect.boosterSelectionOnWatchVideo;wait 1;print " + Stock
				+ ";print " + InUse + ";print UIRoot.root.preLevelSelect.selectedBooster;print UIRoot.root.preLevelSelect.buttonVideoFree.activeSelf"
				+ ";print UIRoot.root.preLevelSelect.buttonVideoTimer.activeSelf;wait 5;print UIRoot.root.preLevelSelect.timerVideotext.text;wait 16"
				+ ";print UIRoot.root.preLevelSelect.buttonVideoFree.activeSelf;print UIRoot.root.preLevelSelect.buttonVideoTimer.activeSelf");

			// The video adds one to booster 1's stock: [0, 1, 0] becomes [1, 1, 0]. The booster is
			// also selected and in use.
			Assert.Equal("[1, 1, 0]", HostRun.Value(output, Stock));
			Assert.Equal("True", HostRun.Value(output, InUse));
			Assert.Equal("1", HostRun.Value(output, "UIRoot.root.preLevelSelect.selectedBooster"));
			Assert.Equal(new[] { "False", "True" }, HostRun.Values(output, "UIRoot.root.preLevelSelect.buttonVideoFree.activeSelf"));
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, "UIRoot.root.preLevelSelect.buttonVideoTimer.activeSelf"));
			// A 20 s cooldown less the 1 s and 5 s waited leaves 14 s, printed with its padding.
			Assert.Equal("      14 s", HostRun.Value(output, "UIRoot.root.preLevelSelect.timerVideotext.text"));
			// Bought by video, so the recorded cost is 0.
			Assert.Contains("analytics: Booster_Buy xp_level=1 screen=Pre_Level_Screen booster=Hypno_Tip cost=0 by_video=Yes", output);
			// The prefs file is written with a space after each colon.
			Assert.Contains("\"StartedTimer1111\": 0", run.Prefs());
			Assert.Contains("\"Boostercnt\":[1,1,0]", run.ReadSave());
		}
	}

	[Fact]
	public void CloseGoesBackToLevelSelectionAndUnequipsTheBooster()
	{
		// Booster 2 in stock is equipped, then the pre-level is closed through its button and its
		// two events.
		using (HostRun run = Returning(new[] { 1, 1, 1, 0 }, new[] { 0, 1, 0 }))
		{
			string output = run.Launch(ToPreLevel + Booster(2) + ";print " + InUse
				+ ";click UIPreLevelSelect.CloseButton;click AnimationButtons@PreLevelClose.CloseButton;click AnimationButtons.PreLevelClose;wait 1"
				+ ";print " + InUse + ";print " + PreLevelShown + ";print " + LevelsShown + ";print " + Stock);

			// In use before the close and not after it. The stock is not spent.
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, InUse));
			Assert.Equal("False", HostRun.Value(output, PreLevelShown));
			Assert.Equal("True", HostRun.Value(output, LevelsShown));
			Assert.Equal("[0, 1, 0]", HostRun.Value(output, Stock));
		}
	}
}
