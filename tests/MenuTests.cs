/*
 * Each test builds one semicolon-separated script of host commands (wait, click, key, print,
 * texts) from the constants and helpers below, passes it to HostRun.Launch and checks the text
 * that comes back. A print shows up in that output as a "name = value" line, which HostRun.Value
 * and HostRun.Values read back by name, and texts prints on-screen strings as "path: text" lines.
 * Several launches can run on one HostRun, and what the game saved in one (its PlayerPrefs or save
 * file) is what the next one starts from. Returning() prepares the prefs first, so the world map
 * is reached without tutorial steps.
 */
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Settings and credits, the general popups and the back key, the music by screen and the debug buttons, as
/// the host runs them for a player past the first-launch tutorial. An animation ends in an event (the
/// settings button's ButtonEvents, a popup's GenericPopOpen and GenericPopClose, a close button's
/// CloseButton); the commands call each where the animation would, on its object.
/// </summary>
public class MenuTests
{
	/// <summary>
	/// The wait every script starts with, so that the launch has reached the world map before any
	/// other command is sent.
	/// </summary>
	const string ToWorldMap = "wait 8";
	/// <summary>
	/// The button click alone does not open the panel; the two events after it stand in for the
	/// ends of the button and panel animations, in the order those animations would finish.
	/// </summary>
	const string OpenSettings = "click UIRoot.root.uiSettings.SettingButtonClicked;click AnimationButtons@SettingButton.ButtonEvents;click AnimationButtons@SettingPanelPopup.GenericPopOpen";
	const string CloseSettings = "click UIRoot.root.uiSettings.SettingButtonClose;click AnimationButtons@SettingCloseButton.CloseButton;click AnimationButtons@SettingPanelPopup.GenericPopClose";
	/// <summary>
	/// Printed before and after each step, this expression names the screen the game thinks is
	/// active: WorldMap, Settings, Quit, Pause, InGame and so on.
	/// </summary>
	const string State = "meGameController.getInstance.screenstate";
	/// <summary>
	/// Goes from the world map into cuisine 1, through the world popup to its level selection,
	/// presses the first level button, then plays from the pre-level panel. Each click on
	/// AnimationButtons fires the event that ends an animation, and the waits cover the screen
	/// transitions in between.
	/// </summary>
	const string PlayLevelOne = ToWorldMap + ";click UIWorldMap.fullWorldButtonClicked 1;click AnimationButtons@Cuisine1.WorldPlayButton;wait 1;click UIWorldMap.WorldToLevelSelect_Event"
		+ ";click AnimationButtons@EnterButton.PlayButton;wait 1;click AnimationButtons@WorldPopUp.CloseWorldPopUP;wait 10;click AnimationButtons.LevelSelectionIn;wait 3"
		+ ";click UILevel@LevelButton0.thisButton.onClick.Invoke;click AnimationButtons.LevelSelectionClose;click AnimationButtons.PreLevelOpened;wait 1"
		+ ";click UIPreLevelSelect.PlayButton;click AnimationButtons@PreLevelPlay.PlayButton;click AnimationButtons.PreLevelClose;wait 1";

	/// <summary>The end of a general popup's open animation (the popup named by its object).</summary>
	static string Opened(string popup)
	{
		return "click AnimationButtons@" + popup + "Anim.GenericPopOpen";
	}

	/// <summary>The end of a general popup's close animation.</summary>
	static string Closed(string popup)
	{
		// Same naming as Opened; for example Closed("FeedBackPopUpRoot") targets the object
		// FeedBackPopUpRootAnim.
		return "click AnimationButtons@" + popup + "Anim.GenericPopClose";
	}

	/// <summary>A run for a player past the first-launch tutorial: its PlayerPrefs before the first launch.</summary>
	static HostRun Returning()
	{
		HostRun run = new HostRun();
		// Sets each tutorial flag to 1 before the first launch. Only
		// BackKeyIsIgnoredWhileATutorialStepShows starts without these flags, and there a tutorial
		// step is active once the map shows.
		run.WritePrefs("{\"FtueStart\":1,\"doneWithFTUE\":1,\"DailyRewardFTUE\":1,\"XpLevelUpFTUE\":1,\"MarketFTUE\":1}");
		return run;
	}

