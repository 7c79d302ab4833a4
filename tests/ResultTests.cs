using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The end of a level and the player's progression, as the host runs them for a player past the tutorials:
/// the result screen (its count-up, stars, the next level unlocked, the extra coins by video, the Next,
/// Retry and Menu buttons) and the XP level-up popup. A level is played by cooking and serving its
/// customers; where a test needs set amounts, they are credited as a collected payout credits them
/// (UIInGameHUD.UpdateStars) and the level ends when its time runs out. A button's animation ends in an
/// event (ButtonEvents, ResultClose, ...); the commands call each where the animation would, on its object.
/// </summary>
public class ResultTests
{
	const string ToWorldMap = "wait 8";
	const string ToLevelSelection = ToWorldMap + ";click UIWorldMap.fullWorldButtonClicked 1;click AnimationButtons@Cuisine1.WorldPlayButton;wait 1"
		+ ";click UIWorldMap.WorldToLevelSelect_Event;click AnimationButtons@EnterButton.PlayButton;wait 1;click AnimationButtons@WorldPopUp.CloseWorldPopUP;wait 10"
		+ ";click AnimationButtons.LevelSelectionIn;wait 3";
	const string Play = ";click AnimationButtons.PreLevelOpened;wait 1;click UIPreLevelSelect.PlayButton;click AnimationButtons@PreLevelPlay.PlayButton;click AnimationButtons.PreLevelClose;wait 3";
	const string PlayLevelOne = ToLevelSelection + ";click UILevel@LevelButton0.thisButton.onClick.Invoke;click AnimationButtons.LevelSelectionClose" + Play;
	const string TimeRunsOut = ";wait 100";
	// Cooking and serving in cuisine 1's kitchen (see GameplayTests): a Burger cooked on the Serving
	// Tabletop's first slot, served to whichever seat holds its customer, the payouts collected.
	const string CookBurger = ";tap -6 -2;tap -6 -4.5;wait 5;drag -2 -4.5 -2 -2";
	const string Serve = ";drag -2 -2 -4 3;wait 1;drag -2 -2 0 3;wait 1;drag -2 -2 4 3;wait 1;tap -4 1.4;tap 0 1.4;tap 4 1.4;wait 1";
	// Level 1's four customers (at 2, 10, 18 and 26 s) each served a Burger; the level ends with the last.
	const string ServeAll = CookBurger + Serve + CookBurger + Serve + CookBurger + Serve + ";wait 5" + CookBurger + Serve + ";wait 10";
	const string Coins = "meGameController.playerData.playerCurrencyStack._coins";
	const string Gems = "meGameController.playerData.playerCurrencyStack._gems";
	const string ResultShown = "UIRoot.root.result.Root.activeSelf";
	const string LevelUpShown = "UIRoot.root.UILevelUP.root.activeSelf";
	const string CuisineLevelUpShown = "UIRoot.root.UICuisineLevelUp.root.activeSelf";
	const string XpLevelText = "UIRoot.root.hud.commonText_ref.xpLevel_Text.text";
	const string XpText = "UIRoot.root.hud.commonText_ref.xp_Text.text";
	const string ClaimLevelUp = "click UIRoot.root.UILevelUP.enterButton;wait 2;click UIRoot.root.UILevelUP.GeneralPopUpHide";

	/// <summary>Coins and tips credited to the level as a collected payout credits them.</summary>
	static string Earn(int coins, int tips)
	{
		return ";click UIInGameHUD.UpdateStars " + coins + " " + tips + " 0";
	}

	/// <summary>A result button's tap (Menu, Next, Replay): its animation's event, then the screen's close animation's.</summary>
	static string Tap(string button)
	{
		return ";click UIResultScreen." + button + "Button;click AnimationButtons@" + button + "Button.ButtonEvents;click AnimationButtons.ResultClose;wait 1";
	}

