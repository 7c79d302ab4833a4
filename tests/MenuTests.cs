using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Settings and credits, the general popups and the back key, the music by screen and the debug buttons, as
/// the host runs them from the world map. A popup's open and close animations end in events that call
/// OpenPopUp and GeneralPopUpHide; the commands call them where the animation would.
/// </summary>
public class MenuTests
{
	const string ToWorldMap = "wait 8";
	const string OpenSettings = "click UIRoot.root.uiSettings.SettingButtonClicked;click UIRoot.root.uiSettings.Show;click UIRoot.root.uiSettings.OpenPopUp";
	const string CloseSettings = "click UIRoot.root.uiSettings.SettingButtonClose;click UIRoot.root.uiSettings.SettingPanelCloseAnim;click UIRoot.root.uiSettings.Hide";
	const string State = "meGameController.getInstance.screenstate";

	/// <summary>Every value a `print EXPR` command printed, in order.</summary>
	static string[] Values(string output, string expr)
	{
		return output.Split('\n').Where(l => l.StartsWith(expr + " = ")).Select(l => l.Substring(expr.Length + 3)).ToArray();
	}

	static string Prefs(HostRun run)
	{
		return File.ReadAllText(Path.Combine(run.data, "PlayerPrefs.json"));
	}

	[Fact]
	public void SoundAndMusicTogglesSwitchTheAudioAndStayOffAcrossARestart()
	{
		using (HostRun run = new HostRun())
		{
			string first = run.Launch(ToWorldMap + ";" + OpenSettings + ";print " + State + ";click UIRoot.root.uiSettings.ToggleSFX;click UIRoot.root.uiSettings.ToggleMusicButton"
				+ ";print meAudioController.instance.Thissource.mute;print meAudioController.instance.aData.GameBG_Main.activeSelf;" + CloseSettings + ";print UIRoot.root.uiSettings.root.activeSelf;print " + State);

			Assert.Equal(new[] { "Settings", "WorldMap" }, Values(first, State));
			Assert.Equal("True", HostRun.Value(first, "meAudioController.instance.Thissource.mute"));
			Assert.Equal("False", HostRun.Value(first, "meAudioController.instance.aData.GameBG_Main.activeSelf"));
			Assert.Equal("False", HostRun.Value(first, "UIRoot.root.uiSettings.root.activeSelf"));
			Assert.Contains("analytics: Sound xp_level=1 state=Off", first);
			Assert.Contains("analytics: Music xp_level=1 state=Off", first);

			string second = run.Launch(ToWorldMap + ";print meGameController.playerData.audioSettings.Sfx;print meGameController.playerData.audioSettings.Music"
				+ ";print meAudioController.instance.aData.GameBG_Main.activeSelf;print UIRoot.root.uiSettings.SoundToggleRootOff.activeSelf;print UIRoot.root.uiSettings.MusicToggleRootOff.activeSelf"
				+ ";" + OpenSettings + ";click UIRoot.root.uiSettings.ToggleSFX;click UIRoot.root.uiSettings.ToggleMusicButton;" + CloseSettings
				+ ";print meAudioController.instance.Thissource.mute;print meAudioController.instance.aData.GameBG_Main.activeSelf;print UIRoot.root.uiSettings.SoundToggleRootOn.activeSelf");

			Assert.Equal("False", HostRun.Value(second, "meGameController.playerData.audioSettings.Sfx"));
			Assert.Equal("False", HostRun.Value(second, "meGameController.playerData.audioSettings.Music"));
			Assert.Equal(new[] { "False", "True" }, Values(second, "meAudioController.instance.aData.GameBG_Main.activeSelf"));
			Assert.Equal("True", HostRun.Value(second, "UIRoot.root.uiSettings.SoundToggleRootOff.activeSelf"));
			Assert.Equal("True", HostRun.Value(second, "UIRoot.root.uiSettings.MusicToggleRootOff.activeSelf"));
			Assert.Equal("False", HostRun.Value(second, "meAudioController.instance.Thissource.mute"));
			Assert.Equal("True", HostRun.Value(second, "UIRoot.root.uiSettings.SoundToggleRootOn.activeSelf"));

			string third = run.Launch(ToWorldMap + ";print meGameController.playerData.audioSettings.Sfx;print meGameController.playerData.audioSettings.Music");

			Assert.Equal("True", HostRun.Value(third, "meGameController.playerData.audioSettings.Sfx"));
			Assert.Equal("True", HostRun.Value(third, "meGameController.playerData.audioSettings.Music"));
		}
	}