	[Fact]
	public void SoundAndMusicTogglesSwitchTheAudioAndStayOffAcrossARestart()
	{
		// One run covers three launches, so the toggles saved by the first one are what the second
		// one loads, and the second's toggles are what the third one loads.
		using (HostRun run = Returning())
		{
			// Toggles both sound and music off while the settings are open, then closes them,
			// printing the screen state before and after.
			string first = run.Launch(ToWorldMap + ";" + OpenSettings + ";print " + State + ";click UIRoot.root.uiSettings.ToggleSFX;click UIRoot.root.uiSettings.ToggleMusicButton"
				+ ";print meAudioController.instance.Thissource.mute;print meAudioController.instance.aData.GameBG_Main.activeSelf;" + CloseSettings + ";print UIRoot.root.uiSettings.root.activeSelf;print " + State);

			// Values returns every print of the state in order: Settings while the panel is open,
			// WorldMap after CloseSettings.
			Assert.Equal(new[] { "Settings", "WorldMap" }, HostRun.Values(first, State));
			Assert.Equal("True", HostRun.Value(first, "meAudioController.instance.Thissource.mute"));
			Assert.Equal("False", HostRun.Value(first, "meAudioController.instance.aData.GameBG_Main.activeSelf"));
			Assert.Equal("False", HostRun.Value(first, "UIRoot.root.uiSettings.root.activeSelf"));
			// Turning each toggle off also sends an analytics event that carries the player's XP
			// level and the new state.
			Assert.Contains("analytics: Sound xp_level=1 state=Off", first);
			Assert.Contains("analytics: Music xp_level=1 state=Off", first);

			// Reads the saved flags and the toggle visuals before touching anything, then turns
			// both toggles back on.
			string second = run.Launch(ToWorldMap + ";print meGameController.playerData.audioSettings.Sfx;print meGameController.playerData.audioSettings.Music"
				+ ";print meAudioController.instance.aData.GameBG_Main.activeSelf;print UIRoot.root.uiSettings.SoundToggleRootOff.activeSelf;print UIRoot.root.uiSettings.MusicToggleRootOff.activeSelf"
				+ ";" + OpenSettings + ";click UIRoot.root.uiSettings.ToggleSFX;click UIRoot.root.uiSettings.ToggleMusicButton;" + CloseSettings
				+ ";print meAudioController.instance.Thissource.mute;print meAudioController.instance.aData.GameBG_Main.activeSelf;print UIRoot.root.uiSettings.SoundToggleRootOn.activeSelf");

			Assert.Equal("False", HostRun.Value(second, "meGameController.playerData.audioSettings.Sfx"));
			Assert.Equal("False", HostRun.Value(second, "meGameController.playerData.audioSettings.Music"));
			// GameBG_Main is printed twice: inactive as loaded with music off, active again after
			// the music toggle.
			Assert.Equal(new[] { "False", "True" }, HostRun.Values(second, "meAudioController.instance.aData.GameBG_Main.activeSelf"));
			Assert.Equal("True", HostRun.Value(second, "UIRoot.root.uiSettings.SoundToggleRootOff.activeSelf"));
			Assert.Equal("True", HostRun.Value(second, "UIRoot.root.uiSettings.MusicToggleRootOff.activeSelf"));
			Assert.Equal("False", HostRun.Value(second, "meAudioController.instance.Thissource.mute"));
			Assert.Equal("True", HostRun.Value(second, "UIRoot.root.uiSettings.SoundToggleRootOn.activeSelf"));

			// A third launch that only prints, to show the flags switched back on in the second
			// launch were saved too.
			string third = run.Launch(ToWorldMap + ";print meGameController.playerData.audioSettings.Sfx;print meGameController.playerData.audioSettings.Music");

			Assert.Equal("True", HostRun.Value(third, "meGameController.playerData.audioSettings.Sfx"));
			Assert.Equal("True", HostRun.Value(third, "meGameController.playerData.audioSettings.Music"));
		}
	}

