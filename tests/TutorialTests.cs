using Xunit;

/// <summary>
/// The tutorial, as the host runs it: the first launch's chain from the world map into cuisine 1, each
/// step gating the other buttons until its own action is done, and the one-off events of single
/// screens. A button the tutorial binds is pressed by invoking its on-click (the step's listener) after
/// the click command of its inspector listener; animation events are called where the animation would.
/// The daily claim's and the level-up collect's buttons also call the controller's next step (its
/// PlayDailyClaim_NextStep, PlayXPLevelUp_NextStep: no code calls them), which ends their event.
/// </summary>
public class TutorialTests
{
	const string ToWorldMap = "wait 8";
	const string Island = "click UIWorldMap.fullWorldButtonClicked 1;click AnimationButtons@Cuisine1.WorldPlayButton;wait 1";
	const string EnterAndShowLevels = "click UIWorldMap.WorldToLevelSelect_Event;click Button@EnterButton.onClick.Invoke;click AnimationButtons@EnterButton.PlayButton;wait 1"
		+ ";click AnimationButtons@WorldPopUp.CloseWorldPopUP;wait 10;click AnimationButtons@LevelSelectionRoot.LevelSelectionIn;wait 1";
	// The tap target is checked live first: a person's tap finds only an active background.
	const string TapAnywhere = "print " + TapTargetLive + ";click UIAnchoring.blackBG.onClick.Invoke";
	const string TapTargetLive = "UIAnchoring.blackBG.gameObject.activeSelf";
	const string Step = "meFTUEController.currentEvent";
	const string Dialogue = "UIAnchoring.dialogueText.text";
	const string Coins = "meGameController.playerData.playerCurrencyStack._coins";
	const string PressMarket = "click UILevelSelection.marketButton.gameObject.SendMessage ButtonEvents";
	const string OpenMarket = PressMarket + ";click AnimationButtons@LevelSelectionRoot.LevelSelectionClose;wait 1";
	const string UpgradeBun = "click UIUpgradeCard@Bun_Food_Market.SelectCard;click UIMarket.UpdateCheck";

	[Fact]
	public void FirstLaunchPlaysTheChainIntoLevelOneGatingOtherButtonsAndTheNextLaunchSkipsIt()
	{
		using (HostRun run = new HostRun())
		{
			string first = run.Launch(ToWorldMap + ";print " + Step + ";print " + Dialogue
				+ ";click UIWorldMap.WorldToLevelSelect_Event;print meCuisineController.instance.loadingIntermediate"
				+ ";" + TapAnywhere + ";wait 1;print " + Step + ";print " + Dialogue + ";print meGameController.getInstance.canAccess"
				+ ";" + Island + ";print " + Step + ";print " + Dialogue
				+ ";" + EnterAndShowLevels + ";print " + Step + ";print " + Dialogue
				+ ";" + PressMarket + ";print UILevelSelection.ClickState"
				+ ";click Button@LevelButton0.onClick.Invoke;wait 1;print " + Step + ";print UIAnchoring.Panel.activeSelf");

			Assert.Equal(new[] { "FTUE_Welcome (FTUE_EventHandler)", "FTUE_Island (FTUE_EventHandler)", "FTUE_Enter (FTUE_EventHandler)", "FTUE_Level1 (FTUE_EventHandler)", "null" }, HostRun.Values(first, Step));
			Assert.Equal(new[] { "Welcome to your kitchen! Tap anywhere to go on.", "Tap the Burger island.", "Tap Enter to open the kitchen.", "Tap level 1 to start cooking." }, HostRun.Values(first, Dialogue));
			// Enter is held back while the welcome shows, and the market while level 1 is the step.
			Assert.Equal("False", HostRun.Value(first, "meCuisineController.instance.loadingIntermediate"));
			Assert.Equal("0", HostRun.Value(first, "UILevelSelection.ClickState"));
			Assert.Equal("True", HostRun.Value(first, "meGameController.getInstance.canAccess"));
			Assert.Equal("False", HostRun.Value(first, "UIAnchoring.Panel.activeSelf"));
			Assert.Contains("analytics: FTUE_Tap_On_Enter", first);
			Assert.Contains("analytics: FTUE_Tap_On_Level1", first);
			Assert.Contains("\"FtueStart\": 1", run.Prefs());
			Assert.Equal(new[] { "True" }, HostRun.Values(first, TapTargetLive));

			// The chain is not shown again; the world popup's first open plays the daily claim's event instead.
			string second = run.Launch(ToWorldMap + ";texts;print FTUE_EventHandler@FTUE_Welcome.name;print UIAnchoring.Panel.activeSelf;" + Island + ";print " + Step);

			Assert.Contains("error: no live FTUE_EventHandler@FTUE_Welcome", second);
			Assert.Equal("False", HostRun.Value(second, "UIAnchoring.Panel.activeSelf"));
			Assert.Equal("DailyReward_FTUE_Intro (FTUE_EventHandler)", HostRun.Value(second, Step));
			Assert.DoesNotContain("Welcome to your kitchen", second);
		}
	}