	/// <summary>A player past the start tutorial and the daily-reward one.</summary>
	static HostRun PastTutorial(string prefs = "")
	{
		HostRun run = new HostRun();
		run.WritePrefs("{\"FtueStart\":1,\"doneWithFTUE\":1,\"DailyRewardFTUE\":1" + prefs + "}");
		return run;
	}

	static JsonNode CuisineOne(HostRun run)
	{
		return JsonNode.Parse(run.ReadSave())["cuisineStack"][0];
	}

	/// <summary>How many lines of the output start so.</summary>
	static int Lines(string output, string start)
	{
		return output.Split('\n').Count(l => l.StartsWith(start));
	}

	[Fact]
	public void WinningLevelOneCountsUpItsEarningsGivesItsStarsAndUnlocksLevelTwo()
	{
		using (HostRun run = PastTutorial())
		{
			string output = run.Launch(PlayLevelOne + ServeAll + ";texts;print " + ResultShown
				+ ";print UIRoot.root.result.StarsImages.0.activeSelf;print UIRoot.root.result.StarsImages.1.activeSelf;print UIRoot.root.result.StarsImages.2.activeSelf"
				+ ";print " + Coins + ";print UIRoot.root.CoinsText.text;print UIRoot.root.result.ExtraCoinsButton.activeSelf"
				+ ";click UIResultScreen.clickExtraCoinsOnVideo;wait 3;print UIRoot.root.result.ExtraCoinsButton.activeSelf;print " + Coins + ";print UIRoot.root.result.TextRefs.TotalEarnings_Text.text"
				+ Tap("Next") + ";print " + ResultShown + ";print UIRoot.root.marketData.root.activeSelf");

			Assert.Contains("ResultScreen/ResultRoot/WinPanel/LevelResult: Level 1 Completed", output);
			Assert.Contains("ResultScreen/ResultRoot/WinPanel/Earnings: 60", output);
			Assert.Contains("ResultScreen/ResultRoot/WinPanel/Tips: 25", output);
			Assert.Contains("ResultScreen/ResultRoot/WinPanel/TimeBonus: 63", output);
			Assert.Contains("ResultScreen/ResultRoot/TotalEarnings: 148", output);
			Assert.Contains("ResultScreen/ResultRoot/WinPanel/CustomersServed: 4", output);
			Assert.Contains("ResultScreen/ResultRoot/WinPanel/TotalCustomers:   / 4", output);
			Assert.DoesNotContain("ResultScreen/ResultRoot/FailPanel", output);
			// 148 coins is all three stars of 45, 80 and 110.
			Assert.Equal(new[] { "True", "True", "True" }, new[] { 0, 1, 2 }.Select(i => HostRun.Value(output, "UIRoot.root.result.StarsImages." + i + ".activeSelf")));
			Assert.Equal(new[] { "448", "492" }, HostRun.Values(output, Coins));
			Assert.Equal("448", HostRun.Value(output, "UIRoot.root.CoinsText.text"));
			// The video's extra coins: 30% of the score, counted into the total.
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, "UIRoot.root.result.ExtraCoinsButton.activeSelf"));
			Assert.Equal("192", HostRun.Value(output, "UIRoot.root.result.TextRefs.TotalEarnings_Text.text"));
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, ResultShown));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.marketData.root.activeSelf"));
			Assert.Contains("analytics: Level_Win xp_level=1 level=1 cuisine_id=1", output);
			Assert.Contains("analytics: Level_End xp_level=1 times_level_played=1 level=1 booster=NONE level_end_status=Success stars=3 level_score=148", output);
			Assert.Contains("analytics: Video_Ad_Watched xp_level=1 screen=Result_Screen placement=30%Extra coins=44", output);

			JsonNode cuisine = CuisineOne(run);
			Assert.Equal(3, (int)cuisine["levelInfo"][0]["levelStars"]);
			Assert.Equal(192, (float)cuisine["levelInfo"][0]["levelScore"]);
			Assert.Equal(1, (int)cuisine["levelInfo"][0]["timesLevelPlayed"]);
			Assert.True((bool)cuisine["levelInfo"][1]["isNewLevel"]);
			Assert.Equal(3, (int)cuisine["total_stars_Earned"]["totalStar_count"]);
			Assert.Contains("\"_coins\":492", run.ReadSave());
		}
	}

	[Fact]
	public void LosingLevelOneStoresNoStarsAndRetryPlaysItAgain()
	{
		using (HostRun run = PastTutorial())
		{
			// One customer served; the other three wait out their patience and leave, which ends the level.
			string output = run.Launch(PlayLevelOne + CookBurger + Serve + ";wait 70;texts;print " + Coins
				+ Tap("Replay") + ";print " + ResultShown + ";print UIRoot.root.preLevelSelect.root.activeSelf;print UIRoot.root.preLevelSelect.currentLevel" + Play
				+ ";print meGameController.getInstance.gameState");

			Assert.Contains("ResultScreen/ResultRoot/FailPanel/LevelResult: Level 1 Failed", output);
			Assert.Contains("ResultScreen/ResultRoot/FailPanel/Earnings: 15", output);
			Assert.Contains("ResultScreen/ResultRoot/FailPanel/Tips: 6", output);
			Assert.Contains("ResultScreen/ResultRoot/FailPanel/TimeBonus: 17", output);
			Assert.Contains("ResultScreen/ResultRoot/TotalEarnings: 38", output);
			Assert.Contains("ResultScreen/ResultRoot/FailPanel/CustomersServed: 1", output);
			Assert.DoesNotContain("ResultScreen/ResultRoot/WinPanel", output);
			// A lost level still pays what was earned in it.
			Assert.Equal("338", HostRun.Value(output, Coins));
			Assert.Equal("False", HostRun.Value(output, ResultShown));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.preLevelSelect.root.activeSelf"));
			Assert.Equal("1", HostRun.Value(output, "UIRoot.root.preLevelSelect.currentLevel"));
			Assert.Equal("Playing", HostRun.Value(output, "meGameController.getInstance.gameState"));
			Assert.Contains("analytics: Level_Fail xp_level=1 level=1 cuisine_id=1", output);
			Assert.Contains("level_end_status=failed stars=0 level_score=38", output);
			Assert.Contains("analytics: Level_Retry xp_level=1 level=1 cuisine_id=1", output);
			Assert.DoesNotContain("analytics: Level_Win", output);

			JsonNode cuisine = CuisineOne(run);
			Assert.Single(cuisine["levelInfo"].AsArray());
			Assert.Equal(0, (int)cuisine["levelInfo"][0]["levelStars"]);
			Assert.Equal(0, (int)cuisine["total_stars_Earned"]["totalStar_count"]);
		}
	}

	[Fact]
	public void ReplaysOnlyRaiseALevelsStarsAndUnlockTheNextLevelOnce()
	{
		using (HostRun run = PastTutorial())
		{
			const string Stars = "meGameController.getInstance.CurrentCusineStack.levelInfo.0.levelStars";
			const string Total = "meGameController.getInstance.CurrentCusineStack.total_stars_Earned.totalStar_count";
			const string Levels = "meGameController.getInstance.CurrentCusineStack.levelInfo.Count";
			const string Report = ";wait 5;print " + Stars + ";print " + Total + ";print " + Levels;
			// Exactly the first threshold wins one star; then three stars; then two.
			string output = run.Launch(PlayLevelOne + Earn(40, 5) + TimeRunsOut + Report
				+ Tap("Replay") + Play + Earn(100, 10) + TimeRunsOut + Report
				+ Tap("Replay") + Play + Earn(70, 10) + TimeRunsOut + Report);

			Assert.Equal(new[] { "1", "3", "3" }, HostRun.Values(output, Stars));
			Assert.Equal(new[] { "1", "3", "3" }, HostRun.Values(output, Total));
			Assert.Equal(new[] { "2", "2", "2" }, HostRun.Values(output, Levels));
			Assert.Contains("level_end_status=Success stars=1 level_score=45", output);
			Assert.Contains("level_end_status=Success stars=3 level_score=110", output);
			Assert.Contains("level_end_status=Success stars=2 level_score=80", output);
			Assert.Equal(3, Lines(output, "analytics: Level_Win "));

			JsonNode level = CuisineOne(run)["levelInfo"][0];
			Assert.Equal(3, (int)level["levelStars"]);
			// The score is the last play's.
			Assert.Equal(80, (float)level["levelScore"]);
			Assert.Equal(3, (int)level["timesLevelPlayed"]);
		}
	}

	[Fact]
	public void ALevelUpFromServingWaitsForTheLevelsEndAndMenuThenShowsLevelTwoOpen()
	{
		using (HostRun run = PastTutorial())
		{
			// 20 XP before the level; the served customers' 17 cross level 2's 30.
			string output = run.Launch(ToWorldMap + ";click meGameController.xpLevelInc_Hack 20" + PlayLevelOne.Substring(ToWorldMap.Length)
				+ CookBurger + Serve + CookBurger + Serve + CookBurger + Serve + ";print " + LevelUpShown + ";print " + XpText + ";wait 5" + CookBurger + Serve
				+ ";wait 3;print " + LevelUpShown + ";print " + ResultShown + ";" + ClaimLevelUp + ";print " + ResultShown + ";wait 2;print " + ResultShown + ";wait 5"
				+ ";print " + Coins + ";print " + Gems + ";print " + XpLevelText + ";print " + XpText
				+ Tap("Menu") + ";print " + ResultShown + ";print UIRoot.root.levelSelection.root.activeSelf;click AnimationButtons.LevelSelectionIn;wait 3"
				+ ";print UILevel@LevelButton1.thisButton.interactable;print UILevel@LevelButton2.thisButton.interactable;print UILevel@LevelButton0.MasterChefIcon.activeSelf");

			Assert.Equal(new[] { "False", "True" }, HostRun.Values(output, LevelUpShown));
			// The result shows 1.5 s after the popup closes.
			Assert.Equal(new[] { "False", "False", "True", "False" }, HostRun.Values(output, ResultShown));
			Assert.Contains("analytics: Player_Level_Achieved xp_level=2 screen=none coins_rewarded=100 gems_rewarded=2", output);
			Assert.Contains("analytics: Level_Win xp_level=2 level=1 cuisine_id=1", output);
			// 300 + the level-up's 100 + the level's 148; 10 + 2 gems.
			Assert.Equal("548", HostRun.Value(output, Coins));
			Assert.Equal("12", HostRun.Value(output, Gems));
			// The HUD follows each served customer's XP: 34 of level 2's 30 to 80 after three, 37 after four.
			Assert.Equal(new[] { "4/50", "7/50" }, HostRun.Values(output, XpText));
			Assert.Equal("2", HostRun.Value(output, XpLevelText));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.levelSelection.root.activeSelf"));
			Assert.Equal("True", HostRun.Value(output, "UILevel@LevelButton1.thisButton.interactable"));
			Assert.Equal("False", HostRun.Value(output, "UILevel@LevelButton2.thisButton.interactable"));
			Assert.Equal("True", HostRun.Value(output, "UILevel@LevelButton0.MasterChefIcon.activeSelf"));
		}
	}

	[Fact]
	public void WithoutALoadedVideoTheResultOffersNoExtraCoins()
	{
		using (HostRun run = PastTutorial())
		{
			string output = run.Launch(PlayLevelOne + Earn(60, 20) + TimeRunsOut + ";print UIRoot.root.result.ExtraCoinsButton.activeSelf;print " + Coins, testSwitch: "no-ads");

			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.result.ExtraCoinsButton.activeSelf"));
			Assert.Equal("380", HostRun.Value(output, Coins));
		}
	}

	[Fact]
	public void CrossingAnXpLevelShowsThePopupWhoseButtonPaysItsRewardOnce()
	{
		using (HostRun run = PastTutorial())
		{
			string output = run.Launch(ToWorldMap + ";click meGameController.xpLevelInc_Hack 40;wait 1;texts;print " + LevelUpShown + ";" + ClaimLevelUp
				+ ";print " + Coins + ";print " + Gems + ";print " + LevelUpShown + ";print " + XpLevelText + ";print " + XpText + ";click meGameController.xpLevelInc_Hack 5;wait 1;print " + LevelUpShown);

			Assert.DoesNotContain("error:", output);
			Assert.Contains("UILevelUPRoot/Coins: 100", output);
			Assert.Contains("UILevelUPRoot/Gems: 2", output);
			Assert.Equal(new[] { "True", "False", "False" }, HostRun.Values(output, LevelUpShown));
			Assert.Equal("400", HostRun.Value(output, Coins));
			Assert.Equal("12", HostRun.Value(output, Gems));
			Assert.Equal("2", HostRun.Value(output, XpLevelText));
			Assert.Equal("10/50", HostRun.Value(output, XpText));
			Assert.Contains("analytics: Player_Level_Achieved xp_level=2 screen=WorldMap coins_rewarded=100 gems_rewarded=2", output);
			Assert.Contains("analytics: FTUE_FT_Xp_LevelUP", output);
			string save = run.ReadSave();
			Assert.Contains("\"_xp\":45", save);
			Assert.Contains("\"xpLevel\":1", save);
			Assert.Contains("\"rewardCheck\":[true,true,false", save);

			string again = run.Launch(ToWorldMap + ";print " + LevelUpShown + ";print " + Coins + ";print " + XpText);

			Assert.Equal("False", HostRun.Value(again, LevelUpShown));
			Assert.Equal("400", HostRun.Value(again, Coins));
			Assert.Equal("15/50", HostRun.Value(again, XpText));
		}
	}

	[Fact]
	public void AnUnclaimedLevelUpComesBackOnTheNextLaunchAndCuisineTwosLevelShowsItsOwnPopup()
	{
		using (HostRun run = PastTutorial())
		{
			string first = run.Launch(ToWorldMap + ";click meGameController.xpLevelInc_Hack 100;wait 1;print " + CuisineLevelUpShown + ";print " + LevelUpShown);

			Assert.Equal("True", HostRun.Value(first, CuisineLevelUpShown));
			Assert.Equal("False", HostRun.Value(first, LevelUpShown));
			Assert.Contains("analytics: Cuisine_Unlocked xp_level=3 cuisine_id=2", first);

			string again = run.Launch(ToWorldMap + ";print " + CuisineLevelUpShown + ";texts;click UIRoot.root.UICuisineLevelUp.enterButton;wait 2;click UIRoot.root.UICuisineLevelUp.GeneralPopUpHide"
				+ ";print " + CuisineLevelUpShown + ";print " + Coins + ";print " + Gems);

			Assert.DoesNotContain("error:", again);
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(again, CuisineLevelUpShown));
			// 100 XP is level 3: its own reward, not the skipped level 2's.
			Assert.Contains("UILevelUP_unlockCuisineRoot/Coins: 150", again);
			Assert.Contains("UILevelUP_unlockCuisineRoot/Gems: 3", again);
			Assert.Equal("450", HostRun.Value(again, Coins));
			Assert.Equal("13", HostRun.Value(again, Gems));
			Assert.Contains("\"rewardCheck\":[true,false,true,false", run.ReadSave());

			string third = run.Launch(ToWorldMap + ";print " + CuisineLevelUpShown);

			Assert.Equal("False", HostRun.Value(third, CuisineLevelUpShown));
		}
	}
}