	[Fact]
	public void SettingsLinksOpenTheirPagesAndTheMailCarriesTheInstanceToken()
	{
		using (HostRun run = Returning())
		{
			// Clicks the four link buttons in a fixed order; the wait lets the mail button finish
			// before the opened URLs and the instance token are printed.
			string output = run.Launch(ToWorldMap + ";" + OpenSettings + ";click UIRoot.root.uiSettings.provideFeedback;click UIRoot.root.uiSettings.MoreGames;click UIRoot.root.uiSettings.RateUs"
				+ ";click UIRoot.root.uiSettings.SendMail;wait 1;print Application.openedURLs;print meFireInstanceId.Instance.appInstanceToken");

			string opened = HostRun.Value(output, "Application.openedURLs");
			string token = HostRun.Value(output, "meFireInstanceId.Instance.appInstanceToken");
			// The printed list looks like "[a, b, c, d]". Splitting on ", " stays whole because
			// the mail URL is percent-encoded, with its commas written as %2C.
			string[] urls = opened.Trim('[', ']').Split(", ");
			// The first three URLs come from feedback, more games and rate us, in click order; the
			// fourth must be the mail.
			Assert.Equal(new[] { "https://studio.example/feedback", "https://studio.example/games", "market://details?id=com.example.kitchengame" }, urls.Take(3));
			Assert.Equal(4, urls.Length);
			// The subject may be any text without '&', and the body must begin with the encoded
			// greeting line.
			Assert.Matches(@"^mailto:support@studio\.example\?subject=[^&]+&body=Hello%20There%2C%0A", urls[3]);
			// The encoded body must hold the token printed from the instance id service, followed
			// by eight underscores.
			Assert.Contains("App%20Token%20%3A%20" + token + "________", urls[3]);
			Assert.NotEqual("", token);
		}
	}

	[Fact]
	public void CreditsScrollWhileShownAndTheBackKeyClosesThemThenTheSettings()
	{
		using (HostRun run = Returning())
		{
			// Credits are opened from the settings. After one wait the content position is read,
			// then Escape is pressed twice: the first closes the credits, the second starts
			// closing the settings.
			string output = run.Launch(ToWorldMap + ";" + OpenSettings + ";click UIRoot.root.uiSettings.Credits;click UIRoot.root.uicredit.Show;print " + State
				+ ";wait 1;print UIRoot.root.uicredit.content.anchoredPosition.y;key Escape;print UIRoot.root.uicredit.root.activeSelf;print " + State
				+ ";key Escape;print UIRoot.root.uiSettings.CloseButtonAnim.triggers;click AnimationButtons@SettingCloseButton.CloseButton;click AnimationButtons@SettingPanelPopup.GenericPopClose"
				+ ";print UIRoot.root.uiSettings.root.activeSelf;print " + State);

			string[] states = HostRun.Values(output, State);
			Assert.Equal("creditScreen", states[0]);
			// The y position is parsed with the invariant culture so that a decimal point parses
			// the same on every machine; the test only needs it to be above -150 after the wait.
			Assert.True(float.Parse(HostRun.Value(output, "UIRoot.root.uicredit.content.anchoredPosition.y"), System.Globalization.CultureInfo.InvariantCulture) > -150f);
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.uicredit.root.activeSelf"));
			Assert.Equal("Settings", states[1]);
			// The second Escape only sets the Clicked trigger on the close button's animator. The
			// panel closes when the test then fires the CloseButton and GenericPopClose events.
			Assert.Equal("[Clicked]", HostRun.Value(output, "UIRoot.root.uiSettings.CloseButtonAnim.triggers"));
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.uiSettings.root.activeSelf"));
			Assert.Equal("WorldMap", states[2]);
		}
	}

