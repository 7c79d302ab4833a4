/*
 * Drives the world map through HostRun launches: scripts tap an island by calling the map's button
 * handler and then the island's animation event, which opens the coming-soon, locked or stats
 * popup. The assertions read printed values, UI texts, analytics lines, PlayerPrefs, the save and
 * the bundle cache in the data folder. Every test starts from PastTutorial, whose PlayerPrefs are
 * written before the first launch. Tests that span launches edit the save or PlayerPrefs between
 * them to set stars, money or a timer's start time, and the next launch reads those values back.
 */
using System;
using System.IO;
using Xunit;

/// <summary>
/// The world map, as the host runs it: an island's tap starts its button animation, whose event opens the
/// cuisine's popup (stats and daily income, or the locked cuisine to buy, or coming soon); Enter loads the
/// cuisine. The commands call each animation event where the animation would, on its object.
/// </summary>
public class WorldMapTests
{
	const string ToWorldMap = "wait 8";
	const string Coins = "meGameController.playerData.playerCurrencyStack._coins";
	const string Gems = "meGameController.playerData.playerCurrencyStack._gems";
	/// <summary>
	/// Whether the stats popup offers the daily income's claim button; it is printed before and
	/// after claims to follow the timer.
	/// </summary>
	const string ClaimShown = "UIRoot.root.uiWorldPopUp.claimbutton.activeSelf";
	/// <summary>
	/// Starts the claim, then fires the claim button's animation event; if the button is not live,
	/// the host prints an error instead.
	/// </summary>
	const string Claim = "click UIWorldPopUp.ClaimRewardAnim;click AnimationButtons@ClaimButton.WorldPlayClaimButton;wait 1";
	/// <summary>
	/// Closing takes the map's handler plus both animation events that a person's tap would trigger
	/// in turn.
	/// </summary>
	const string ClosePopup = "click UIWorldMap.closeWorldPopUp;click AnimationButtons@CloseButton.CloseButton;click AnimationButtons@WorldPopUp.CloseWorldPopUP";
	/// <summary>
	/// Starts loading the cuisine, then closes the popup; the load runs through the intermediate
	/// scene, so callers wait before reading the loaded cuisine.
	/// </summary>
	const string Enter = "click UIWorldMap.WorldToLevelSelect_Event;click AnimationButtons@EnterButton.PlayButton;wait 1;click AnimationButtons@WorldPopUp.CloseWorldPopUP";

	static string Island(int cuisine)
	{
		return "click UIWorldMap.fullWorldButtonClicked " + cuisine + ";click AnimationButtons@Cuisine" + cuisine + ".WorldPlayButton;wait 1";
	}

	/// <summary>
	/// A run whose player has played the tutorial's first-launch chain (PlayerPrefs before the first
	/// launch), with more PlayerPrefs if given.
	/// </summary>
	static HostRun PastTutorial(string prefs = "")
	{
		// The caller owns the run and disposes it with a using block.
		HostRun run = new HostRun();
		// The extra prefs are spliced inside the JSON object, so they must start with a comma:
		// ",\"DailyRewardFTUE\":1" gives {"FtueStart":1,"doneWithFTUE":1,"DailyRewardFTUE":1}, and
		// the empty default leaves two keys.
		run.WritePrefs("{\"FtueStart\":1,\"doneWithFTUE\":1" + prefs + "}");
		return run;
	}

