/*
 * Drives whole launches through HostRun: each test launches the program with a script of
 * semicolon-separated commands (wait, click, print, texts), then asserts on the printed output,
 * the data folder and the save. Each test creates its own HostRun in a using block, so its data
 * folder ends with the test, while a test that launches twice keeps the first launch's save for
 * the second.
 */
using System.IO;
using Xunit;

/// <summary>The program's start, from the loading scene to the world map, as the host runs it.</summary>
public class StartTests
{
	/// <summary>
	/// Script prefix used by three tests, so the launch reaches the world map before the later
	/// commands run.
	/// </summary>
	const string ToWorldMap = "wait 8";

	[Fact]
	public void FirstLaunchOnlineReachesTheWorldMapWithSaveAndRemoteConfig()
	{
		using (HostRun run = new HostRun())
		{
			string output = run.Launch(ToWorldMap + ";texts;print meFireRemote.meFireremote.boosterGemCost;print loadingScreen.constLoadTime;print UIRoot.root.worldmap.name");

			Assert.Contains("UIRoot.CoinsText: 300", output);
			Assert.Contains("UIRoot.GemsText: 10", output);
			Assert.Equal("3", HostRun.Value(output, "meFireRemote.meFireremote.boosterGemCost"));
			// By the time the world map shows, the loading screen is gone, so printing its field
			// yields the host's no-live-object error instead of a value.
			Assert.Contains("error: no live loadingScreen", output);
			Assert.Equal("WorldMap", HostRun.Value(output, "UIRoot.root.worldmap.name"));
			// An online first launch leaves the manifest in the data folder and a cache folder for
			// the master bundle; the offline test asserts that the manifest is absent.
			Assert.True(File.Exists(Path.Combine(run.data, "AssetBundleManifest")));
			Assert.True(Directory.Exists(Path.Combine(run.data, "UnityCache", "master")));
			Assert.Contains("\"_coins\":300", run.ReadSave());
			Assert.Contains("analytics: LoadingTime loading_time=3", output);
		}
	}

	[Fact]
	public void FrameRateShowsEachSecondsFramesOnBothHudsAndSendsTheMinutesAverage()
	{
		using (HostRun run = new HostRun())
		{
			string output = run.Launch("wait 61;texts;print FramerateDisplay.fpsDisplayIG.text;wait 4");

			// A count of 60 or 61 is accepted for one second's frames, and 59 or 60 for the
			// minute's average.
			Assert.Matches(@"UIRoot/CommonHUD/FPS: 6[01]\r?\n", output);
			Assert.Matches("^6[01]$", HostRun.Value(output, "FramerateDisplay.fpsDisplayIG.text"));
			Assert.Matches(@"analytics: AverageFPS fps_per_min=(59|60)\r?\n", output);
		}
	}

	[Fact]
	public void SecondLaunchReadsTheSaveBack()
	{
		using (HostRun run = new HostRun())
		{
			// The hack adds money and the wait lets the save be written before the relaunch: 300
			// starting coins plus 10000 gives the 10300 read back.
			run.Launch(ToWorldMap + ";click UIIAPShop.AddMoney_Hack;wait 1");
			string output = run.Launch(ToWorldMap + ";print meGameController.playerData.sessionNumber;print meGameController.playerData.playerCurrencyStack._coins");

			// A second launch on the same data folder reads 2.
			Assert.Equal("2", HostRun.Value(output, "meGameController.playerData.sessionNumber"));
			Assert.Equal("10300", HostRun.Value(output, "meGameController.playerData.playerCurrencyStack._coins"));
		}
	}

	[Fact]
	public void FirstLaunchOfflineUsesTheShippedManifest()
	{
		using (HostRun run = new HostRun())
		{
			string output = run.Launch(ToWorldMap + ";print UIRoot.root.worldmap.name;print AssetBundleManager.sInstance.isInitialised", offline: true);

			Assert.Equal("WorldMap", HostRun.Value(output, "UIRoot.root.worldmap.name"));
			Assert.Equal("True", HostRun.Value(output, "AssetBundleManager.sInstance.isInitialised"));
			// Offline, no manifest is written to the data folder, yet the bundle manager still
			// reports itself initialised.
			Assert.False(File.Exists(Path.Combine(run.data, "AssetBundleManifest")));
		}
	}
}