	[Fact]
	public void BackKeyOnTheWorldMapAsksToQuitClosesThatAskAndQuitEndsTheGame()
	{
		using (HostRun run = Returning())
		{
			// Escape on the map opens the quit ask, a second Escape closes it, and a third one
			// opens it again before QuitGame is clicked.
			string output = run.Launch(ToWorldMap + ";key Escape;print UIRoot.root.UIQuit.gameObject.activeSelf;" + Opened("QuitPopUpRoot") + ";print " + State
				+ ";key Escape;print UIRoot.root.UIQuit.popupAnim.parameters;" + Closed("QuitPopUpRoot") + ";print UIRoot.root.UIQuit.gameObject.activeSelf;print " + State
				+ ";print Application.quitRequested;key Escape;" + Opened("QuitPopUpRoot") + ";click UIRoot.root.UIQuit.QuitGame;print Application.version");

			Assert.Equal(new[] { "Quit", "WorldMap" }, HostRun.Values(output, State));
			Assert.Contains("UIRoot.root.UIQuit.gameObject.activeSelf = True", output);
			// The animator's bool is set true on open and false on the closing Escape; the
			// parameters list keeps both settings in order.
			Assert.Equal("[[GenericPopUp, True], [GenericPopUp, False]]", HostRun.Value(output, "UIRoot.root.UIQuit.popupAnim.parameters"));
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.UIQuit.gameObject.activeSelf"));
			// Closing the ask with Escape must not request a quit.
			Assert.Contains("Application.quitRequested = False", output);
			// Quit ends the game: the command after it is never read.
			Assert.DoesNotContain("Application.version", output);
		}
	}

	[Fact]
	public void BackKeyIsIgnoredWhileATutorialStepShows()
	{
		// A fresh run with no prefs, so the first-launch tutorial is active when the map shows.
		using (HostRun run = new HostRun())
		{
			// The state is printed after Escape to show the quit ask did not open and the screen
			// stayed on the map.
			string output = run.Launch(ToWorldMap + ";print meFTUEController.currentEvent;key Escape;print UIRoot.root.UIQuit.gameObject.activeSelf;print " + State);

			Assert.NotEqual("null", HostRun.Value(output, "meFTUEController.currentEvent"));
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.UIQuit.gameObject.activeSelf"));
			Assert.Equal("WorldMap", HostRun.Value(output, State));
		}
	}

	[Fact]
	public void RateUsRemembersNowAndNeverButNotLater()
	{
		using (HostRun run = Returning())
		{
			// The same open command is used three times, once for each way of leaving the popup.
			string open = "click UIRoot.root.UiFeedBack.manualShow;" + Opened("FeedBackPopUpRoot");
			const string Status = "meGameController.playerData.RateUsStatus";
			// Later, then Now, then the back key. The status is printed after the first two and
			// the opened URLs after each of them.
			string output = run.Launch(ToWorldMap + ";" + open + ";print " + State + ";click UIRoot.root.UiFeedBack.RateUsLater;" + Closed("FeedBackPopUpRoot") + ";print " + Status
				+ ";print " + State + ";print Application.openedURLs;" + open + ";click UIRoot.root.UiFeedBack.RateUsNow;" + Closed("FeedBackPopUpRoot") + ";print " + Status
				+ ";print Application.openedURLs;" + open + ";key Escape;" + Closed("FeedBackPopUpRoot") + ";print UIRoot.root.UiFeedBack.gameObject.activeSelf");

			Assert.Equal(new[] { "0", "1" }, HostRun.Values(output, Status));
			Assert.Contains(State + " = FeedBack", output);
			Assert.Contains(State + " = WorldMap", output);
			// Later opens no page, so the first URL print is an empty list, found here by its
			// "name = value" line in the raw output.
			Assert.Contains("Application.openedURLs = []", output);
			// Now opens the store page once; this is the later of the two URL prints.
			Assert.Equal("[market://details?id=com.example.kitchengame]", HostRun.Value(output, "Application.openedURLs"));
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.UiFeedBack.gameObject.activeSelf"));
			// Now stores status 1 in the prefs; the next launch then clicks Never, which stores 2.
			Assert.Contains("\"Rate_Us_Status\": 1", run.Prefs());

			run.Launch(ToWorldMap + ";" + open + ";click UIRoot.root.UiFeedBack.RateUsNever");

			Assert.Contains("\"Rate_Us_Status\": 2", run.Prefs());
		}
	}