	[Fact]
	public void EnteringCuisineOneLoadsItsBundlesTasksAndScenesAndShowsLevelSelection()
	{
		// DailyRewardFTUE marks the daily claim's tutorial event as played, so the world popup
		// opens without it.
		using (HostRun run = PastTutorial(",\"DailyRewardFTUE\":1"))
		{
			// Cuisine 3 opens the coming-soon popup, which is closed before cuisine 1 is entered;
			// IntermediateLoad is printed right after Enter, while it is still live, and again
			// after the wait, when it is gone.
			string output = run.Launch(ToWorldMap + ";" + Island(3) + ";print UIRoot.root.worldmap.CuisineComingSoonPopup.activeSelf;print UIRoot.root.worldmap.ComingSoonCuisineName.text"
				+ ";click UIWorldMap.closeWorldPopUp;click AnimationButtons@ComingSoonPopUp.ButtonEvents"
				+ ";" + Island(1) + ";print UIRoot.root.worldmap.PlayingCuisineName.text;" + Enter
				+ ";print IntermediateLoad.name;print UIRoot.root.levelSelection.textWorldname.text;wait 10"
				+ ";print UIWorldMap.name;print IntermediateLoad.name;print meCuisineController.instance.LoadedCuisineSetup.name;print UIRoot.root.marketData.name;print UIRoot.root.uiDecore.name"
				+ ";print TaskConfiguration.getInstance.CuisineTasks.taskdata.0.TaskID;print UIRoot.root.levelSelection.LevelSelectBg.name;print meCuisineController.instance.loadingIntermediate"
				+ ";click AnimationButtons@LevelSelectionRoot.LevelSelectionIn;print meGameController.getInstance.screenstate");

			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.worldmap.CuisineComingSoonPopup.activeSelf"));
			Assert.Equal("Coming Soon", HostRun.Value(output, "UIRoot.root.worldmap.ComingSoonCuisineName.text"));
			Assert.Equal("American Fame", HostRun.Value(output, "UIRoot.root.worldmap.PlayingCuisineName.text"));
			Assert.Contains("analytics: FTUE_Tap_On_Enter", output);
			Assert.Equal("IntermediateLoad", HostRun.Value(output, "IntermediateLoad.name"));
			Assert.Equal("American Fame", HostRun.Value(output, "UIRoot.root.levelSelection.textWorldname.text"));
			// After the wait, the world map and intermediate scenes are unloaded, so printing them
			// gives the no-live error.
			Assert.Contains("error: no live UIWorldMap", output);
			Assert.Contains("error: no live IntermediateLoad", output);
			Assert.Equal("Geometry", HostRun.Value(output, "meCuisineController.instance.LoadedCuisineSetup.name"));
			Assert.Equal("Market", HostRun.Value(output, "UIRoot.root.marketData.name"));
			Assert.Equal("Decor", HostRun.Value(output, "UIRoot.root.uiDecore.name"));
			Assert.Equal("C1_T1", HostRun.Value(output, "TaskConfiguration.getInstance.CuisineTasks.taskdata.0.TaskID"));
			Assert.Equal("LevelSelectBG", HostRun.Value(output, "UIRoot.root.levelSelection.LevelSelectBg.name"));
			Assert.Equal("False", HostRun.Value(output, "meCuisineController.instance.loadingIntermediate"));
			Assert.Equal("LevelSelection", HostRun.Value(output, "meGameController.getInstance.screenstate"));
			// Each bundle the cuisine needs leaves a cache folder of its own name; the bundle name
			// is the assertion's message.
			foreach (string bundle in new[] { "config", "geometry", "market", "decore", "sharedassets" })
				Assert.True(Directory.Exists(Path.Combine(run.data, "UnityCache", bundle)), bundle);
		}
	}

