/*
 * xUnit tests that drive a HostRun with semicolon-joined command scripts (wait, click, print,
 * texts) and then check the printed values, the save and the prefs. The constants build those
 * scripts: navigation to cuisine 1's level selection, opening the task list or the market, and the
 * animation events an upgrade plays. Prefs must be written before a launch reads them. BunTaskDone
 * needs one launch that writes the task states to the save before it can edit the Bun task's
 * entry.
 */
using Xunit;

/// <summary>
/// Cuisine 1's tasks (TaskList.json), as the host runs them: the list with each task's progress, a task
/// marked done by doing what it asks, its reward claimed once and the state kept in the save. The
/// task tutorial's step binds the done task's claim button: a press invokes that button's on-click (the
/// step's listener) after the click command of its inspector listener.
/// </summary>
public class TaskTests
{
	/// <summary>
	/// Waits for the world map, enters cuisine 1 through its world popup, then fires the level
	/// selection's in-animation event so its buttons exist for the later commands.
	/// </summary>
	const string ToLevelSelection = "wait 8;click UIWorldMap.fullWorldButtonClicked 1;click AnimationButtons@Cuisine1.WorldPlayButton;wait 1"
		+ ";click UIWorldMap.WorldToLevelSelect_Event;click AnimationButtons@EnterButton.PlayButton;wait 1;click AnimationButtons@WorldPopUp.CloseWorldPopUP;wait 10"
		+ ";click AnimationButtons@LevelSelectionRoot.LevelSelectionIn;wait 1";
	const string OpenTasks = "click UILevelSelection.TaskButton.gameObject.SendMessage ButtonEvents;click AnimationButtons@TasksRoot.TaskAnimIn;wait 1";
	const string PressMarket = "click UILevelSelection.marketButton.gameObject.SendMessage ButtonEvents";
	/// <summary>
	/// Unlike PressMarket alone, this also fires the level selection's close event, which carries
	/// the player into the market; the tutorial test uses only the press, to see whether it is
	/// held.
	/// </summary>
	const string OpenMarket = PressMarket + ";click AnimationButtons@LevelSelectionRoot.LevelSelectionClose;wait 1";
	/// <summary>
	/// Starts with ';' so it can follow a SelectCard click. UpdateCheck comes first, then the icon
	/// frame's pop-out, pop-in and pop-in-end events in the order the animations would raise them.
	/// </summary>
	const string Upgraded = ";click UIMarket.UpdateCheck;click AnimationButtons@IconFrame.MarketItemPopOut;click AnimationButtons@IconFrame.MarketItemPopIn;click AnimationButtons@IconFrame.MarketItemPopInEnd";
	/// <summary>
	/// Task1 is the Bun's row. BunState reads the same task at TaskStatedata index 1, which is
	/// saved under ID C1_T2. The assertions read state 0 as open, 1 as done and 3 as claimed.
	/// </summary>
	const string ClaimBun = "click UITaskContent@Task1.ClaimRewards";
	const string BunState = "meGameController.instance.CurrentCusineStack.TaskStatedata.1.TaskState";
	const string GrillState = "meGameController.instance.CurrentCusineStack.TaskStatedata.2.TaskState";
	const string Toast = "UITasks.instance.ToastMessege.text";
	const string Coins = "meGameController.playerData.playerCurrencyStack._coins";
	const string Xp = "meGameController.getInstance.TotalPlayer_XP";
	// The start chain, the daily claim's and the market's tutorials already played.
	const string PlayedPrefs = "\"FtueStart\":1,\"DailyRewardFTUE\":1,\"MarketFTUE\":1";

	/// <summary>A player who entered cuisine 1 once (its task states saved) and got the Bun's task done.</summary>
	static void BunTaskDone(HostRun run, string prefs)
	{
		run.WritePrefs("{" + prefs + "}");
		// This launch only reaches level selection so that cuisine 1's task states, all 0, are
		// written to the save.
		run.Launch(ToLevelSelection);
		// A plain text replacement that needs the exact saved form; if the first launch saved
		// nothing, the Bun task stays open.
		run.EditSave("{\"ID\":\"C1_T2\",\"TaskState\":0}", "{\"ID\":\"C1_T2\",\"TaskState\":1}");
	}

