// The host: the engine's part of a run. It sets the engine's paths, points Remote Config at its own
// values file, fills the scene table, loads the first scene and runs the player loop, then reads typed
// commands, one a line, from standard input (see Commands).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static int Main(string[] args)
	{
		string data = "userdata";
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data" && i + 1 < args.Length)
				data = args[++i];
			else if (args[i] == "--offline")
				Application.internetReachability = NetworkReachability.NotReachable;
			else
			{
				Console.Error.WriteLine("usage: Host [--data DIR] [--offline]");
				return 2;
			}
		}
		string home = AppContext.BaseDirectory;
		Application.persistentDataPath = Path.GetFullPath(data);
		Application.streamingAssetsPath = Path.Combine(home, "StreamingAssets");
		Resources.root = Path.Combine(home, "Resources");
		Firebase.RemoteConfig.FirebaseRemoteConfig.FetchSourcePath = RemoteConfigFile(home);
		Debug.logEnabled = Environment.GetEnvironmentVariable("GAME_LOG") == "1";

		Scenes.Register();
		Engine.Run(() => SceneManager.LoadScene(SceneManager.buildScenes[0]));
		Engine.Frame();
		Commands.Run(Console.In, Console.Out);
		return 0;
	}

	/// <summary>
	/// The data folder's remoteconfig.json, made on the first run from the host's RemoteConfig.json with
	/// {ServerBundles} set to the bundle server's folder of this build.
	/// </summary>
	static string RemoteConfigFile(string home)
	{
		string file = Path.Combine(Application.persistentDataPath, "remoteconfig.json");
		if (!File.Exists(file))
		{
			string server = new Uri(Path.Combine(home, "ServerBundles")).AbsoluteUri;
			File.WriteAllText(file, File.ReadAllText(Path.Combine(home, "RemoteConfig.json")).Replace("{ServerBundles}", server));
		}
		return file;
	}
}