	[Fact]
	public void ABundleMissingOnTheServerShowsTheFailedPopupWhoseOkGoesBackToTheWorldMap()
	{
		// Cuisine_Unlock_Status_2 marks cuisine 2 as bought, so its popup offers Enter and no
		// purchase.
		using (HostRun run = PastTutorial(",\"DailyRewardFTUE\":1,\"Cuisine_Unlock_Status_2\":1"))
		{
			// The bundle server lacks cuisine 2's market bundle: a copy of the build's server without it,
			// named in the data folder's remote config before the first launch.
			string home = Path.GetDirectoryName(HostRun.HostDll);
			string server = Path.Combine(run.data, "server");
			foreach (string file in Directory.GetFiles(Path.Combine(home, "ServerBundles"), "*", SearchOption.AllDirectories))
			{
				// Keeping each file's path relative to ServerBundles keeps the server's folder
				// layout in the copy.
				string copy = Path.Combine(server, Path.GetRelativePath(Path.Combine(home, "ServerBundles"), file));
				// File.Copy does not create folders, so each file's folder is made first.
				Directory.CreateDirectory(Path.GetDirectoryName(copy));
				File.Copy(file, copy);
			}
			File.Delete(Path.Combine(server, "LinuxPlayer", "cuisine2", "market"));
			// The placeholder in the build's remote config is replaced with the copy's file URI,
			// so the launch fetches bundles from the copy.
			File.WriteAllText(Path.Combine(run.data, "remoteconfig.json"), File.ReadAllText(Path.Combine(home, "RemoteConfig.json")).Replace("{ServerBundles}", new Uri(server).AbsoluteUri));

			// The popup's OK is pressed by its handler and then the launch's OK callback, and the
			// wait lets the world map load again.
			string output = run.Launch(ToWorldMap + ";" + Island(2) + ";" + Enter + ";wait 5;print IntermediateLoad.bundleFailedPopUp.root.activeSelf"
				+ ";click IntermediateLoad.bundleFailedPopUp.bundleFailedOk;click IntermediateLoad.bundleFailedOkPressed;wait 6"
				+ ";print IntermediateLoad.name;print UIRoot.root.worldmap.worldPopUp.activeSelf;print meGameController.getInstance.screenstate;print meCuisineController.instance.loadingIntermediate;print UIRoot.root.marketData");

			Assert.Equal("True", HostRun.Value(output, "IntermediateLoad.bundleFailedPopUp.root.activeSelf"));
			Assert.Contains("error: no live IntermediateLoad", output);
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.worldmap.worldPopUp.activeSelf"));
			Assert.Equal("WorldMap", HostRun.Value(output, "meGameController.getInstance.screenstate"));
			Assert.Equal("False", HostRun.Value(output, "meCuisineController.instance.loadingIntermediate"));
			// The market bundle never loaded, so no market data exists, while the geometry bundle
			// loaded and was cached.
			Assert.Equal("null", HostRun.Value(output, "UIRoot.root.marketData"));
			Assert.True(Directory.Exists(Path.Combine(run.data, "UnityCache", "geometry")));
			Assert.False(Directory.Exists(Path.Combine(run.data, "UnityCache", "market")));
		}
	}

	[Fact]
	public void BuyingCuisineTwoAtItsXpLevelTakesItsPriceAndUnlocksIt()
	{
		using (HostRun run = PastTutorial(",\"DailyRewardFTUE\":1"))
		{
			// At the starting level, cuisine 2's locked popup shows without purchase buttons; the
			// level hack and the money hack make them show on the second open.
			string output = run.Launch(ToWorldMap + ";" + Island(2) + ";texts;print UIRoot.root.worldmap.PurchaseButtons.activeSelf"
				+ ";click UIWorldMap.closeWorldPopUp;click AnimationButtons@LockedPopUp.ButtonEvents"
				+ ";click meGameController.xpLevelInc_Hack 100;click UIIAPShop.AddMoney_Hack;wait 1"
				+ ";" + Island(2) + ";print UIRoot.root.worldmap.PurchaseButtons.activeSelf;click UIWorldMap.PurchaseCuisine;wait 2;click AnimationButtons@Cuisine2.WorldPlayButton"
				+ ";print " + Coins + ";print " + Gems + ";print meCuisineController.instance.allCuisineConfigs.1.cuisineId;print meGameController.playerData.cuisineStack.1.cuisineID");

			Assert.DoesNotContain("error:", output);
			Assert.Contains("WorldMap/CuisineLockedPopup/LockedPopUp/CuisineName: Spice Street", output);
			Assert.Contains("WorldMap/CuisineLockedPopup/LockedPopUp/LockedButtons/ReqCoins: 500", output);
			Assert.Contains("WorldMap/CuisineLockedPopup/LockedPopUp/LockedButtons/ReqGems: 10", output);
			Assert.Contains("analytics: Cuisine_Unlocked xp_level=3 cuisine_id=2", output);
			Assert.Equal(new[] { "False", "True" }, HostRun.Values(output, "UIRoot.root.worldmap.PurchaseButtons.activeSelf"));
			// 300 starting coins plus 10000 from the hack, minus the price of 500, gives 9800; 50
			// gems remain after the 10 paid.
			Assert.Equal("9800", HostRun.Value(output, Coins));
			Assert.Equal("50", HostRun.Value(output, Gems));
			Assert.Equal("2", HostRun.Value(output, "meCuisineController.instance.allCuisineConfigs.1.cuisineId"));
			Assert.Equal("2", HostRun.Value(output, "meGameController.playerData.cuisineStack.1.cuisineID"));
			Assert.Contains("\"Cuisine_Unlock_Status_2\": 1", run.Prefs());
			Assert.Contains("analytics: Cuisine_Purchased xp_level=3 purchase_source=World_Map cuisine_id=2 coins_required=500 gems_required=10 coins=9800 gems=50", output);

			// A relaunch reads both cuisines from the save, and cuisine 2 now opens the stats
			// popup rather than the locked one.
			string again = run.Launch(ToWorldMap + ";" + Island(2) + ";print meGameController.playerData.cuisineStack.Count;print UIRoot.root.worldmap.worldPopUp.activeSelf");

			Assert.Equal("2", HostRun.Value(again, "meGameController.playerData.cuisineStack.Count"));
			Assert.Equal("True", HostRun.Value(again, "UIRoot.root.worldmap.worldPopUp.activeSelf"));
			Assert.Contains("\"_coins\":9800", run.ReadSave());
		}
	}

