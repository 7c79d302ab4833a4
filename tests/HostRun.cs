using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;
using Xunit;

/// <summary>
/// Drives the host as a person does: a launch is one run of the host program on a data folder, fed
/// commands on standard input; what it prints comes back.
/// </summary>
public sealed class HostRun : IDisposable
{
	public readonly string data = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));

	/// <summary>The key the game encrypts its save with (AES-256, ECB, PKCS7 padding; the file holds it in Base64).</summary>
	static readonly byte[] SaveKey = Encoding.UTF8.GetBytes("12345678901234567890123456789015");

	/// <summary>The save the game wrote: the data folder's one .gd file.</summary>
	string SaveFile { get { return Directory.GetFiles(data, "*.gd").Single(); } }

	string PrefsFile { get { return Path.Combine(data, "PlayerPrefs.json"); } }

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
		run.WritePrefs("{\"FtueStart\":1,\"doneWithFTUE\":1,\"DailyRewardFTUE\":1,\"MarketFTUE\":1,\"DecorFTUE\":1,\"AMUnlockFTUE\":1,\"PremiumFTUE\":1,"
			+ "\"Booster_0PreLevel\":1,\"Booster_1PreLevel\":1,\"Booster_2PreLevel\":1}");
		return run;
	}

	/// <summary>The data folder's PlayerPrefs file.</summary>
	public string Prefs() { return File.ReadAllText(PrefsFile); }

	/// <summary>PlayerPrefs as a player who got that far would have them, written in the data folder (made if need be).</summary>
	public void WritePrefs(string json)
	{
		Directory.CreateDirectory(data);
		File.WriteAllText(PrefsFile, json);
	}

	/// <summary>The data folder's save, decrypted: its JSON text.</summary>
	public string ReadSave()
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = SaveKey;
			byte[] cipher = Convert.FromBase64String(File.ReadAllText(SaveFile));
			return Encoding.UTF8.GetString(aes.DecryptEcb(cipher, PaddingMode.PKCS7));
		}
	}

	/// <summary>The save as a player who got that far would have it, encrypted as the game writes it.</summary>
	public void WriteSave(string json)
	{
		using (Aes aes = Aes.Create())
		{
			aes.Key = SaveKey;
			byte[] plain = Encoding.UTF8.GetBytes(json);
			File.WriteAllText(SaveFile, Convert.ToBase64String(aes.EncryptEcb(plain, PaddingMode.PKCS7)));
		}
	}

	/// <summary>As WriteSave, from the save's JSON.</summary>
	public void WriteSave(JsonNode save) { WriteSave(save.ToJsonString()); }

	/// <summary>The player's save with one value replaced, as a player who got there would have it.</summary>
	public void EditSave(string from, string to)
	{
		string save = ReadSave();
		Assert.Contains(from, save);
		WriteSave(save.Replace(from, to));
	}

	/// <summary>The value a `print EXPR` command printed.</summary>
	public static string Value(string output, string expr)
	{
		string line = output.Split('\n').LastOrDefault(l => l.StartsWith(expr + " = "));
		Assert.True(line != null, "no value printed for " + expr + " in:\n" + output);
		return line.Substring(expr.Length + 3).TrimEnd('\r');
	}

	/// <summary>Every value a `print EXPR` command printed, in order.</summary>
	public static string[] Values(string output, string expr)
	{
		return output.Split('\n').Where(l => l.StartsWith(expr + " = ")).Select(l => l.Substring(expr.Length + 3).TrimEnd('\r')).ToArray();
	}

	public void Dispose()
	{
		if (Directory.Exists(data))
			Directory.Delete(data, true);
	}
}
