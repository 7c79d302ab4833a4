using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Xunit;

/// <summary>
/// Drives the host as a person does: a launch is one run of the host program on a data folder, fed
/// commands on standard input; what it prints comes back.
/// </summary>
public sealed class HostRun : IDisposable
{
	public readonly string data = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	public static string HostDll
	{
		get
		{
			string bin = AppContext.BaseDirectory.TrimEnd('/');
			// With --artifacts-path the projects build side by side: bin/Tests/<config>, bin/Host/<config>.
			if (bin.Contains("/bin/Tests/"))
				return Path.Combine(bin.Replace("/bin/Tests/", "/bin/Host/"), "Host.dll");
			string framework = Path.GetFileName(bin);
			string configuration = Path.GetFileName(Path.GetDirectoryName(bin));
			return Path.GetFullPath(Path.Combine(bin, "../../../../host/bin", configuration, framework, "Host.dll"));
		}
	}

	/// <summary>
	/// Launches the game on this run's data folder, runs the commands, quits; returns standard output.
	/// A test switch ("pays", "no-ads") is set in the host's process before its Main by this assembly's
	/// StartupHook (see ShopTests.cs).
	/// </summary>
	public string Launch(string commands, bool offline = false, string testSwitch = null)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
		start.ArgumentList.Add(HostDll);
		start.ArgumentList.Add("--data");
		start.ArgumentList.Add(data);
		if (offline)
			start.ArgumentList.Add("--offline");
		if (testSwitch != null)
		{
			start.Environment["DOTNET_STARTUP_HOOKS"] = typeof(HostRun).Assembly.Location;
			start.Environment["HOST_TEST_SWITCH"] = testSwitch;
		}
		using (Process p = Process.Start(start))
		{
			p.ErrorDataReceived += (s, e) => { };
			p.BeginErrorReadLine();
			p.StandardInput.WriteLine(commands.Replace(";", "\n"));
			p.StandardInput.WriteLine("quit");
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			Assert.True(p.WaitForExit(180000), "host did not quit");
			return output;
		}
	}

	/// <summary>A player past the tutorials: their PlayerPrefs flags are written before the first launch.</summary>
	public static HostRun PastTutorial()
	{
		HostRun run = new HostRun();
		Directory.CreateDirectory(run.data);
		File.WriteAllText(Path.Combine(run.data, "PlayerPrefs.json"),
			"{\"FtueStart\":1,\"doneWithFTUE\":1,\"DailyRewardFTUE\":1,\"MarketFTUE\":1,\"DecorFTUE\":1,\"AMUnlockFTUE\":1,\"PremiumFTUE\":1,"
			+ "\"Booster_0PreLevel\":1,\"Booster_1PreLevel\":1,\"Booster_2PreLevel\":1}");
		return run;
	}

	/// <summary>The data folder's PlayerPrefs file.</summary>
	public string Prefs() { return File.ReadAllText(Path.Combine(data, "PlayerPrefs.json")); }

	/// <summary>The value a `print EXPR` command printed.</summary>
	public static string Value(string output, string expr)
	{
		string line = output.Split('\n').LastOrDefault(l => l.StartsWith(expr + " = "));
		Assert.True(line != null, "no value printed for " + expr + " in:\n" + output);
		return line.Substring(expr.Length + 3).TrimEnd('\r');
	}

	public void Dispose()
	{
		if (Directory.Exists(data))
			Directory.Delete(data, true);
	}
}