	[Fact]
	public void BuyingCuisineTwoShortOfGemsOrCoinsShowsItsPopupAndTakesNothing()
	{
		using (HostRun run = PastTutorial(",\"DailyRewardFTUE\":1"))
		{
			// Level raised but no money added: 300 coins fall short of 500 while 10 gems meet the
			// 10 needed, so only the no-coins popup shows and nothing is taken.
			string coinsShort = run.Launch(ToWorldMap + ";click meGameController.xpLevelInc_Hack 100;wait 1;" + Island(2) + ";click UIWorldMap.PurchaseCuisine;wait 2"
				+ ";print UIRoot.root.UINoCoins.root.activeSelf;print UIRoot.root.UINoJems.root.activeSelf;print " + Coins + ";print " + Gems);

			Assert.DoesNotContain("error:", coinsShort);
			Assert.Equal("True", HostRun.Value(coinsShort, "UIRoot.root.UINoCoins.root.activeSelf"));
			Assert.Equal("False", HostRun.Value(coinsShort, "UIRoot.root.UINoJems.root.activeSelf"));
			Assert.Equal("300", HostRun.Value(coinsShort, Coins));
			Assert.Equal("10", HostRun.Value(coinsShort, Gems));

			// The trailing comma anchors each match to the whole number, so "_coins":300 cannot
			// match the start of a longer value; 1000 coins suffice, but 5 gems fall short of 10.
			run.EditSave("\"_coins\":300,", "\"_coins\":1000,");
			run.EditSave("\"_gems\":10,", "\"_gems\":5,");
			string gemsShort = run.Launch(ToWorldMap + ";" + Island(2) + ";click UIWorldMap.PurchaseCuisine;wait 2"
				+ ";print UIRoot.root.UINoJems.root.activeSelf;print UIRoot.root.UINoCoins.root.activeSelf;print " + Coins + ";print " + Gems + ";print meGameController.playerData.cuisineStack.Count");

			Assert.Equal("True", HostRun.Value(gemsShort, "UIRoot.root.UINoJems.root.activeSelf"));
			Assert.Equal("False", HostRun.Value(gemsShort, "UIRoot.root.UINoCoins.root.activeSelf"));
			Assert.Equal("1000", HostRun.Value(gemsShort, Coins));
			Assert.Equal("5", HostRun.Value(gemsShort, Gems));
			Assert.Equal("1", HostRun.Value(gemsShort, "meGameController.playerData.cuisineStack.Count"));
			Assert.DoesNotContain("Cuisine_Unlock_Status_2", run.Prefs());
			// Neither launch sends the purchase event.
			Assert.DoesNotContain("Cuisine_Purchased", coinsShort + gemsShort);
		}
	}