	[Theory]
	[InlineData(10, "UINoCoins", "NoCoinsPopUpRoot", "NoCoins", "CoinPanel")]
	[InlineData(5, "UINoJems", "NoDiamondPopUpRoot", "NoJem", "GemPanel")]
	public void TooFewCoinsOrGemsForACuisineShowTheirPopupWhoseEnterOpensTheShopTabAndBackReturnsToTheMap(int gems, string popup, string name, string state, string tab)
	{
		using (HostRun run = Returning())
		{
			// Cuisine 2 costs 500 coins and 10 gems; the player has 300 coins and the given gems.
			run.Launch(ToWorldMap);
			// The first launch creates the save file; it is read as JSON, the gem count is changed
			// and written back for the next launch to load.
			JsonNode save = JsonNode.Parse(run.ReadSave());
			// With 10 gems only the coins fall short. With 5 gems both fall short, and the test
			// expects the gems popup and not the coins one.
			save["playerCurrencyStack"]["_gems"] = gems;
			run.WriteSave(save);
			const string NoCoins = "UIRoot.root.UINoCoins.gameObject.activeSelf", NoGems = "UIRoot.root.UINoJems.gameObject.activeSelf";
			string shown = ";print " + NoCoins + ";print " + NoGems;
			// After the purchase click both popups' visibility is printed, before the open
			// animation event fires.
			string buy = "click UIRoot.root.worldmap.PurchaseCuisine" + shown + ";" + Opened(name);
			// The first popup is closed with Escape. The second time, its enter button is pressed,
			// then its close button, with the two animation events after it.
			string output = run.Launch(ToWorldMap + ";" + buy + ";print " + State + ";key Escape;" + Closed(name) + shown + ";print " + State + ";print UIRoot.root.uiShop.root.activeSelf"
				+ ";" + buy + ";click UIRoot.root." + popup + ".enterButton;click UIRoot.root." + popup + ".ClosePopUp;click AnimationButtons@" + name + "Close.CloseButton;" + Closed(name) + shown
				+ ";print UIRoot.root.uiShop.root.activeSelf;print UIRoot.root.uiShop." + tab + ".activeSelf;print UIRoot.root." + popup + ".State;print meGameController.playerData.playerCurrencyStack._coins");

			// Picks which visibility expression belongs to the popup this case opens and which to
			// the other one.
			string opened = popup == "UINoCoins" ? NoCoins : NoGems, other = popup == "UINoCoins" ? NoGems : NoCoins;
			// Four prints each: shown after the first purchase click, hidden after Escape, shown
			// again, hidden after the close button.
			Assert.Equal(new[] { "True", "False", "True", "False" }, HostRun.Values(output, opened));
			Assert.Equal(new[] { "False", "False", "False", "False" }, HostRun.Values(output, other));
			// Only two state prints are in the script: the popup's state after the first purchase
			// and WorldMap after Escape.
			Assert.Equal(new[] { state, "WorldMap" }, HostRun.Values(output, State));
			// Escape leaves the shop closed, while the enter button opens it on the matching tab.
			Assert.Equal(new[] { "False", "True" }, HostRun.Values(output, "UIRoot.root.uiShop.root.activeSelf"));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.uiShop." + tab + ".activeSelf"));
			Assert.Equal("0", HostRun.Value(output, "UIRoot.root." + popup + ".State"));
			// The failed purchase leaves the 300 coins as they were, and no unlock key for cuisine
			// 2 is written to the prefs.
			Assert.Equal("300", HostRun.Value(output, "meGameController.playerData.playerCurrencyStack._coins"));
			Assert.DoesNotContain("Cuisine_Unlock_Status_2", run.Prefs());
		}
	}

	[Theory]
	[InlineData("click UIRoot.root.uiWorldPopUp.showInfo", "UIInfo", "StateInfoPopUpRoot", "Info")]
	[InlineData("click UIRoot.root.UIOffer.manualShow", "UIOffer", "OfferPopUpRoot", "Offer")]
	public void InfoAndOfferPopupsOpenAndCloseWithTheBackKeyOrTheirCloseButton(string open, string popup, string name, string state)
	{
		using (HostRun run = Returning())
		{
			string shown = "UIRoot.root." + popup + ".gameObject.activeSelf";
			// Opens the popup and closes it with Escape, then opens it again and closes it with
			// its close button and the close animation's events.
			string output = run.Launch(ToWorldMap + ";" + open + ";print " + shown + ";" + Opened(name) + ";print " + State
				+ ";key Escape;" + Closed(name) + ";print " + shown + ";print " + State
				+ ";" + open + ";" + Opened(name) + ";click UIRoot.root." + popup + ".ClosePopUp;click AnimationButtons@" + name + "Close.CloseButton;" + Closed(name) + ";print " + shown + ";print " + State);

			// Visible after the first open and hidden after each close. No print is taken after
			// the second open.
			Assert.Equal(new[] { "True", "False", "False" }, HostRun.Values(output, shown));
			Assert.Equal(new[] { state, "WorldMap", "WorldMap" }, HostRun.Values(output, State));
		}
	}

