using System.Globalization;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// The cooking loop in cuisine 1's kitchen, for a returning player (past the tutorials, with the progress
/// a save holds), from the start command through level selection and Play: customers, cooking, serving,
/// payouts, burning and the dustbin, the level's end; the in-game boosters; the premium refill; pause.
/// The kitchen's world points (world and screen coordinates are the same): the seats at y = 3 (x = -4, 0,
/// 4) with their payouts below (y = 1.4); the Serving Tabletop's slots at y = -2 (x = -2, 0, 2), the Bun
/// plate at (-6, -2), the Cheese at (6, -2); the Grill's slots at y = -4.5 (x = -2, 0, 2), the Patty
/// plate at (-6, -4.5), the dustbin at (6, -4.5); the GulabJamun tray at (6.5, 0.5).
/// </summary>
public class GameplayTests
{
	const string ToLevelSelection = "wait 8;click UIWorldMap.fullWorldButtonClicked 1;click AnimationButtons@Cuisine1.WorldPlayButton;wait 1"
		+ ";click UIWorldMap.WorldToLevelSelect_Event;click AnimationButtons@EnterButton.PlayButton;wait 1;click AnimationButtons@WorldPopUp.CloseWorldPopUP;wait 10"
		+ ";click AnimationButtons.LevelSelectionIn;wait 3";
	const string Play = ";click UIPreLevelSelect.PlayButton;click AnimationButtons@PreLevelPlay.PlayButton;click AnimationButtons.PreLevelClose";
	// The goal board shows for 2.2 s, then the level starts; its closing animation's event hides it.
	const string GoalBoard = ";wait 3;click AnimationButtons@Board.GenericPopClose";
	const string Bun = ";tap -6 -2";
	const string Patty = ";tap -6 -4.5";
	// The patty on the Grill's first slot onto the Burger on the Serving Tabletop's first slot.
	const string PattyOnBurger = ";drag -2 -4.5 -2 -2";
	// A Burger and its patty, cooked (4 s at the Grill's first level).
	const string CookBurger = Bun + Patty + ";wait 5" + PattyOnBurger;
	// The dish on the Serving Tabletop's first slot to whichever seat holds its customer (it flies back from the others).
	const string Serve = ";drag -2 -2 -4 3;wait 1;drag -2 -2 0 3;wait 1;drag -2 -2 4 3;wait 1";

	const string Collect = ";tap -4 1.4;tap 0 1.4;tap 4 1.4;wait 1";
	const string Coins = "UIRoot.root.hud.collectedCoins";
	const string Tips = "UIRoot.root.hud.collectedTips";
	const string Bonus = "UIRoot.root.hud.collectedBonus";
	const string Served = "meCustomerController.instance.custServed";
	const string Lost = "meCustomerController.instance.custLost";
	const string Stock = "meGameController.playerData.boosterscount.Boostercnt";
	const string Gems = "meGameController.playerData.playerCurrencyStack._gems";
	const string Premium = "meGameController.getInstance.CurrentCusineStack.TotalPremiumCount";
	const string Pause = ";click Button@Pause.onClick.Invoke;click AnimationButtons@Pause.ButtonEvents;click AnimationButtons@PausePanel.GenericPopOpen";
	const string PauseClosed = ";click AnimationButtons@PausePanel.GenericPopClose";

	/// <summary>As Serve, from the Serving Tabletop's slot at x.</summary>
	static string ServeFrom(int x)
	{
		return Serve.Replace("drag -2 -2", "drag " + x + " -2");
	}

	static string PreLevel(int level)
	{
		return ";click UILevel@LevelButton" + (level - 1) + ".thisButton.onClick.Invoke;click AnimationButtons.LevelSelectionClose;click AnimationButtons.PreLevelOpened;wait 1";
	}

	/// <summary>A tap on a booster's icon on the pre-level screen (1 to 3).</summary>
	static string Booster(int booster)
	{
		return ";click UIPreLevelSelect.Booster_Buttons." + (booster - 1) + ".onClick.Invoke";
	}

	static string Print(params string[] exprs)
	{
		return ";print " + string.Join(";print ", exprs);
	}