	[Fact]
	public void CuisineOnesDailyIncomePaysForItsStarsOnceATimer()
	{
		using (HostRun run = PastTutorial())
		{
			// The first launch writes the save, whose star count is then set to 3 before the next
			// launch reads it.
			run.Launch(ToWorldMap);
			run.EditSave("\"totalStar_count\":0", "\"totalStar_count\":3");

			// Claiming 80 takes coins from 300 to 380; after reopening, the claim button is hidden
			// and the claim's event finds no live button, leaving 380, until the timer ends and a
			// second claim brings 460.
			string output = run.Launch(ToWorldMap + ";" + Island(1) + ";texts;print " + ClaimShown + ";" + Claim + ";print " + Coins + ";print " + ClaimShown
				+ ";" + ClosePopup + ";" + Island(1) + ";print " + ClaimShown + ";" + Claim + ";print " + Coins
				+ ";wait 3600;print " + ClaimShown + ";" + Claim + ";print " + Coins);

			Assert.Contains("WorldMap/WorldPopUp/CuisineName: American Fame", output);
			Assert.Contains("WorldMap/WorldPopUp/TotalStars: 3/120", output);
			Assert.Contains("WorldMap/WorldPopUp/RewardAmount: 80", output);
			Assert.Equal(new[] { "True", "False", "False", "True" }, HostRun.Values(output, ClaimShown));
			Assert.Equal(new[] { "380", "380", "460" }, HostRun.Values(output, Coins));
			Assert.Contains("error: no live AnimationButtons@ClaimButton", output);
			Assert.Contains("analytics: Cuisine_Income_Collect xp_level=1 cuisine_id=1 daily_reward_amount=80", output);
			string prefs = run.Prefs();
			// Starting the timer and the first claim leave flags in PlayerPrefs; the daily claim's
			// tutorial flag is set by this run.
			Assert.Contains("\"StartedTimer101101\": 1", prefs);
			Assert.Contains("\"DailyRewardFTUE\": 1", prefs);
			Assert.Contains("\"is_FT_Cuisine_Claim\": 1", prefs);
			Assert.Contains("\"_coins\":460", run.ReadSave());
		}
	}

	[Fact]
	public void DailyIncomeTimerCountsWhileTheGameIsClosed()
	{
		using (HostRun run = PastTutorial())
		{
			// The first launch's claim starts the timer, so the next launch shows the progress bar
			// instead of the claim button.
			run.Launch(ToWorldMap + ";" + Island(1) + ";" + Claim);

			string early = run.Launch(ToWorldMap + ";" + Island(1) + ";print " + ClaimShown + ";print UIRoot.root.uiWorldPopUp.progressbar.activeSelf");

			Assert.Equal("False", HostRun.Value(early, ClaimShown));
			Assert.Equal("True", HostRun.Value(early, "UIRoot.root.uiWorldPopUp.progressbar.activeSelf"));

			// Two hours pass while the game is closed: the timer's start time in PlayerPrefs moves back by two.
			string prefs = run.Prefs();
			// Every date part of the timer's start is rewritten to two hours ago; the regex
			// matches the spaced "key": value form that Prefs returns.
			DateTime started = DateTime.Now.AddHours(-2);
			foreach ((string part, int value) in new[] { ("Y", started.Year), ("M", started.Month), ("D", started.Day), ("H", started.Hour), ("Min", started.Minute), ("S", started.Second) })
				prefs = System.Text.RegularExpressions.Regex.Replace(prefs, "\"DateTime" + part + "101101\": \\d+", "\"DateTime" + part + "101101\": " + value);
			run.WritePrefs(prefs);

			// Two hours back is enough for the claim to show on both opens, and claiming brings
			// the coins to 400.
			string late = run.Launch(ToWorldMap + ";" + Island(1) + ";print " + ClaimShown + ";" + ClosePopup + ";" + Island(1) + ";print " + ClaimShown + ";" + Claim + ";print " + Coins);

			Assert.Equal(new[] { "True", "True" }, HostRun.Values(late, ClaimShown));
			Assert.Equal("400", HostRun.Value(late, Coins));
		}
	}
}
