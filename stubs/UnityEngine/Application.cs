// Stand-in for Unity's UnityEngine.Application, Debug, PlayerPrefs and Resources, and the enums
// RuntimePlatform, NetworkReachability and ThreadPriority. Paths are set by the host; PlayerPrefs are
// kept in a JSON file under persistentDataPath; Resources reads the copied Resources folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum NetworkReachability
	{
		NotReachable,
		ReachableViaCarrierDataNetwork,
		ReachableViaLocalAreaNetwork
	}

	public enum ThreadPriority
	{
		Low = 0,
		BelowNormal = 1,
		Normal = 2,
		High = 4
	}

	public static class Application
	{
		static string sPersistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "userdata");

		// The engine's data folder always exists.
		public static string persistentDataPath
		{
			get { Directory.CreateDirectory(sPersistentDataPath); return sPersistentDataPath; }
			set { sPersistentDataPath = value; }
		}
		public static string streamingAssetsPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
		/// <summary>
		/// Always LinuxPlayer in this stub, unlike Unity, which reports the platform the player
		/// actually runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// These are settable here, unlike Unity, where internetReachability and version are
		/// read-only and come from the device and the build settings.
		/// </summary>
		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static string version { get; set; } = "1.0";
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.Normal;

		/// <summary>URLs the game opened, in order (the engine would hand them to the system).</summary>
		public static readonly List<string> openedURLs = new List<string>();
		public static bool quitRequested { get; private set; }

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Debug.Log("OpenURL: " + url);
		}

		public static void Quit()
		{
			// This stub only sets the flag and logs, while Unity's Quit ends the player and is
			// ignored in the editor.
			quitRequested = true;
			Debug.Log("Application.Quit");
		}
	}

	public static class Debug
	{
		public static bool logEnabled = true;

		static void Write(string kind, object message)
		{
			if (logEnabled)
				Console.Error.WriteLine(kind + message);
		}

		public static void Log(object message) { Write("", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> sValues;
		static string sLoadedFrom;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, object> Values
		{
			get
			{
				if (sValues == null || sLoadedFrom != FilePath)
				{
					sLoadedFrom = FilePath;
					sValues = File.Exists(FilePath)
						? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath))
						: new Dictionary<string, object>();
				}
				return sValues;
			}
		}

		static void Write()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(FilePath, JsonConvert.SerializeObject(Values, Formatting.Indented));
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			return Values.TryGetValue(key, out object v) && v is long l ? (int)l : defaultValue;
		}

		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			return Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
		}

		/// <summary>
		/// Each set writes the whole file at once, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = (long)value; Write(); }
		public static void SetString(string key, string value) { Values[key] = value; Write(); }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		/// <summary>Host-set: the folder copied from the game's Resources folders.</summary>
		public static string root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// Resources paths have no extension; the first file of that name whose asset fits the type is it.
		public static Object Load(string path, Type type)
		{
			string dir = Path.GetDirectoryName(Path.Combine(root, path));
			if (!Directory.Exists(dir))
				return null;
			string stem = Path.GetFileName(path);
			foreach (string file in Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal))
			{
				if (!string.Equals(Path.GetFileNameWithoutExtension(file), stem, StringComparison.OrdinalIgnoreCase))
					continue;
				Object asset = AssetFile.Make(Path.GetFileName(file), File.ReadAllBytes(file), type);
				if (asset != null)
					return asset;
			}
			return null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(root, path);
			if (!Directory.Exists(dir))
				return new T[0];
			return Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)
				.Select(f => AssetFile.Make(Path.GetFileName(f), File.ReadAllBytes(f), typeof(T)) as T)
				.Where(a => a != null).ToArray();
		}
	}

	/// <summary>How a file becomes an asset: text files a TextAsset, images a blank Sprite, the manifest JSON an AssetBundleManifest.</summary>
	internal static class AssetFile
	{
		internal static Object Make(string fileName, byte[] data, Type type)
		{
			type = type ?? typeof(Object);
			string ext = Path.GetExtension(fileName).ToLowerInvariant();
			string name = Path.GetFileNameWithoutExtension(fileName);
			Object asset = null;
			if (type == typeof(AssetBundleManifest))
				asset = AssetBundleManifest.Parse(data);
			else if (ext == ".png" || ext == ".jpg")
				asset = type.IsAssignableFrom(typeof(Sprite)) ? new Sprite() : null;
			else if (ext == ".json" || ext == ".txt" || ext == ".bytes" || ext == ".xml" || ext == ".csv" || ext == "")
				asset = type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(data) : null;
			if (asset != null)
				asset.name = name;
			return asset;
		}
	}
}