	[Fact]
	public void SettingsLinksOpenTheirPagesAndTheMailCarriesTheInstanceToken()
	{
		using (HostRun run = new HostRun())
		{
			string output = run.Launch(ToWorldMap + ";" + OpenSettings + ";click UIRoot.root.uiSettings.provideFeedback;click UIRoot.root.uiSettings.MoreGames;click UIRoot.root.uiSettings.RateUs"
				+ ";click UIRoot.root.uiSettings.SendMail;wait 1;print Application.openedURLs;print meFireInstanceId.Instance.appInstanceToken");

			string opened = HostRun.Value(output, "Application.openedURLs");
			string token = HostRun.Value(output, "meFireInstanceId.Instance.appInstanceToken");
			string[] urls = opened.Trim('[', ']').Split(", ");
			Assert.Equal(new[] { "https://studio.example/feedback", "https://studio.example/games", "market://details?id=com.example.kitchengame" }, urls.Take(3));
			Assert.Equal(4, urls.Length);
			Assert.StartsWith("mailto:support@studio.example?subject=Masala%20Madness&body=Hello%20There%2C%0A", urls[3]);
			Assert.Contains("App%20Token%20%3A%20" + token + "________", urls[3]);
			Assert.NotEqual("", token);
		}
	}

	[Fact]
	public void CreditsScrollWhileShownAndTheBackKeyClosesThemThenTheSettings()
	{
		using (HostRun run = new HostRun())
		{
			string output = run.Launch(ToWorldMap + ";" + OpenSettings + ";click UIRoot.root.uiSettings.Credits;click UIRoot.root.uicredit.Show;print " + State
				+ ";wait 1;print UIRoot.root.uicredit.content.anchoredPosition.y;key Escape;print UIRoot.root.uicredit.root.activeSelf;print " + State
				+ ";key Escape;print UIRoot.root.uiSettings.CloseButtonAnim.triggers");

			string[] states = Values(output, State);
			Assert.Equal("creditScreen", states[0]);
			Assert.True(float.Parse(HostRun.Value(output, "UIRoot.root.uicredit.content.anchoredPosition.y"), System.Globalization.CultureInfo.InvariantCulture) > -150f);
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.uicredit.root.activeSelf"));
			Assert.Equal("Settings", states[1]);
			Assert.Equal("[Clicked]", HostRun.Value(output, "UIRoot.root.uiSettings.CloseButtonAnim.triggers"));
		}
	}

	[Fact]
	public void BackKeyOnTheWorldMapAsksToQuitClosesThatAskAndQuitEndsTheGame()
	{
		using (HostRun run = new HostRun())
		{
			string output = run.Launch(ToWorldMap + ";key Escape;print UIRoot.root.UIQuit.gameObject.activeSelf;click UIRoot.root.UIQuit.OpenPopUp;print " + State
				+ ";key Escape;print UIRoot.root.UIQuit.popupAnim.parameters;click UIRoot.root.UIQuit.GeneralPopUpHide;print UIRoot.root.UIQuit.gameObject.activeSelf;print " + State
				+ ";print Application.quitRequested;key Escape;click UIRoot.root.UIQuit.OpenPopUp;click UIRoot.root.UIQuit.QuitGame;print Application.quitRequested");

			Assert.Equal(new[] { "Quit", "WorldMap" }, Values(output, State));
			Assert.Contains("UIRoot.root.UIQuit.gameObject.activeSelf = True", output);
			Assert.Equal("[[GenericPopUp, True], [GenericPopUp, False]]", HostRun.Value(output, "UIRoot.root.UIQuit.popupAnim.parameters"));
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.UIQuit.gameObject.activeSelf"));
			Assert.Contains("Application.quitRequested = False", output);
			Assert.Equal("True", HostRun.Value(output, "Application.quitRequested"));
		}
	}