	[Fact]
	public void TheListShowsEachTasksProgressAndUpgradesInTheMarketCompleteTheTasksOfTheirItems()
	{
		using (HostRun run = new HostRun())
		{
			// TaskFTUE is set so the task tutorial does not take over the buttons here.
			run.WritePrefs("{" + PlayedPrefs + ",\"TaskFTUE\":1}");
			// AddMoney_Hack pays for the three upgrades. The Grill is on market tab 2. The toast
			// is printed right away and again 2.5 s later, when the next done task's message has
			// replaced it.
			string output = run.Launch(ToLevelSelection + ";" + OpenTasks + ";texts;click UITasks.CloseButton;click AnimationButtons@TasksRoot.TaskAnimOut;" + OpenMarket + ";click UIMarket.AddMoney_Hack"
				+ ";click UIUpgradeCard@Patty_Food_Market.SelectCard" + Upgraded + ";print " + BunState
				+ ";click UIUpgradeCard@Bun_Food_Market.SelectCard" + Upgraded + ";print " + BunState
				+ ";click UIMarket.ToggleTab 2;click UIUpgradeCard@Grill_Station_Market.SelectCard" + Upgraded + ";print " + GrillState
				+ ";print " + Toast + ";wait 2.5;print " + Toast + ";print meGameController.playerData.taskCompletedPercent");

			Assert.Contains("UITasks/TasksRoot/TaskScroll/Tasks/Task0/Description: Serve 5 Burgers", output);
			Assert.Contains("UITasks/TasksRoot/TaskScroll/Tasks/Task0/ProgressBar/Progress: 0/5", output);
			Assert.Contains("UITasks/TasksRoot/TaskScroll/Tasks/Task1/Description: Upgrade the Bun to level 1", output);
			Assert.Contains("UITasks/TasksRoot/TaskScroll/Tasks/Task1/ProgressBar/Progress: 0/1", output);
			Assert.Contains("UITasks/TasksRoot/TaskScroll/Tasks/Task2/Coins: 60", output);
			Assert.Contains("UITasks/TasksRoot/TaskScroll/Tasks/Task3/Description: Finish a level losing fewer than 2 customers", output);
			// The Patty's upgrade leaves the Bun's task open; each done task's toast shows in turn.
			Assert.Equal(new[] { "0", "1" }, HostRun.Values(output, BunState));
			Assert.Equal("1", HostRun.Value(output, GrillState));
			Assert.Equal(new[] { "Upgrade the Bun to level 1", "Upgrade the Grill to level 1" }, HostRun.Values(output, Toast));
			Assert.Equal("[50, 0, 0, 0, 0]", HostRun.Value(output, "meGameController.playerData.taskCompletedPercent"));
			Assert.Contains("analytics: Task_completed xp_level=1 cuisine_id=1 screen=Market level=1 description=Upgrade the Bun to level 1", output);
			string save = run.ReadSave();
			Assert.Contains("{\"ID\":\"C1_T2\",\"TaskState\":1}", save);
			Assert.Contains("{\"ID\":\"C1_T3\",\"TaskState\":1}", save);
		}
	}

	[Fact]
	public void ClaimingADoneTaskPaysItsRewardOnceAndTheClaimIsKept()
	{
		using (HostRun run = new HostRun())
		{
			BunTaskDone(run, PlayedPrefs + ",\"TaskFTUE\":1,\"doneWithFTUE\":1");

			// The second ClaimBun runs after the claimed row is gone and must pay nothing.
			string output = run.Launch(ToLevelSelection + ";" + OpenTasks + ";texts;print " + Coins + ";print " + Xp + ";" + ClaimBun + ";wait 1"
				+ ";print " + Coins + ";print " + Xp + ";print " + BunState + ";print meUIReferences.instance.gameXp_Anim.parameters;" + ClaimBun + ";print " + Coins);

			Assert.Contains("UITasks/TasksRoot/TaskScroll/Tasks/Task1/Coins: 40", output);
			Assert.DoesNotContain("Task1/ProgressBar", output);
			// The player starts with 300 coins; one claim adds the task's 40, and the failed
			// second claim leaves 340.
			Assert.Equal(new[] { "300", "340", "340" }, HostRun.Values(output, Coins));
			Assert.Equal(new[] { "0", "10" }, HostRun.Values(output, Xp));
			Assert.Equal("3", HostRun.Value(output, BunState));
			// The XP star flew to the XP meter, which plays.
			Assert.Equal("[[Play, True]]", HostRun.Value(output, "meUIReferences.instance.gameXp_Anim.parameters"));
			Assert.Contains("error: no live UITaskContent@Task1", output);
			Assert.Contains("analytics: Task_claimed xp_level=1 cuisine_id=1 screen=Task level=1 description=Upgrade the Bun to level 1", output);
			Assert.Contains("{\"ID\":\"C1_T2\",\"TaskState\":3}", run.ReadSave());

			string next = run.Launch(ToLevelSelection + ";" + OpenTasks + ";texts;print " + Coins);

			Assert.DoesNotContain("Tasks/Task1/", next);
			Assert.Contains("UITasks/TasksRoot/TaskScroll/Tasks/Task0/Description: Serve 5 Burgers", next);
			Assert.Equal("340", HostRun.Value(next, Coins));
		}
	}

	[Fact]
	public void TheTaskTutorialHoldsOtherButtonsUntilTheDoneTaskIsClaimed()
	{
		using (HostRun run = new HostRun())
		{
			// TaskFTUE is not set here, so the task tutorial runs on this launch.
			BunTaskDone(run, PlayedPrefs);

			// ClaimBun fires the claim button's inspector listener. The onClick.Invoke then runs
			// the tutorial step's listener, as a real press would after it.
			string output = run.Launch(ToLevelSelection + ";print meFTUEController.currentEvent;" + PressMarket + ";print UILevelSelection.ClickState"
				+ ";" + OpenTasks + ";print UIAnchoring.dialogueText.text;" + ClaimBun + ";click Button@TaskClaim.onClick.Invoke;wait 1"
				+ ";print " + Coins + ";print meFTUEController.currentEvent;print UIAnchoring.Panel.activeSelf");

			// A ClickState of 0 after the market press shows the press was held while the tutorial
			// waits for the claim.
			Assert.Equal("0", HostRun.Value(output, "UILevelSelection.ClickState"));
			Assert.Equal("Task done! Claim your reward.", HostRun.Value(output, "UIAnchoring.dialogueText.text"));
			// Both listeners ran, yet only one 40-coin reward is paid.
			Assert.Equal("340", HostRun.Value(output, Coins));
			Assert.Equal(new[] { "Task_Claim (FTUE_EventHandler)", "null" }, HostRun.Values(output, "meFTUEController.currentEvent"));
			Assert.Equal("False", HostRun.Value(output, "UIAnchoring.Panel.activeSelf"));
			Assert.Contains("\"TaskFTUE\": 1", run.Prefs());
		}
	}
}