	[Fact]
	public void MusicFollowsTheScreenFromTheMapToTheCuisineAndBack()
	{
		using (HostRun run = Returning())
		{
			const string Clip = "meAudioController.instance.bgSource.clip.name";
			// Follows the same path into cuisine 1's level selection as PlayLevelOne, then leaves
			// it with Escape and the close animation's event instead of choosing a level.
			string output = run.Launch(ToWorldMap + ";print " + Clip + ";print meAudioController.instance.bgSource.isPlaying"
				+ ";click UIWorldMap.fullWorldButtonClicked 1;click AnimationButtons@Cuisine1.WorldPlayButton;wait 1;click UIWorldMap.WorldToLevelSelect_Event;click AnimationButtons@EnterButton.PlayButton"
				+ ";wait 1;click AnimationButtons@WorldPopUp.CloseWorldPopUP;wait 10;click AnimationButtons.LevelSelectionIn;wait 3;print " + Clip + ";print " + State
				+ ";key Escape;click AnimationButtons@LevelSelectionRoot.LevelSelectionClose;wait 10;print " + Clip + ";print " + State);

			// The background clip is printed on the map, in the level selection and back on the
			// map.
			Assert.Equal(new[] { "WorldMapMusic", "LevelSelectMusic1", "WorldMapMusic" }, HostRun.Values(output, Clip));
			Assert.Equal("True", HostRun.Value(output, "meAudioController.instance.bgSource.isPlaying"));
			Assert.Equal(new[] { "LevelSelection", "WorldMap" }, HostRun.Values(output, State));
		}
	}

	[Fact]
	public void InALevelTheBackKeyPausesAndTheSettingsOpenedFromThePauseGoBackToIt()
	{
		using (HostRun run = Returning())
		{
			// Pausing mutes the in-game effects; sound turned off and on again while paused keeps
			// them so until the level resumes.
			const string InGameSfx = "meGameController.playerData.audioSettings.InGameSfx", Sfx = "meGameController.playerData.audioSettings.Sfx";
			// Pauses the level with Escape, opens the settings from the pause panel, toggles sound
			// off and on there, then goes back to the pause panel with Escape and resumes with
			// another Escape.
			string output = run.Launch(PlayLevelOne + ";wait 2;print meAudioController.instance.bgSource.clip.name;print " + State
				+ ";key Escape;click AnimationButtons@PausePanel.GenericPopOpen;print " + State + ";print Time.timeScale;print " + InGameSfx
				+ ";click UIRoot.root.pause.OnOptions;click AnimationButtons@PausePanel.GenericPopClose;click AnimationButtons@SettingPanelPopup.GenericPopOpen;print " + State
				+ ";click UIRoot.root.uiSettings.ToggleSFX;print " + Sfx + ";click UIRoot.root.uiSettings.ToggleSFX;print " + Sfx + ";print " + InGameSfx
				+ ";key Escape;click AnimationButtons@SettingCloseButton.CloseButton;click AnimationButtons@SettingPanelPopup.GenericPopClose;print UIRoot.root.pause.root.activeSelf"
				+ ";click AnimationButtons@PausePanel.GenericPopOpen;print " + State + ";key Escape;click AnimationButtons@PausePanel.GenericPopClose;print " + State
				+ ";print Time.timeScale;print " + InGameSfx + ";print meAudio.thisSouce.source.mute");

			Assert.Equal("GameplayMusic", HostRun.Value(output, "meAudioController.instance.bgSource.clip.name"));
			Assert.Equal(new[] { "InGame", "Pause", "Settings", "Pause", "InGame" }, HostRun.Values(output, State));
			// The clock is printed twice: 0 while paused and 1 after resuming.
			Assert.Equal(new[] { "0", "1" }, HostRun.Values(output, "Time.timeScale"));
			Assert.Equal(new[] { "False", "True" }, HostRun.Values(output, Sfx));
			// InGameSfx stays false both while paused and after sound is turned off and on, and
			// only becomes true once the level resumes.
			Assert.Equal(new[] { "False", "False", "True" }, HostRun.Values(output, InGameSfx));
			// Escape from settings opened in the pause panel returns to the pause panel rather
			// than to the game.
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.pause.root.activeSelf"));
			Assert.Equal("False", HostRun.Value(output, "meAudio.thisSouce.source.mute"));
		}
	}