	[Fact]
	public void RateUsRemembersNowAndNeverButNotLater()
	{
		using (HostRun run = new HostRun())
		{
			const string Open = "click UIRoot.root.UiFeedBack.manualShow;click UIRoot.root.UiFeedBack.OpenPopUp";
			const string Status = "meGameController.playerData.RateUsStatus";
			string output = run.Launch(ToWorldMap + ";" + Open + ";print " + State + ";click UIRoot.root.UiFeedBack.RateUsLater;click UIRoot.root.UiFeedBack.GeneralPopUpHide;print " + Status
				+ ";print " + State + ";print Application.openedURLs;" + Open + ";click UIRoot.root.UiFeedBack.RateUsNow;click UIRoot.root.UiFeedBack.GeneralPopUpHide;print " + Status
				+ ";print Application.openedURLs;" + Open + ";key Escape;click UIRoot.root.UiFeedBack.GeneralPopUpHide;print UIRoot.root.UiFeedBack.gameObject.activeSelf");

			Assert.Equal(new[] { "0", "1" }, Values(output, Status));
			Assert.Contains(State + " = FeedBack", output);
			Assert.Contains(State + " = WorldMap", output);
			Assert.Contains("Application.openedURLs = []", output);
			Assert.Equal("[market://details?id=com.example.kitchengame]", HostRun.Value(output, "Application.openedURLs"));
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.UiFeedBack.gameObject.activeSelf"));
			Assert.Contains("\"Rate_Us_Status\": 1", Prefs(run));

			run.Launch(ToWorldMap + ";" + Open + ";click UIRoot.root.UiFeedBack.RateUsNever");

			Assert.Contains("\"Rate_Us_Status\": 2", Prefs(run));
		}
	}

	[Fact]
	public void NoCoinsForACuisineShowsItsPopupWhoseEnterOpensTheShopAndBackReturnsToTheMap()
	{
		using (HostRun run = new HostRun())
		{
			const string Buy = "click UIRoot.root.worldmap.PurchaseCuisine;click UIRoot.root.UINoCoins.OpenPopUp";
			string output = run.Launch(ToWorldMap + ";" + Buy + ";print " + State + ";print meGameController.playerData.playerCurrencyStack._coins"
				+ ";key Escape;click UIRoot.root.UINoCoins.GeneralPopUpHide;print UIRoot.root.UINoCoins.gameObject.activeSelf;print " + State + ";print UIRoot.root.uiShop.root.activeSelf"
				+ ";" + Buy + ";click UIRoot.root.UINoCoins.enterButton;click UIRoot.root.UINoCoins.ClosePopUp;click UIRoot.root.UINoCoins.GeneralPopUpHide;print UIRoot.root.uiShop.root.activeSelf");

			Assert.Equal(new[] { "NoCoins", "WorldMap" }, Values(output, State));
			Assert.Equal("300", HostRun.Value(output, "meGameController.playerData.playerCurrencyStack._coins"));
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root.UINoCoins.gameObject.activeSelf"));
			Assert.Contains("UIRoot.root.uiShop.root.activeSelf = False", output);
			Assert.Equal("True", HostRun.Value(output, "UIRoot.root.uiShop.root.activeSelf"));
			Assert.DoesNotContain("Cuisine_Unlock_Status_2", Prefs(run));
		}
	}

	[Theory]
	[InlineData("click UIRoot.root.uiWorldPopUp.showInfo", "UIInfo", "Info")]
	[InlineData("click UIRoot.root.UIOffer.manualShow", "UIOffer", "Offer")]
	public void InfoAndOfferPopupsOpenAndCloseWithTheBackKey(string open, string popup, string state)
	{
		using (HostRun run = new HostRun())
		{
			string output = run.Launch(ToWorldMap + ";" + open + ";print UIRoot.root." + popup + ".gameObject.activeSelf;click UIRoot.root." + popup + ".OpenPopUp;print " + State
				+ ";key Escape;click UIRoot.root." + popup + ".GeneralPopUpHide;print UIRoot.root." + popup + ".gameObject.activeSelf;print " + State);

			Assert.Contains("UIRoot.root." + popup + ".gameObject.activeSelf = True", output);
			Assert.Equal(new[] { state, "WorldMap" }, Values(output, State));
			Assert.Equal("False", HostRun.Value(output, "UIRoot.root." + popup + ".gameObject.activeSelf"));
		}
	}