	/// <summary>
	/// A player past the tutorials (the premium item's too) whose save, made by a first launch, has the
	/// levels before the given one won (one star each) and holds the gems and premium items given.
	/// </summary>
	static HostRun Returning(int level = 1, int gems = 10, int premium = 8)
	{
		HostRun run = HostRun.PastTutorial();
		run.Launch("wait 8");
		JsonNode save = JsonNode.Parse(run.ReadSave());
		JsonArray levels = save["cuisineStack"][0]["levelInfo"].AsArray();
		JsonNode first = levels[0].DeepClone();
		levels.Clear();
		for (int i = 0; i < level; i++)
		{
			JsonNode entry = first.DeepClone();
			entry["levelNumber"] = i;
			entry["levelStars"] = i < level - 1 ? 1 : 0;
			entry["preLevelOpened"] = true;
			entry["isChestUlocked"] = true;
			levels.Add(entry);
		}
		save["playerCurrencyStack"]["_gems"] = gems;
		save["cuisineStack"][0]["TotalPremiumCount"] = premium;
		run.WriteSave(save);
		return run;
	}

	[Fact]
	public void LevelOneRunsFromPlayToTheResultWithServedBurntAndLostCustomers()
	{
		using (HostRun run = Returning())
		{
			// Raju (2 s) gets a Burger; a second patty is left on the grill till it burns and goes to the
			// dustbin; Anita (10 s) and Raju (18 s) get theirs; Anita (26 s) waits out her 40 s and leaves.
			string output = run.Launch(ToLevelSelection + PreLevel(1) + Play + ";wait 1" + Print("UIRoot.root.hud.GoalCoinText.text", "UIRoot.root.hud.GoalBoard.activeSelf") + ";wait 2;click AnimationButtons@Board.GenericPopClose"
				+ Print("UIRoot.root.hud.GoalBoard.activeSelf", "meGameController.getInstance.gamePlayStarted")
				+ Bun + Patty + Patty + ";wait 5" + PattyOnBurger + Serve + Collect + Print(Coins, Tips)
				+ ";wait 1" + Print("meGameController.getInstance.CurrentCusineStack.timesIngrediantBurnt.1.BurnCount", "meTrashController.trashController.burntRawItem.Count")
				+ ";drag 0 -4.5 6 -4.5;wait 1" + Print("UIRoot.root.result.food_Burnt_Count", "meTrashController.trashController.burntRawItem.Count", "UIRoot.root.hud.CoinDeduct_Text.text")
				+ CookBurger + Serve + Collect + CookBurger + Serve + Collect + Print(Served)
				+ ";wait 60" + Print(Served, Lost, "UIRoot.root.result.Root.activeSelf", "UIRoot.root.hud.root.activeSelf") + ";texts");

			Assert.Equal("Earn 45 coins to win", HostRun.Value(output, "UIRoot.root.hud.GoalCoinText.text"));
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, "UIRoot.root.hud.GoalBoard.activeSelf"));
			Assert.Equal("True", HostRun.Value(output, "meGameController.getInstance.gamePlayStarted"));
			Assert.Contains("analytics: Level_Started xp_level=1 level=1 cuisine_id=1", output);
			// Raju's Burger pays its bun and patty (5 + 10) and, served at once, the high tip of his kind (6).
			Assert.Equal("15", HostRun.Values(output, Coins)[0]);
			Assert.Equal("6", HostRun.Values(output, Tips)[0]);
			Assert.Equal("1", HostRun.Value(output, "meGameController.getInstance.CurrentCusineStack.timesIngrediantBurnt.1.BurnCount"));
			Assert.Equal("1", HostRun.Values(output, "meTrashController.trashController.burntRawItem.Count")[0]);
			Assert.Equal("1", HostRun.Value(output, "UIRoot.root.result.food_Burnt_Count"));
			Assert.Equal("0", HostRun.Value(output, "meTrashController.trashController.burntRawItem.Count"));
			Assert.Equal("-10", HostRun.Value(output, "UIRoot.root.hud.CoinDeduct_Text.text"));
			Assert.Equal("3", HostRun.Values(output, Served)[0]);
			Assert.Equal("3", HostRun.Value(output, Served));
			Assert.Equal("1", HostRun.Value(output, Lost));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.result.Root.activeSelf"));
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.hud.root.activeSelf"));
			Assert.Contains("ResultScreen/ResultRoot/WinPanel/CustomersServed: 3", output);
			Assert.Contains("ResultScreen/ResultRoot/WinPanel/TotalCustomers:   / 4", output);
			JsonNode save = JsonNode.Parse(run.ReadSave()), stack = save["cuisineStack"][0];
			Assert.Equal(1, (int)save["lastlevelplayed"]);
			Assert.Equal(3, (int)stack["timesproductserved"][4]["ServedCount"]);
			Assert.Equal(1, (int)stack["timesIngrediantBurnt"][1]["BurnCount"]);
		}
	}

	[Fact]
	public void ADishIsServedOnlyCookedAndAsOrderedAndTheCheeseMakesTheCheeseburger()
	{
		using (HostRun run = Returning(level: 2))
		{
			// Level 2: Raju (2 s) orders a Burger, Anita (10 s) a Cheeseburger. A raw patty stays on the
			// grill and a bun without its patty is no dish; Raju gets his Burger; Anita sends a plain
			// Burger back and takes it with the cheese on.
			string output = run.Launch(ToLevelSelection + PreLevel(2) + Play + GoalBoard
				+ Bun + Patty + Patty + ";wait 1" + PattyOnBurger + Print("meContainer@Tabletop0.ItemHolding.name", "meStation@Grill0.ObjectHolder.name")
				+ ";wait 2" + Serve + Print(Served)
				+ PattyOnBurger + Bun + ";drag 0 -4.5 0 -2" + Serve + Collect + Print(Served, Coins)
				+ ";wait 2" + ServeFrom(0) + Print(Served, "meCustomerController.instance.customerInScene.0.name")
				+ ";drag 6 -2 0 -2" + ServeFrom(0) + Collect + Print(Served, Coins));

			Assert.Equal("Burger", HostRun.Value(output, "meContainer@Tabletop0.ItemHolding.name"));
			Assert.Equal("Patty", HostRun.Value(output, "meStation@Grill0.ObjectHolder.name"));
			Assert.Equal(new[] { "0", "1", "1", "2" }, HostRun.Values(output, Served));
			Assert.Equal("Anita", HostRun.Value(output, "meCustomerController.instance.customerInScene.0.name"));
			// The Cheeseburger pays its bun, patty and cheese (5 + 10 + 5).
			string[] coins = HostRun.Values(output, Coins);
			Assert.Equal("15", coins[0]);
			Assert.Equal("35", coins[1]);
			JsonNode served = JsonNode.Parse(run.ReadSave())["cuisineStack"][0]["timesproductserved"];
			Assert.Equal(1, (int)served[4]["ServedCount"]);
			Assert.Equal(1, (int)served[5]["ServedCount"]);
		}
	}

	[Fact]
	public void TrashingTakesItsCostFromTheTimeBonusThenTheTipsThenTheCoins()
	{
		using (HostRun run = Returning())
		{
			// Raju's Burger earns 15 coins, 6 tips and a time bonus; three burnt patties (10 coins each)
			// go to the dustbin one after another.
			const string Totals = ";print " + Coins + ";print " + Tips + ";print " + Bonus;
			string output = run.Launch(ToLevelSelection + PreLevel(1) + Play + ";wait 1" + Print("UIRoot.root.hud.GoalCoinText.text", "UIRoot.root.hud.GoalBoard.activeSelf") + ";wait 2;click AnimationButtons@Board.GenericPopClose"
				+ Print("UIRoot.root.hud.GoalBoard.activeSelf", "meGameController.getInstance.gamePlayStarted")
				+ Bun + Patty + Patty + ";wait 5" + PattyOnBurger + Serve + Collect + ";wait 2" + Totals
				+ ";drag 0 -4.5 6 -4.5" + Totals
				+ Patty + ";wait 11;drag -2 -4.5 6 -4.5" + Totals
				+ Patty + ";wait 11;drag -2 -4.5 6 -4.5" + Totals
				+ Print("UIRoot.root.result.food_Burnt_Count", "UIRoot.root.result.food_BUrnt_amount", "UIRoot.root.hud.HUD_TextRefs.CoinsCount_Text.text"));

			string[] coins = HostRun.Values(output, Coins), tips = HostRun.Values(output, Tips), bonus = HostRun.Values(output, Bonus);
			// The first takes all 10 from the bonus; the second the rest of the bonus, then tips; the
			// third the rest of the tips, then coins.
			int timeBonus = int.Parse(bonus[0]);
			Assert.InRange(timeBonus, 14, 19);
			int tipsLeft = 6 - (10 - (timeBonus - 10));
			Assert.Equal(new[] { timeBonus.ToString(), (timeBonus - 10).ToString(), "0", "0" }, bonus);
			Assert.Equal(new[] { "6", "6", tipsLeft.ToString(), "0" }, tips);
			Assert.Equal(new[] { "15", "15", "15", (15 - (10 - tipsLeft)).ToString() }, coins);
			Assert.Equal("3", HostRun.Value(output, "UIRoot.root.result.food_Burnt_Count"));
			Assert.Equal("30", HostRun.Value(output, "UIRoot.root.result.food_BUrnt_amount"));
			Assert.Equal(coins[3], HostRun.Value(output, "UIRoot.root.hud.HUD_TextRefs.CoinsCount_Text.text"));
		}
	}

	[Fact]
	public void TheDeliveryGuyBoosterBringsCouriersAndThirtySixSecondsAndTheLevelEndsOnTheTimer()
	{
		using (HostRun run = Returning())
		{
			// Three couriers come in with the level's customers; the Take Away button serves the first
			// seated one. Couriers never lose patience, so the level ends only when its 90 + 36 s run out.
			string output = run.Launch(ToLevelSelection + PreLevel(1) + Booster(2) + Play + Print(Stock) + GoalBoard
				+ Print("UIRoot.root.hud.HUD_TextRefs.LevelTimeMeter.maxValue", "meCustomerController.instance.TotalCustomers")
				+ ";wait 8" + Print("meBoostersController.instance.DeliveryGuysInScene.Count")
				+ ";click Button@TakeAway.onClick.Invoke;wait 3" + Collect + Print(Served, Coins, "meBoostersController.instance.DeliveryGuysInScene.Count")
				+ ";wait 100" + Print("UIRoot.root.result.Root.activeSelf") + ";wait 20" + Print("UIRoot.root.result.Root.activeSelf", "meCustomerController.instance.rev_levelTime", Served, Lost, "meCustomerController.instance.customerQueue.Count"));

			Assert.Equal("[1, 0, 1]", HostRun.Value(output, Stock));
			Assert.Equal("126", HostRun.Value(output, "UIRoot.root.hud.HUD_TextRefs.LevelTimeMeter.maxValue"));
			Assert.Equal("7", HostRun.Value(output, "meCustomerController.instance.TotalCustomers"));
			Assert.Equal("3", HostRun.Values(output, "meBoostersController.instance.DeliveryGuysInScene.Count")[0]);
			Assert.Equal("2", HostRun.Value(output, "meBoostersController.instance.DeliveryGuysInScene.Count"));
			Assert.Equal("1", HostRun.Values(output, Served)[0]);
			Assert.NotEqual("0", HostRun.Values(output, Coins)[0]);
			Assert.Equal(new[] { "False", "True" }, HostRun.Values(output, "UIRoot.root.result.Root.activeSelf"));
			Assert.InRange(double.Parse(HostRun.Value(output, "meCustomerController.instance.rev_levelTime"), CultureInfo.InvariantCulture), 125.9, 126.1);
			// Served or lost, each of the 7 but one still queued for a seat when the time ran out.
			Assert.Equal("1", HostRun.Value(output, Served));
			Assert.Equal("5", HostRun.Value(output, Lost));
			Assert.Equal("1", HostRun.Value(output, "meCustomerController.instance.customerQueue.Count"));
			Assert.Contains("\"Booster2\": 1", run.Prefs());
			Assert.Equal(0, (int)JsonNode.Parse(run.ReadSave())["boosterscount"]["Boostercnt"][1]);
		}
	}

	[Fact]
	public void AssistPriyaServesEverySeatedCustomerAtOnce()
	{
		using (HostRun run = Returning())
		{
			// When Raju is seated, Assist Priya's run pays him his order's price and the tip.
			string output = run.Launch(ToLevelSelection + PreLevel(1) + Booster(3) + Play + Print(Stock) + GoalBoard
				+ ";wait 4" + Print("meCustomerController.instance.customerInScene.Count")
				+ ";click Button@InstaServe.onClick.Invoke" + Print("LevelConfigure.getInstance.AssistPriyaON")
				+ ";wait 3" + Print("LevelConfigure.getInstance.AssistPriyaON", Served, "meCustomerController.instance.customerInScene.Count") + Collect + Print(Coins, Tips));

			Assert.Equal("[1, 1, 0]", HostRun.Value(output, Stock));
			Assert.Equal(new[] { "1", "0" }, HostRun.Values(output, "meCustomerController.instance.customerInScene.Count"));
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, "LevelConfigure.getInstance.AssistPriyaON"));
			Assert.Equal("1", HostRun.Value(output, Served));
			Assert.Equal("15", HostRun.Value(output, Coins));
			Assert.Equal("6", HostRun.Value(output, Tips));
			Assert.Contains("\"Booster3\": 1", run.Prefs());
		}
	}

	[Fact]
	public void ACustomerWhoComesWhileABoostersFirstUseTutorialShowsIsSeatedAndServed()
	{
		using (HostRun run = Returning(level: 2))
		{
			// Assist Priya, never used in play, is equipped and left untapped: its tutorial shows 5.5 s
			// after the goal board, and Anita (10 s) comes while it does; the tap then serves Raju and her.
			string output = run.Launch(ToLevelSelection + PreLevel(2) + Booster(3) + Play + GoalBoard + ";wait 13"
				+ Print("meFTUEController.getInstance.currentEvent.name", "meCustomerController.instance.customerInScene.Count")
				+ ";click Button@InstaServe.onClick.Invoke;wait 3" + Collect + Print(Served, "meCustomerController.instance.customerInScene.Count", Coins));

			Assert.Equal("AssistPriya_FTUE_Use", HostRun.Value(output, "meFTUEController.getInstance.currentEvent.name"));
			Assert.Equal(new[] { "2", "0" }, HostRun.Values(output, "meCustomerController.instance.customerInScene.Count"));
			Assert.Equal("2", HostRun.Value(output, Served));
			// A Burger (5 + 10) and a Cheeseburger (5 + 10 + 5).
			Assert.Equal("35", HostRun.Value(output, Coins));
		}
	}

	[Fact]
	public void HappyCustomersKeepTheirPatienceAndTipTheMostAndExtraTipsAddToTheTip()
	{
		using (HostRun run = Returning())
		{
			// Hypno Tip holds Raju's patience full for its 20 s and he tips the most (10) plus the extra
			// tip (5); once it is over, Extra Tips adds its 5 to the next customer's tip.
			string output = run.Launch(ToLevelSelection + PreLevel(1) + Booster(1) + Play + Print(Stock) + GoalBoard
				+ ";wait 4;click Button@HypTip.onClick.Invoke;wait 10" + Print("meBoostersController.instance.Booster.EquippedBooster", "meCustomerController.instance.customerInScene.0.progressBar.value", "UIRoot.root.HappyCustomers_Button.activeSelf")
				+ CookBurger + Serve + Collect + Print(Tips)
				+ ";wait 8" + Print("meBoostersController.instance.Booster.EquippedBooster")
				+ ";click meBoostersController.Start_ExtraTips" + Print("meBoostersController.instance.Booster.EquippedBooster")
				+ CookBurger + Serve + Collect + Print(Served, Tips));

			Assert.Equal("[0, 1, 1]", HostRun.Value(output, Stock));
			Assert.Equal(new[] { "HappyCustomers", "NONE", "ExtraTips" }, HostRun.Values(output, "meBoostersController.instance.Booster.EquippedBooster"));
			Assert.Equal("1", HostRun.Value(output, "meCustomerController.instance.customerInScene.0.progressBar.value"));
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.HappyCustomers_Button.activeSelf"));
			string[] tips = HostRun.Values(output, Tips);
			Assert.Equal("15", tips[0]);
			Assert.Equal("2", HostRun.Value(output, Served));
			int second = int.Parse(tips[1]) - 15;
			// Anita's tip at her patience (8, 5 or 3), plus the 5.
			Assert.Contains(second - 5, new[] { 8, 5, 3 });
			Assert.Contains("\"Booster1\": 1", run.Prefs());
		}
	}

	[Fact]
	public void AnEmptyPremiumTrayIsRefilledWithGemsAndNotWithTooFewGems()
	{
		using (HostRun run = Returning(level: 3, gems: 10, premium: 0))
		{
			// At level 3 the GulabJamun tray is open; empty, it shows its refill button, which opens the
			// gems panel with the remote cost (4); paying fills 8 and the tray gives an item again.
			string output = run.Launch(ToLevelSelection + PreLevel(3) + Play + GoalBoard
				+ Print("mePremiumContainer.instance.refillButton.gameObject.activeSelf")
				+ ";click Button@RefillButton.onClick.Invoke" + Print("UIRoot.root.hud.premiumGemsPanel.activeSelf", "UIRoot.root.hud.GemsCostPremium.text")
				+ ";click Button@PayButton.onClick.Invoke" + Print(Gems, Premium, "UIRoot.root.hud.premiumGemsPanel.activeSelf", "mePremiumContainer.instance.refillButton.gameObject.activeSelf")
				+ ";tap 6.5 0.5" + Print(Premium, "meInputController.instance.draggedObject.name") + ";wait 1" + Print(Premium));

			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, "mePremiumContainer.instance.refillButton.gameObject.activeSelf"));
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, "UIRoot.root.hud.premiumGemsPanel.activeSelf"));
			Assert.Equal("4", HostRun.Value(output, "UIRoot.root.hud.GemsCostPremium.text"));
			Assert.Equal("6", HostRun.Value(output, Gems));
			// Taken out by the tap, back in when it is dropped back on the tray.
			Assert.Equal(new[] { "8", "7", "8" }, HostRun.Values(output, Premium));
			Assert.Equal("GulabJamun", HostRun.Value(output, "meInputController.instance.draggedObject.name"));
			Assert.Contains("analytics: Item_Refill xp_level=0 screen=Gameplay_Screen item_name=GulabJamun refill_amount=8 item_count=8 gems_cost=4 level=3 cuisine_id=1", output);
			Assert.Equal(6, (int)JsonNode.Parse(run.ReadSave())["playerCurrencyStack"]["_gems"]);
			Assert.Equal(4, (int)JsonNode.Parse(run.ReadSave())["playerCurrencyStack"]["_gemsSpent"]);
			Assert.Equal(8, (int)JsonNode.Parse(run.ReadSave())["cuisineStack"][0]["TotalPremiumCount"]);
		}
		using (HostRun run = Returning(level: 3, gems: 3, premium: 0))
		{
			string output = run.Launch(ToLevelSelection + PreLevel(3) + Play + GoalBoard
				+ ";click Button@RefillButton.onClick.Invoke;click Button@PayButton.onClick.Invoke"
				+ Print(Gems, Premium, "UIRoot.root.UINoJems.root.activeSelf", "Time.timeScale", "mePremiumContainer.instance.refillButton.gameObject.activeSelf"));

			Assert.Equal("3", HostRun.Value(output, Gems));
			Assert.Equal("0", HostRun.Value(output, Premium));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.UINoJems.root.activeSelf"));
			Assert.Equal("0", HostRun.Value(output, "Time.timeScale"));
			Assert.Equal("True", HostRun.Value(output, "mePremiumContainer.instance.refillButton.gameObject.activeSelf"));
			Assert.DoesNotContain("analytics: Item_Refill", output);
		}
	}

	[Fact]
	public void PauseStopsTheLevelResumeGoesOnRestartReplaysItAndTheWorldMapLeavesIt()
	{
		using (HostRun run = Returning())
		{
			const string Clock = "meCustomerController.instance.rev_levelTime";
			const string Patience = "meCustomerController.instance.customerInScene.0.progressBar.value";
			string output = run.Launch(ToLevelSelection + PreLevel(1) + Play + GoalBoard + ";wait 5"
				+ Pause + Print("Time.timeScale", "meGameController.getInstance.screenstate", Clock, Patience) + ";wait 10" + Print(Clock, Patience)
				+ ";click UIPause.OnResumeGame" + PauseClosed + Print("Time.timeScale", "meGameController.getInstance.screenstate") + ";wait 2" + Print(Clock)
				+ Pause + ";click UIPause.OnRestart" + PauseClosed + ";wait 1"
				+ Print("Time.timeScale", "meGameController.getInstance.gameState", "UIRoot.root.preLevelSelect.root.activeSelf", "UIRoot.root.hud.root.activeSelf", "meCustomerController.instance.customerInScene.Count")
				+ Play + GoalBoard + ";wait 3" + Print("meGameController.getInstance.gameState", "meCustomerController.instance.customerInScene.Count", Clock)
				+ Pause + ";click UIPause.OnWorldMap" + PauseClosed + ";wait 1"
				+ Print("Time.timeScale", "meGameController.getInstance.gameState", "UIRoot.root.levelSelection.root.activeSelf", "UIRoot.root.hud.root.activeSelf", "meCustomerController.instance.customerInScene.Count"));

			string[] clock = HostRun.Values(output, Clock), patience = HostRun.Values(output, Patience);
			Assert.Equal(clock[0], clock[1]);
			Assert.Equal(patience[0], patience[1]);
			Assert.Equal(new[] { "0", "1", "1", "1" }, HostRun.Values(output, "Time.timeScale"));
			Assert.Equal(new[] { "Pause", "InGame" }, HostRun.Values(output, "meGameController.getInstance.screenstate"));
			Assert.InRange(double.Parse(clock[2], CultureInfo.InvariantCulture) - double.Parse(clock[1], CultureInfo.InvariantCulture), 1.9, 2.1);
			Assert.Equal(new[] { "idle", "Playing", "idle" }, HostRun.Values(output, "meGameController.getInstance.gameState"));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.preLevelSelect.root.activeSelf"));
			Assert.Equal(new[] { "False", "False" }, HostRun.Values(output, "UIRoot.root.hud.root.activeSelf"));
			Assert.Equal(new[] { "0", "1", "0" }, HostRun.Values(output, "meCustomerController.instance.customerInScene.Count"));
			Assert.InRange(double.Parse(clock[3], CultureInfo.InvariantCulture), 3.5, 4.5);
			Assert.Contains("analytics: Level_Retry xp_level=1 level=1 cuisine_id=1", output);
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.levelSelection.root.activeSelf"));
		}
	}

	[Fact]
	public void TheBackKeyPausesThePlayingLevelAndClosesThePause()
	{
		using (HostRun run = Returning())
		{
			string output = run.Launch(ToLevelSelection + PreLevel(1) + Play + GoalBoard
				+ ";key Escape;click AnimationButtons@PausePanel.GenericPopOpen" + Print("Time.timeScale", "UIRoot.root.pause.root.activeSelf")
				+ ";key Escape" + PauseClosed + Print("Time.timeScale", "UIRoot.root.pause.root.activeSelf", "meGameController.getInstance.screenstate"));

			Assert.Equal(new[] { "0", "1" }, HostRun.Values(output, "Time.timeScale"));
			Assert.Equal(new[] { "True", "False" }, HostRun.Values(output, "UIRoot.root.pause.root.activeSelf"));
			Assert.Equal("InGame", HostRun.Value(output, "meGameController.getInstance.screenstate"));
		}
	}
}