	[Fact]
	public void InALevelFastForwardDoublesTheClockAndEndLevelShowsAWonResult()
	{
		using (HostRun run = Returning())
		{
			const string Timer = "HUD/HUDRoot/TopBar/LevelTimer";
			// Each texts prints the HUD strings. The five-second waits measure the clock at normal
			// speed and then with fast forward on, before EndLevel_Hack ends the level.
			string output = run.Launch(PlayLevelOne + ";wait 5;texts;wait 5;texts;click meCustomerController.instance.FF_Hack;print Time.timeScale;wait 5;texts"
				+ ";click meCustomerController.instance.FF_Hack;print Time.timeScale;click meCustomerController.instance.EndLevel_Hack;wait 5"
				+ ";print meGameController.getInstance.gameState;print UIRoot.root.result.Root.activeSelf;print meCuisineController.instance.useGameOverHack;texts");

			// Keeps only the timer lines and parses what follows "LevelTime::". That marker with
			// ": " before it is 13 characters, hence Timer.Length + 13.
			int[] clock = output.Split('\n').Where(l => l.StartsWith(Timer + ": LevelTime::")).Select(l => int.Parse(l.Substring(Timer.Length + 13))).ToArray();
			// Five waits at scale 1 move the clock by 5. With FF_Hack setting the scale to 2, the
			// next five move it by 10.
			Assert.Equal(5, clock[1] - clock[0]);
			Assert.Equal(10, clock[2] - clock[1]);
			// A second FF_Hack call sets the scale back to 1.
			Assert.Equal(new[] { "2", "1" }, HostRun.Values(output, "Time.timeScale"));
			Assert.Equal("idle", HostRun.Value(output, "meGameController.getInstance.gameState"));
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.result.Root.activeSelf"));
			Assert.Equal("False", HostRun.Value(output, "meCuisineController.instance.useGameOverHack"));
			// The result texts are those for a won level one: 200 customers served and 4000 earned
			// in all.
			Assert.Contains("ResultScreen/ResultRoot/WinPanel/LevelResult: Level 1 Completed", output);
			Assert.Contains("ResultScreen/ResultRoot/WinPanel/CustomersServed: 200", output);
			Assert.Contains("ResultScreen/ResultRoot/TotalEarnings: 4000", output);
		}
	}

	[Fact]
	public void TheMarketsMoneyButtonAddsCoinsAndGemsToTheSaveAndTheBackKeyReturnsToTheLevelSelection()
	{
		using (HostRun run = Returning())
		{
			const string Coins = "meGameController.playerData.playerCurrencyStack._coins", Gems = "meGameController.playerData.playerCurrencyStack._gems";
			// Cuts PlayLevelOne just before the level button click, so the run stops at the level
			// selection, and then opens the market from there.
			string toMarket = PlayLevelOne.Substring(0, PlayLevelOne.IndexOf(";click UILevel@")) + ";click UILevelSelection.MarketButtonClick;click AnimationButtons@LevelMarketButton.ButtonEvents"
				+ ";click AnimationButtons.LevelSelectionClose;wait 8";
			string output = run.Launch(toMarket + ";print " + State + ";click UIRoot.root.marketData.AddMoney_Hack;print " + Coins + ";print " + Gems
				+ ";key Escape;wait 3;print UIRoot.root.marketData.root.activeSelf;print UIRoot.root.levelSelection.root.activeSelf");

			Assert.Equal("Market", HostRun.Value(output, State));
			// The market's money button turns 300 coins into 100300 and the gems into 60.
			Assert.Equal("100300", HostRun.Value(output, Coins));
			Assert.Equal("60", HostRun.Value(output, Gems));
			// A fresh launch shows the same 100300 on the coins text, so the added money reached
			// the save.
			Assert.Contains("UIRoot.CoinsText: 100300", run.Launch(ToWorldMap + ";texts"));
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.marketData.root.activeSelf"));
			// Escape closes the market and shows the level selection again.
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.levelSelection.root.activeSelf"));
		}
	}

