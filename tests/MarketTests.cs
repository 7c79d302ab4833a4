/*
 * Runs the market and decor screens of cuisine 1 in the host for a player past the tutorial, each
 * on a fresh data folder from HostRun.PastTutorial. Command strings are chained from constants:
 * ToLevelSelection, then OpenMarket or OpenDecor, then Upgrade. Several tests launch once to make
 * the save or prefs, edit them between launches (WinLevelOne, MoveOfferStartBack, EditSave, a
 * prefs regex), then launch again and check the printed values and the stored files. DecorTests
 * reuses MarketTests' internal constants. AddMoney_Hack adds 50 gems and 100000 coins, as the
 * worked numbers below show.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// The market and the decor of cuisine 1, reached from level selection, as the host runs them. A player
/// past the tutorial (its screen events played), on a data folder of the run's own; the commands call each
/// animation event where the animation would, on its object.
/// </summary>
public class MarketTests
{
	/// <summary>
	/// Unlike the level selection tests' path, this one stops before firing LevelSelectionIn. It is
	/// internal so DecorTests can use it.
	/// </summary>
	internal const string ToLevelSelection = "wait 8;click UIWorldMap.fullWorldButtonClicked 1;click AnimationButtons@Cuisine1.WorldPlayButton;wait 1"
		+ ";click UIWorldMap.WorldToLevelSelect_Event;click AnimationButtons@EnterButton.PlayButton;wait 1;click AnimationButtons@WorldPopUp.CloseWorldPopUP;wait 10";
	// Level selection's button, its tap's end, level selection's closing end.
	const string OpenMarket = ";click UILevelSelection.MarketButtonClick;click AnimationButtons@LevelMarketButton.ButtonEvents"
		+ ";click AnimationButtons@LevelSelectionRoot.LevelSelectionClose;wait 1";
	/// <summary>
	/// Opens the decor from a level selection that is already shown. DecorTests also appends it on
	/// its own after printing on level selection.
	/// </summary>
	internal const string OpenDecor = ";click UILevelSelection.DecoreButtonClick;click AnimationButtons@LevelDecorButton.ButtonEvents"
		+ ";click AnimationButtons@LevelSelectionRoot.LevelSelectionClose;wait 1";
	internal const string ToMarket = ToLevelSelection + OpenMarket;
	internal const string ToDecor = ToLevelSelection + OpenDecor;
	// The upgrade button, then the icon's pop animation with its events.
	const string Upgrade = "click UIMarket.UpdateCheck;click AnimationButtons@IconFrame.MarketItemPopOut;click AnimationButtons@IconFrame.MarketItemPopIn"
		+ ";click AnimationButtons@IconFrame.MarketItemPopInEnd";
	/// <summary>
	/// The player's coin and gem counts. DecorTests prints these too.
	/// </summary>
	internal const string Coins = "meGameController.playerData.playerCurrencyStack._coins";
	internal const string Gems = "meGameController.playerData.playerCurrencyStack._gems";
	/// <summary>
	/// Prefix for food upgrade entries: append an index and a field, as in Food + "0.upgradeLevel".
	/// </summary>
	const string Food = "meGameController.playerData.cuisineStack.0.foodUpgrade.";
	/// <summary>
	/// The auto machine offer's status: 1 while its countdown runs, 2 once it has run out.
	/// </summary>
	const string OfferStatus = "UIMarket.AutoMachineOfferStatus";

	/// <summary>A player who has won level 1, so that level 2 is unlocked too: the auto machine is on offer from then.</summary>
	static void WinLevelOne(HostRun run)
	{
		// This launch only makes the save.
		run.Launch(ToLevelSelection);
		// Appends a second level entry, numbered 1 and marked new, after the first one in the
		// save's text. EditSave first asserts that the text is present.
		run.EditSave("\"isNewLevel\":false}]", "\"isNewLevel\":false},{\"levelNumber\":1,\"isNewLevel\":true}]");
	}

	[Fact]
	public void MarketListsTheConfigsCardsAndAnUpgradeTakesItsPriceOrShowsTheNoCoinsPopup()
	{
		// Starts with the currency PastTutorial's first launch gives, 300 coins and 10 gems.
		using (HostRun run = HostRun.PastTutorial())
		{
			// Lists the cards, upgrades Bun, selects and upgrades Patty, then tries Cheese without
			// enough coins. It then selects the locked fourth card, switches to the appliance tab,
			// and goes back to level selection.
			string output = run.Launch(ToMarket + ";print UIMarket.foodCard;print UIMarket.applianceCard;print UIMarket.offerCard.0.gameObject.activeSelf"
				+ ";print UIMarket.marketProperties.name_Txt.text;print UIMarket.marketProperties.Currentgain.text;print UIMarket.marketProperties.GainOnUpg.text;print UIMarket.marketProperties.coins_Txt.text"
				+ ";" + Upgrade + ";print " + Coins + ";print " + Food + "0.upgradeLevel;print meGameController.playerData.playerCurrencyStack._coinsSpent;print UIMarket.marketProperties.coins_Txt.text"
				+ ";click UIMarket.foodCard.1.SelectCard;" + Upgrade + ";click UIMarket.foodCard.2.SelectCard;print UIMarket.marketProperties.coins_Txt.text;click UIMarket.UpdateCheck"
				+ ";print UIRoot.root.UINoCoins.root.activeSelf;print " + Coins + ";print " + Food + "2.upgradeLevel"
				+ ";click UIMarket.foodCard.3.SelectCard;print UIMarket.marketProperties.Unlockat_Text.gameObject.activeSelf;texts"
				+ ";click UIMarket.ToggleTab 2;print UIMarket.activeCard.cardDetails.Name;print UIMarket.marketProperties.Currentgain.text;print UIMarket.marketProperties.coins_Txt.text"
				+ ";print meGameController.playerData.cuisineStack.0.stationsUpgrade.0.upgradeLevel"
				+ ";click UIMarket.levelSelectionButtonClick;click AnimationButtons@MarketLevelButton.ButtonEvents;print UIMarket.root.activeSelf;print UIRoot.root.levelSelection.root.activeSelf");

			Assert.Equal("[Bun_Food_Market (UIUpgradeCard), Patty_Food_Market (UIUpgradeCard), Cheese_Food_Market (UIUpgradeCard), GulabJamun_Food_Market (UIUpgradeCard)]", HostRun.Value(output, "UIMarket.foodCard"));
			Assert.Equal("[Automatic Machine_Station_Market (UIUpgradeCard), Serving Tabletop_Station_Market (UIUpgradeCard), Grill_Station_Market (UIUpgradeCard)]", HostRun.Value(output, "UIMarket.applianceCard"));
			Assert.Equal("False", HostRun.Value(output, "UIMarket.offerCard.0.gameObject.activeSelf"));
			// The first card shown on each tab: Bun on the food tab, and the serving tabletop on
			// the appliance tab.
			Assert.Equal(new[] { "Bun", "Serving Tabletop" }, new[] { HostRun.Value(output, "UIMarket.marketProperties.name_Txt.text"), HostRun.Value(output, "UIMarket.activeCard.cardDetails.Name") });
			Assert.Equal(new[] { "5", "2" }, HostRun.Values(output, "UIMarket.marketProperties.Currentgain.text"));
			Assert.Equal("6", HostRun.Value(output, "UIMarket.marketProperties.GainOnUpg.text"));
			// Bun's price, its next level's, Cheese's, the tabletop's next level's (its first is free).
			Assert.Equal(new[] { "100", "200", "120", "250" }, HostRun.Values(output, "UIMarket.marketProperties.coins_Txt.text"));
			// 300 - 100 for Bun leaves 200. Patty then takes 150, leaving 50, which is short of
			// Cheese's 120, so the no-coins popup shows.
			Assert.Equal(new[] { "200", "50" }, HostRun.Values(output, Coins));
			Assert.Equal("1", HostRun.Value(output, Food + "0.upgradeLevel"));
			// Printed right after Bun's upgrade, before Patty's.
			Assert.Equal("100", HostRun.Value(output, "meGameController.playerData.playerCurrencyStack._coinsSpent"));
			Assert.Contains("analytics: Kitchen_Upgrade_Food xp_level=1 screen=Market_Screen item_name=Bun item_level=1 rfs_coins=100 rfs_gems=0 xp_earned=5", output);
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.UINoCoins.root.activeSelf"));
			// The refused Cheese upgrade left its level at 0.
			Assert.Equal("0", HostRun.Value(output, Food + "2.upgradeLevel"));
			Assert.Contains("Market/MarketRoot/SelectedItem/UnlocksAt: Unlocks at\nLevel 3", output);
			Assert.Equal("1", HostRun.Value(output, "meGameController.playerData.cuisineStack.0.stationsUpgrade.0.upgradeLevel"));
			Assert.Equal("False", HostRun.Value(output, "UIMarket.root.activeSelf"));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.levelSelection.root.activeSelf"));
			string save = run.ReadSave();
			Assert.Contains("\"_coins\":50,", save);
			// In the compact save, IDs 1 and 2 (Bun and Patty) are at level 1 and ID 3 (Cheese) is
			// at 0. The lazy .*? keeps each match to the nearest next entry.
			Assert.Matches("\"foodUpgrade\":\\[\\{\"ID\":1,\"instanceId\":0,\"upgradeLevel\":1,.*?\\{\"ID\":2,\"instanceId\":0,\"upgradeLevel\":1,.*?\\{\"ID\":3,\"instanceId\":0,\"upgradeLevel\":0,", save);
		}
	}

	[Fact]
	public void PremiumItemUnlocksEarlyOnlyForItsGemsAndTheFreeStartingSlotIsGivenOnce()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			// A first visit makes the save and gives the free starting slot.
			run.Launch(ToMarket);
			// Cuts the gems to 4, short of the premium item's 5.
			run.EditSave("\"_gems\":10,", "\"_gems\":4,");

			const string Locked = "UIMarket.foodCard.3.lockIcon.gameObject.activeSelf";
			// The market opens on the equipment tab, whose cards the first visit left new.
			string output = run.Launch(ToMarket + ";print UIMarket.upgType;click UIMarket.ToggleTab 1;click UIMarket.foodCard.3.SelectCard;print UIMarket.marketProperties.gems_Txt.text;click UIMarket.UpdateCheck"
				+ ";print UIRoot.root.UINoJems.root.activeSelf;print " + Gems + ";print " + Locked + ";print " + Food + "3.selfUnlocked"
				+ ";click UIMarket.AddMoney_Hack;click UIMarket.UpdateCheck;print " + Gems + ";print " + Locked + ";print " + Food + "3.selfUnlocked;print " + Food + "3.upgradeLevel"
				+ ";print meGameController.playerData.playerCurrencyStack._gemsSpent;print meGameController.playerData.cuisineStack.0.stationsUpgrade.0.upgradeLevel"
				+ ";" + Upgrade + ";" + Upgrade + ";" + Upgrade + ";print " + Food + "3.upgradeLevel");

			Assert.Equal("ApplianceUpgrade", HostRun.Value(output, "UIMarket.upgType"));
			Assert.Equal("5", HostRun.Value(output, "UIMarket.marketProperties.gems_Txt.text"));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.UINoJems.root.activeSelf"));
			// 4 + 50 from the hack - 5 for the unlock = 49.
			Assert.Equal(new[] { "4", "49" }, HostRun.Values(output, Gems));
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, Locked));
			Assert.Equal(new[] { "False", "True" }, HostRun.Values(output, Food + "3.selfUnlocked"));
			// It shows its sprite a level below its level, so its top level is its sprite count.
			Assert.Equal(new[] { "0", "3" }, HostRun.Values(output, Food + "3.upgradeLevel"));
			// The third upgrade, which reaches its top level, prints no error.
			Assert.DoesNotContain("error:", output);
			Assert.Equal("5", HostRun.Value(output, "meGameController.playerData.playerCurrencyStack._gemsSpent"));
			Assert.Contains("analytics: Early_Unlock_Item xp_level=1 screen=Market_Screen item_name=GulabJamun", output);
			// The serving tabletop got its first level free on the first visit only.
			Assert.Equal("1", HostRun.Value(output, "meGameController.playerData.cuisineStack.0.stationsUpgrade.0.upgradeLevel"));
			Assert.Contains("\"is_first_time_init_Pavslots\": 1", run.Prefs());
		}
	}

	[Fact]
	public void AutoMachineOfferIsRejectedThenBoughtWithItsGemsAndItsUseToggles()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			WinLevelOne(run);

			// Winning level one makes the offer pop up when the market opens. The test rejects it,
			// waits, then accepts it with 10 gems against the 20 it costs, adds money, accepts
			// again, and toggles the machine's use.
			string output = run.Launch(ToMarket + ";print UIRoot.root.UIOfferAutoMachine.root.activeSelf;print UIRoot.root.UIOfferAutoMachine.levelUpGems.text;print " + OfferStatus
				+ ";click UIMarket.RejectedAutoMachineOffer;wait 2;print UIMarket.activeCard.cardDetails.Name;print UIMarket.txAutoMachineTimer.transform.parent.gameObject.activeSelf;print UIMarket.txAutoMachineTimer.text"
				+ ";click UIRoot.root.UIOfferAutoMachine.OfferAccepted;print UIRoot.root.UINoJems.root.activeSelf;print " + Gems
				+ ";click UIMarket.AddMoney_Hack;click UIRoot.root.UIOfferAutoMachine.OfferAccepted;wait 1"
				+ ";print " + Gems + ";print meGameController.playerData.cuisineStack.0.IsAutoMachinePurchased;print UIMarket.IsAutoMachineEnabled;print UIMarket.offerCard.0.gameObject.activeSelf"
				+ ";click UIMarket.ToggleAumaticMachineUse;print UIMarket.IsAutoMachineEnabled");

			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.UIOfferAutoMachine.root.activeSelf"));
			Assert.Equal("20", HostRun.Value(output, "UIRoot.root.UIOfferAutoMachine.levelUpGems.text"));
			Assert.Equal("1", HostRun.Value(output, OfferStatus));
			Assert.Contains("analytics: One_Time_Offer_AM xp_level=1 level=1 offer_id=8 purchased=false", output);
			// Rejecting the offer selects the automatic machine's card and starts its countdown.
			Assert.Equal("Automatic Machine", HostRun.Value(output, "UIMarket.activeCard.cardDetails.Name"));
			Assert.Equal("True", HostRun.Value(output, "UIMarket.txAutoMachineTimer.transform.parent.gameObject.activeSelf"));
			// A 30 minute countdown, a few seconds in after the 2 s wait.
			Assert.Matches("^00:29:5[0-9]$", HostRun.Value(output, "UIMarket.txAutoMachineTimer.text"));
			Assert.Contains("analytics: AM_Offer_Time_Started", output);
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.UINoJems.root.activeSelf"));
			// 10 gems before, then 10 + 50 - 20 = 40 once the offer is bought.
			Assert.Equal(new[] { "10", "40" }, HostRun.Values(output, Gems));
			Assert.Equal("True", HostRun.Value(output, "meGameController.playerData.cuisineStack.0.IsAutoMachinePurchased"));
			// Enabled once bought, then turned off by the toggle.
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, "UIMarket.IsAutoMachineEnabled"));
			Assert.Equal("False", HostRun.Value(output, "UIMarket.offerCard.0.gameObject.activeSelf"));
			Assert.Contains("analytics: ATM_Purchase xp_level=1 cuisine_id=1", output);
			string prefs = run.Prefs();
			Assert.Contains("\"StartedTimer81\": 0", prefs);
			Assert.Contains("\"is_Automatic_Machine_Enabled\": 0", prefs);
			Assert.Contains("\"IsAutoMachinePurchased\":true", run.ReadSave());
		}
	}

	/// <summary>The offer's saved start (timer item 8, instance 1) moved back, as a relaunch that much later by the device clock sees it.</summary>
	static void MoveOfferStartBack(HostRun run, int minutes)
	{
		// Reads the six date and time fields of the offer's start from the prefs file.
		JsonObject prefs = JsonNode.Parse(run.Prefs()).AsObject();
		string[] keys = { "DateTimeY81", "DateTimeM81", "DateTimeD81", "DateTimeH81", "DateTimeMin81", "DateTimeS81" };
		int[] f = keys.Select(k => (int)prefs[k]).ToArray();
		// Subtracting through DateTime carries across hours, days and months. For example,
		// 00:05:00 less 10 minutes becomes 23:55:00 of the day before.
		DateTime start = new DateTime(f[0], f[1], f[2], f[3], f[4], f[5]).AddMinutes(-minutes);
		int[] moved = { start.Year, start.Month, start.Day, start.Hour, start.Minute, start.Second };
		for (int i = 0; i < keys.Length; i++)
			prefs[keys[i]] = moved[i];
		// Writes the whole prefs back, so the next launch reads the earlier start.
		run.WritePrefs(prefs.ToJsonString());
	}

	[Fact]
	public void AutoMachineOfferRejectedOnTheFoodTabKeepsItsCountdownAcrossARelaunchUntilItRunsOut()
	{
		// Checks two relaunch times, one inside the 30 minute offer window (10 minutes) and one
		// past it (35 minutes). Each uses a fresh folder.
		foreach (int minutesLater in new[] { 10, 35 })
			using (HostRun run = HostRun.PastTutorial())
			{
				WinLevelOne(run);
				// The market opens on the food tab this time. Rejecting the offer shows the
				// automatic machine's details there.
				string first = run.Launch(ToMarket + ";print UIMarket.marketProperties.foodPanel_ref.activeSelf;click UIMarket.RejectedAutoMachineOffer;wait 1"
					+ ";print UIMarket.marketProperties.name_Txt.text;print UIMarket.marketProperties.GainbarText.text;print UIMarket.marketProperties.Currentgain.text;print UIMarket.marketProperties.GainOnUpg.text");
				MoveOfferStartBack(run, minutesLater);
				// Bought as a person does once the offer is declined: its card, then the upgrade button.
				string buy = minutesLater == 10 ? ";click UIMarket.AddMoney_Hack;click UIMarket.offerCard.0.SelectCard;" + Upgrade + ";wait 2" : "";
				string output = run.Launch(ToMarket + ";print UIMarket.offerCard.0.gameObject.activeSelf;print UIMarket.txAutoMachineTimer.text;print " + OfferStatus
					+ buy + ";print meGameController.playerData.cuisineStack.0.IsAutoMachinePurchased");

				Assert.Equal("True", HostRun.Value(first, "UIMarket.marketProperties.foodPanel_ref.activeSelf"));
				Assert.Equal("Automatic Machine", HostRun.Value(first, "UIMarket.marketProperties.name_Txt.text"));
				Assert.Equal(new[] { "Portion at once", "1", "1" }, new[] { HostRun.Value(first, "UIMarket.marketProperties.GainbarText.text"), HostRun.Value(first, "UIMarket.marketProperties.Currentgain.text"), HostRun.Value(first, "UIMarket.marketProperties.GainOnUpg.text") });
				bool running = minutesLater == 10;
				Assert.Equal(running.ToString(), HostRun.Value(output, "UIMarket.offerCard.0.gameObject.activeSelf"));
				Assert.Equal(running.ToString(), HostRun.Value(output, "meGameController.playerData.cuisineStack.0.IsAutoMachinePurchased"));
				if (running)
				{
					// 30 - 10 = 20 minutes left, less the seconds the launch took, so the timer
					// shows 00:19 or 00:20 minutes.
					Assert.Matches("^00:(19|20):[0-5][0-9]$", HostRun.Value(output, "UIMarket.txAutoMachineTimer.text"));
					Assert.Equal("1", HostRun.Value(output, OfferStatus));
				}
				else
					Assert.Equal("2", HostRun.Value(output, OfferStatus));
			}
	}

	[Fact]
	public void AutoMachineOfferExpiresWhenItsTimeRunsOutAndIsNotMadeAgain()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			WinLevelOne(run);

			// 1795 s is just inside the 1800 s of 30 minutes. Five more seconds cross it, so the
			// status goes from 1 to 2.
			string first = run.Launch(ToMarket + ";click UIMarket.RejectedAutoMachineOffer;wait 1795;print " + OfferStatus + ";wait 5;print " + OfferStatus
				+ ";print UIMarket.offerCard.0.gameObject.activeSelf");
			// A relaunch after the expiry shows no offer popup.
			string second = run.Launch(ToMarket + ";print UIRoot.root.UIOfferAutoMachine.root.activeSelf;print UIMarket.applianceCard");

			Assert.Equal(new[] { "1", "2" }, HostRun.Values(first, OfferStatus));
			Assert.Equal("False", HostRun.Value(first, "UIMarket.offerCard.0.gameObject.activeSelf"));
			Assert.Equal("False", HostRun.Value(second, "UIRoot.root.UIOfferAutoMachine.root.activeSelf"));
			// The automatic machine's card is no longer listed among the appliances.
			Assert.Equal("[Serving Tabletop_Station_Market (UIUpgradeCard), Grill_Station_Market (UIUpgradeCard)]", HostRun.Value(second, "UIMarket.applianceCard"));
			Assert.Contains("\"AM_Status\": 2", run.Prefs());
			Assert.Contains("\"IsAutoMachinePurchased\":false", run.ReadSave());
		}
	}
}

/// <summary>The decor of cuisine 1: upgrades that take time, a video that halves it, gems that end it.</summary>
public class DecorTests
{
	/// <summary>
	/// The first two decor cards: Table and Lamp.
	/// </summary>
	const string Table = "UIDecore.decoreCards.0";
	const string Lamp = "UIDecore.decoreCards.1";
	/// <summary>
	/// Prefixes for the cuisine's decor stats and for the table's saved decor entry.
	/// </summary>
	const string Stats = "meGameController.playerData.cuisineStack.0.cuisineDecorStatsData.";
	const string TableRef = "meGameController.playerData.cuisineStack.0.decoreItemRef.0.";

	[Fact]
	public void DecorUpgradeRunsItsTimerAVideoHalvesWhatIsLeftAndTheStatsRiseWhenItEnds()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			// Selects and upgrades the table and waits 10 s. It then watches the video, waits 26 s
			// for the rest, opens and closes the stats popup, and goes back to level selection.
			string output = run.Launch(MarketTests.ToDecor + ";click " + Table + ".selectDecoreItem;print " + Table + ".cardDetails.coinsText.text"
				+ ";click " + Table + "._upgradeButton.onClick.Invoke;wait 10;print " + Table + ".cardDetails.timerText_repos.text;print " + MarketTests.Coins
				+ ";click " + Table + "._watchVideo.onClick.Invoke;frames 2;print " + Table + ".timerRef.BuildingGen_Time;print " + Table + ".cardDetails.timerText_repos.text"
				+ ";print " + TableRef + "RemUpgTime;print " + TableRef + "HalfTimeCalled;print " + Table + ".upgLvl"
				+ ";wait 26;print " + Table + ".upgLvl;print " + TableRef + "upgradeLevel;print " + Stats + "custWaitTime;print " + Stats + "TipAmount;print " + Stats + "ExtraCust"
				+ ";click UIDecore.OpenStatsPopup true;print UIDecore.StatsPopup.activeSelf;print UIDecore.PopupStats.OverallPerc.text;print UIDecore.Customer_waitingTime_text.text"
				+ ";click UIDecore.OpenStatsPopup false;click AnimationButtons@StatsPopUp.GenericPopClose;print UIDecore.StatsPopup.activeSelf;click UIDecore.levelSelectionButtonClick;click AnimationButtons@DecorLevelButton.ButtonEvents;print UIDecore.root.activeSelf;print UIRoot.root.levelSelection.root.activeSelf");

			Assert.Equal("100", HostRun.Value(output, Table + ".cardDetails.coinsText.text"));
			// The timer shows 00:00:50 after the 10 s wait. The video halves what is left to 25 s,
			// so the 26 s wait ends the upgrade.
			Assert.Equal(new[] { "00:00:50", "00:00:25" }, HostRun.Values(output, Table + ".cardDetails.timerText_repos.text"));
			// 300 - 100 for the table = 200.
			Assert.Equal("200", HostRun.Value(output, MarketTests.Coins));
			Assert.Contains("analytics: Decor_Upgrade xp_level=1 screen=Decor_Screen item_name=Table upgrade_level=0 coins=100 gems=0 xp_gained=10", output);
			Assert.Equal("30", HostRun.Value(output, Table + ".timerRef.BuildingGen_Time"));
			Assert.Equal("25", HostRun.Value(output, TableRef + "RemUpgTime"));
			Assert.Equal("True", HostRun.Value(output, TableRef + "HalfTimeCalled"));
			Assert.Contains("analytics: Decor_Time_Skipped xp_level=1 screen=Decor_Screen item_name=Table upgrade_level=0 gems_spent=0 market_type=yes", output);
			// The level rises from 0 to 1 only when the timer ends.
			Assert.Equal(new[] { "0", "1" }, HostRun.Values(output, Table + ".upgLvl"));
			Assert.Equal("1", HostRun.Value(output, TableRef + "upgradeLevel"));
			// The stats gained from the finished upgrade are also saved.
			Assert.Equal("2", HostRun.Value(output, Stats + "custWaitTime"));
			Assert.Equal("1", HostRun.Value(output, Stats + "TipAmount"));
			Assert.Equal("0", HostRun.Value(output, Stats + "ExtraCust"));
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, "UIDecore.StatsPopup.activeSelf"));
			// (2 of 9 waiting time, 1 of 4 tip) a quarter each: 22% and 25% of four stats.
			Assert.Equal("11%", HostRun.Value(output, "UIDecore.PopupStats.OverallPerc.text"));
			// The waiting time now, with what the table's next upgrade adds.
			Assert.Equal("+5", HostRun.Value(output, "UIDecore.Customer_waitingTime_text.text"));
			Assert.Equal("False", HostRun.Value(output, "UIDecore.root.activeSelf"));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.levelSelection.root.activeSelf"));
			string prefs = run.Prefs();
			// Both of the table's timer flags are cleared in prefs.
			Assert.Contains("\"StartedTimer11\": 0", prefs);
			Assert.Contains("\"First11\": 0", prefs);
			Assert.Contains("\"custWaitTime\":2,", run.ReadSave());
		}
	}

	[Fact]
	public void FinishingNowTakesItsGemsAndWithTooFewGemsOrCoinsThePopupShowsAndNothingChanges()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			// This launch makes the save.
			run.Launch(MarketTests.ToDecor);
			// Leaves 120 coins and 1 gem, enough for the table's 100 coins but not for the lamp
			// afterwards or for the 2 gem finish.
			run.EditSave("\"_coins\":300,\"_gems\":10,", "\"_coins\":120,\"_gems\":1,");

			// Upgrades the table, which leaves 20 coins, and tries the lamp, which shows the
			// no-coins popup. It tries to finish the table with gems, which shows the no-gems
			// popup. It then adds money and finishes with gems.
			string output = run.Launch(MarketTests.ToDecor + ";click " + Table + ".selectDecoreItem;click " + Table + "._upgradeButton.onClick.Invoke"
				+ ";click " + Lamp + ".selectDecoreItem;click " + Lamp + "._upgradeButton.onClick.Invoke;print UIRoot.root.UINoCoins.root.activeSelf"
				+ ";click " + Table + ".selectDecoreItem;click UIDecore.OpenStatsPopup true;click UIDecore.PopupStats.upgradeWithGemsButton.onClick.Invoke"
				+ ";print UIRoot.root.UINoJems.root.activeSelf;print " + MarketTests.Gems + ";print " + Table + ".upgLvl"
				+ ";click UIMarket.AddMoney_Hack;click UIDecore.PopupStats.upgradeWithGemsButton.onClick.Invoke;wait 1"
				+ ";print " + MarketTests.Gems + ";print " + Table + ".upgLvl;print " + Stats + "custWaitTime;print " + MarketTests.Coins);

			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.UINoCoins.root.activeSelf"));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.UINoJems.root.activeSelf"));
			// 1 + 50 - 2 = 49.
			Assert.Equal(new[] { "1", "49" }, HostRun.Values(output, MarketTests.Gems));
			Assert.Equal(new[] { "0", "1" }, HostRun.Values(output, Table + ".upgLvl"));
			Assert.Equal("2", HostRun.Value(output, Stats + "custWaitTime"));
			// 120 - 100 for the table + 100000 from the hack = 100020. The lamp never took its
			// price.
			Assert.Equal("100020", HostRun.Value(output, MarketTests.Coins));
			Assert.Contains("analytics: Decor_Time_Skipped xp_level=1 screen=Decor_Screen item_name=Table upgrade_level=1 gems_spent=2 market_type=", output);
			string prefs = run.Prefs();
			Assert.Contains("\"StartedTimer11\": 0", prefs);
			// The lamp's timer never started.
			Assert.DoesNotMatch("\"StartedTimer21\": 1", prefs);
		}
	}

	[Fact]
	public void UpgradeThatRanOutWhileTheGameWasClosedCountsOnce()
	{
		using (HostRun run = HostRun.PastTutorial())
		{
			// Starts the table's upgrade and quits while it is still running.
			run.Launch(MarketTests.ToDecor + ";click " + Table + ".selectDecoreItem;click " + Table + "._upgradeButton.onClick.Invoke;wait 1");
			// The upgrade started ten minutes ago, as its start time in PlayerPrefs says then.
			string prefs = run.Prefs();
			// Each of the table timer's six date and time fields in prefs is rewritten in place.
			// The regex keeps the file's "key": value spacing.
			DateTime started = DateTime.Now.AddMinutes(-10);
			foreach ((string part, int value) in new[] { ("Y", started.Year), ("M", started.Month), ("D", started.Day), ("H", started.Hour), ("Min", started.Minute), ("S", started.Second) })
				prefs = Regex.Replace(prefs, "\"DateTime" + part + "11\": \\d+", "\"DateTime" + part + "11\": " + value);
			run.WritePrefs(prefs);

			// Prints the saved level and stats on level selection before the decor opens, then
			// again after it opens.
			string output = run.Launch(MarketTests.ToLevelSelection + ";print " + TableRef + "upgradeLevel;print " + Stats + "custWaitTime;print " + Table + ".upgLvl" + MarketTests.OpenDecor
				+ ";print " + Table + ".upgLvl;print " + TableRef + "upgradeLevel;print " + Stats + "custWaitTime;print " + TableRef + "isupdatedwhileinactive");

			// Done while the decor was not shown: saved with its stats; shown when the decor opens.
			Assert.Equal(new[] { "1", "1" }, HostRun.Values(output, TableRef + "upgradeLevel"));
			// The stats are counted once, not again when the decor opens.
			Assert.Equal(new[] { "2", "2" }, HostRun.Values(output, Stats + "custWaitTime"));
			// The card shows the new level only once the decor is opened.
			Assert.Equal(new[] { "0", "1" }, HostRun.Values(output, Table + ".upgLvl"));
			Assert.Equal("False", HostRun.Value(output, TableRef + "isupdatedwhileinactive"));
			// The timer is cleared, so it doesn't count again on a later launch.
			Assert.Contains("\"StartedTimer11\": 0", run.Prefs());
		}
	}
}