	[Fact]
	public void MusicFollowsTheScreenFromTheMapToTheCuisineAndBack()
	{
		using (HostRun run = new HostRun())
		{
			const string Clip = "meAudioController.instance.bgSource.clip.name";
			string output = run.Launch(ToWorldMap + ";print " + Clip + ";print meAudioController.instance.bgSource.isPlaying"
				+ ";click UIWorldMap.fullWorldButtonClicked 1;click UIWorldMap.WorldSelect_Event;click UIWorldMap.WorldToLevelSelect_Event;wait 10;print " + Clip
				+ ";click UIRoot.root.levelSelection.ActiveLevels;key Escape;click UIRoot.root.levelSelection.OnClose;wait 10;print " + Clip + ";print " + State);

			Assert.Equal(new[] { "WorldMapMusic", "LevelSelectMusic1", "WorldMapMusic" }, Values(output, Clip));
			Assert.Equal("True", HostRun.Value(output, "meAudioController.instance.bgSource.isPlaying"));
			Assert.Equal("WorldMap", HostRun.Value(output, State));
		}
	}

	[Fact]
	public void SoundEffectsPlayOnlyWhileSoundIsOn()
	{
		using (HostRun run = new HostRun())
		{
			const string Played = "meAudioController.instance.aData.mainSource.oneShots";
			string output = run.Launch(ToWorldMap + ";click meGameController.xpLevelInc_Hack 50;print " + Played
				+ ";" + OpenSettings + ";click UIRoot.root.uiSettings.ToggleSFX;" + CloseSettings + ";click meGameController.xpLevelInc_Hack 100;print " + Played);

			Assert.Contains("analytics: Player_Level_Achieved xp_level=2", output);
			Assert.Contains("analytics: Player_Level_Achieved xp_level=3", output);
			Assert.Equal(new[] { "[AudioController.XPLevelUp (UnityEngine.AudioClip)]", "[AudioController.XPLevelUp (UnityEngine.AudioClip)]" }, Values(output, Played));
		}
	}

	[Fact]
	public void DebugButtonsRaiseXpAndMoneyAndReloadStartsOverFromTheSave()
	{
		using (HostRun run = new HostRun())
		{
			const string Coins = "meGameController.playerData.playerCurrencyStack._coins";
			const string Gems = "meGameController.playerData.playerCurrencyStack._gems";
			string output = run.Launch(ToWorldMap + ";click meGameController.xpLevelInc_Hack 50;wait 1;print meGameController.playerData.xpLevel;print meGameController.playerData.playerCurrencyStack._xp;texts"
				+ ";click UIRoot.root.UILevelUP.OpenPopUp;click UIRoot.root.UILevelUP.enterButton;wait 3;click UIRoot.root.UILevelUP.ClosePopUp;click UIRoot.root.UILevelUP.GeneralPopUpHide;wait 3"
				+ ";print " + Coins + ";print " + Gems + ";click UIIAPShop.AddMoney_Hack;print " + Coins + ";print " + Gems
				+ ";click UIDebug.Reload;wait 8;print meGameController.playerData.sessionNumber;print " + Coins + ";print meGameController.playerData.playerCurrencyStack._xp;print UIRoot.root.worldmap.name");

			Assert.Equal("1", HostRun.Value(output, "meGameController.playerData.xpLevel"));
			Assert.Equal("50", HostRun.Value(output, "meGameController.playerData.playerCurrencyStack._xp"));
			Assert.Contains("UILevelUPRoot/Coins: 100", output);
			Assert.Contains("UILevelUPRoot/Gems: 2", output);
			Assert.Equal(new[] { "400", "10400", "10400" }, Values(output, Coins));
			Assert.Equal(new[] { "12", "62" }, Values(output, Gems));
			Assert.Equal("2", HostRun.Value(output, "meGameController.playerData.sessionNumber"));
			Assert.Equal("WorldMap", HostRun.Value(output, "UIRoot.root.worldmap.name"));
			Assert.Contains("\"CurrentLevel\": 1", Prefs(run));
		}
	}
}