	[Fact]
	public void SoundEffectsPlayOnlyWhileSoundIsOn()
	{
		using (HostRun run = Returning())
		{
			const string Played = "meAudioController.instance.aData.mainSource.oneShots";
			// The first level-up is triggered with sound on, the second after sound is turned off;
			// the played clips are printed after each.
			string output = run.Launch(ToWorldMap + ";click meGameController.xpLevelInc_Hack 50;print " + Played
				+ ";" + OpenSettings + ";click UIRoot.root.uiSettings.ToggleSFX;" + CloseSettings + ";click meGameController.xpLevelInc_Hack 100;print " + Played);

			Assert.Contains("analytics: Player_Level_Achieved xp_level=2", output);
			Assert.Contains("analytics: Player_Level_Achieved xp_level=3", output);
			// Both prints list the same single clip, so the second level-up added no sound even
			// though its analytics event was sent.
			Assert.Equal(new[] { "[AudioController.XPLevelUp (UnityEngine.AudioClip)]", "[AudioController.XPLevelUp (UnityEngine.AudioClip)]" }, HostRun.Values(output, Played));
		}
	}

	[Fact]
	public void DebugButtonsRaiseXpAndMoneyAndReloadStartsOverFromTheSave()
	{
		using (HostRun run = Returning())
		{
			const string Coins = "meGameController.playerData.playerCurrencyStack._coins";
			const string Gems = "meGameController.playerData.playerCurrencyStack._gems";
			// Raises XP by 50, goes through the level-up popup's enter and close steps, then uses
			// the shop's money button and Reload, printing coins and gems along the way.
			string output = run.Launch(ToWorldMap + ";click meGameController.xpLevelInc_Hack 50;wait 1;print meGameController.playerData.xpLevel;print meGameController.playerData.playerCurrencyStack._xp;texts"
				+ ";" + Opened("UILevelUPRoot") + ";click UIRoot.root.UILevelUP.enterButton;wait 3;click UIRoot.root.UILevelUP.ClosePopUp;click AnimationButtons@UILevelUPRootClose.CloseButton;" + Closed("UILevelUPRoot") + ";wait 3"
				+ ";print " + Coins + ";print " + Gems + ";click UIIAPShop.AddMoney_Hack;print " + Coins + ";print " + Gems
				+ ";click UIDebug.Reload;wait 8;print meGameController.playerData.sessionNumber;print " + Coins + ";print meGameController.playerData.playerCurrencyStack._xp;print UIRoot.root.worldmap.name");

			Assert.Equal("1", HostRun.Value(output, "meGameController.playerData.xpLevel"));
			Assert.Equal("50", HostRun.Value(output, "meGameController.playerData.playerCurrencyStack._xp"));
			// The level-up popup shows a reward of 100 coins and 2 gems.
			Assert.Contains("UILevelUPRoot/Coins: 100", output);
			Assert.Contains("UILevelUPRoot/Gems: 2", output);
			// 300 + 100 from the level-up = 400, the money button adds 10000 to reach 10400, and
			// Reload still shows 10400.
			Assert.Equal(new[] { "400", "10400", "10400" }, HostRun.Values(output, Coins));
			// 10 + 2 from the level-up = 12, then 50 more from the money button = 62.
			Assert.Equal(new[] { "12", "62" }, HostRun.Values(output, Gems));
			// Reload counts as a new session and starts again at the world map.
			Assert.Equal("2", HostRun.Value(output, "meGameController.playerData.sessionNumber"));
			Assert.Equal("WorldMap", HostRun.Value(output, "UIRoot.root.worldmap.name"));
			Assert.Contains("\"CurrentLevel\": 1", run.Prefs());
		}
	}
}