	[Fact]
	public void ScreenEventsPlayOnceWhenTheirScreenFirstOpensAndHoldItsButtonsUntilTappedAway()
	{
		using (HostRun run = new HostRun())
		{
			run.WritePrefs("{\"FtueStart\":1,\"TaskFTUE\":1}");
			string first = run.Launch(ToWorldMap + ";" + Island + ";print " + Step + ";print " + Dialogue
				+ ";click UIWorldMap.WorldToLevelSelect_Event;print meCuisineController.instance.loadingIntermediate"
				+ ";" + TapAnywhere + ";click UIWorldPopUp.ClaimRewardAnim;click AnimationButtons@ClaimButton.WorldPlayClaimButton;wait 1;click meFTUEController.PlayDailyClaim_NextStep"
				+ ";" + EnterAndShowLevels
				+ ";" + OpenMarket + ";print " + Step + ";print " + Dialogue + ";print " + Coins + ";" + UpgradeBun + ";print " + Coins
				+ ";" + TapAnywhere + ";print " + Step + ";" + UpgradeBun + ";print " + Coins
				+ ";click UIRoot.root.UILevelUP.manualShow;wait 1;print " + Step + ";print " + Dialogue + ";" + TapAnywhere + ";click meFTUEController.PlayXPLevelUp_NextStep"
				+ ";print " + Step + ";click UIRoot.root.UILevelUP.manualShow;wait 1;print " + Step);

			Assert.Equal(new[] { "DailyReward_FTUE_Intro (FTUE_EventHandler)", "Market_FTUE_Intro (FTUE_EventHandler)", "null", "XpLevelUp_FTUE_Intro (FTUE_EventHandler)", "null", "null" }, HostRun.Values(first, Step));
			Assert.Equal(new[] { "Your restaurant earned coins today. Claim them!", "Upgrade your food and kitchen here to earn more.", "You reached a new level! Collect your reward." }, HostRun.Values(first, Dialogue));
			// Enter waits for the daily claim, and the market's upgrade for the market's step to be tapped away.
			Assert.Equal("False", HostRun.Value(first, "meCuisineController.instance.loadingIntermediate"));
			string[] coins = HostRun.Values(first, Coins);
			Assert.Equal(coins[0], coins[1]);
			Assert.Equal(int.Parse(coins[1]) - 100, int.Parse(coins[2]));
			Assert.Contains("analytics: FTUE_Tap_On_Collect_Button", first);
			Assert.Equal(new[] { "True", "True", "True" }, HostRun.Values(first, TapTargetLive));
			string prefs = run.Prefs();
			Assert.Contains("\"DailyRewardFTUE\": 1", prefs);
			Assert.Contains("\"MarketFTUE\": 1", prefs);
			Assert.Contains("\"XpLevelUpFTUE\": 1", prefs);

			string second = run.Launch(ToWorldMap + ";" + Island + ";" + EnterAndShowLevels + ";" + OpenMarket + ";print meFTUEController.isMarketFTUE;print UIAnchoring.Panel.activeSelf");

			Assert.Equal("False", HostRun.Value(second, "meFTUEController.isMarketFTUE"));
			Assert.Equal("False", HostRun.Value(second, "UIAnchoring.Panel.activeSelf"));
		}
	}
}
