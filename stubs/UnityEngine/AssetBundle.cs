// Stand-in for Unity's asset bundles (UnityEngine.AssetBundle, AssetBundleManifest, AssetBundleRequest,
// AssetBundleCreateRequest, Hash128, Caching). A bundle is one zip file of its assets: .json/.txt entries
// load as TextAsset, .png as a blank Sprite, .unity entries are the scenes of a scene bundle. The
// manifest bundle's "AssetBundleManifest" entry is JSON: {"bundles":[{"name","hash","dependencies":[]}]}.
// The cache keeps downloaded bundles under persistentDataPath, by URL file name and hash.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace UnityEngine
{
	[Serializable]
	public struct Hash128
	{
		readonly string mValue;

		/// <summary>
		/// The hash is kept as its text, while Unity's Hash128 holds a 128-bit value.
		/// </summary>
		public Hash128(string value) { mValue = value ?? ""; }

		public bool isValid { get { return !string.IsNullOrEmpty(mValue); } }
		public override string ToString() { return mValue ?? ""; }
		public static bool operator ==(Hash128 a, Hash128 b) { return a.ToString() == b.ToString(); }
		public static bool operator !=(Hash128 a, Hash128 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Hash128 h && h == this; }
		public override int GetHashCode() { return ToString().GetHashCode(); }
	}

	public class AssetBundleManifest : Object
	{
		readonly Dictionary<string, string> mHashes = new Dictionary<string, string>();
		readonly Dictionary<string, string[]> mDependencies = new Dictionary<string, string[]>();

		internal static AssetBundleManifest Parse(byte[] data)
		{
			AssetBundleManifest manifest = new AssetBundleManifest();
			JObject json = JObject.Parse(System.Text.Encoding.UTF8.GetString(data).TrimStart('\uFEFF'));
			foreach (JObject b in json["bundles"])
			{
				string name = (string)b["name"];
				manifest.mHashes[name] = (string)b["hash"] ?? "";
				manifest.mDependencies[name] = b["dependencies"]?.Select(d => (string)d).ToArray() ?? new string[0];
			}
			return manifest;
		}

		public string[] GetAllAssetBundles() { return mHashes.Keys.ToArray(); }

		public Hash128 GetAssetBundleHash(string assetBundleName)
		{
			return mHashes.TryGetValue(assetBundleName, out string h) ? new Hash128(h) : default(Hash128);
		}

		public string[] GetDirectDependencies(string assetBundleName)
		{
			return mDependencies.TryGetValue(assetBundleName, out string[] d) ? d.ToArray() : new string[0];
		}

		/// <summary>Direct and indirect dependencies.</summary>
		public string[] GetAllDependencies(string assetBundleName)
		{
			List<string> all = new List<string>();
			Stack<string> todo = new Stack<string>(GetDirectDependencies(assetBundleName));
			while (todo.Count > 0)
			{
				string d = todo.Pop();
				if (d == assetBundleName || all.Contains(d))
					continue;
				all.Add(d);
				foreach (string dd in GetDirectDependencies(d))
					todo.Push(dd);
			}
			return all.ToArray();
		}
	}

	public class AssetBundleCreateRequest : AsyncOperation
	{
		public AssetBundle assetBundle { get; internal set; }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get { return allAssets.Length > 0 ? allAssets[0] : null; } }
		public Object[] allAssets { get; internal set; } = new Object[0];
	}

	public class AssetBundle : Object
	{
		static readonly List<AssetBundle> sLoaded = new List<AssetBundle>();
		readonly Dictionary<string, byte[]> mEntries = new Dictionary<string, byte[]>();

		internal static IEnumerable<string> LoadedScenePaths()
		{
			return sLoaded.SelectMany(b => b.GetAllScenePaths());
		}

		/// <summary>Reads a bundle (a zip of its assets); null when the data is no bundle.</summary>
		internal static AssetBundle FromBytes(byte[] data, string name)
		{
			try
			{
				AssetBundle bundle = new AssetBundle();
				bundle.name = name;
				using (ZipArchive zip = new ZipArchive(new MemoryStream(data), ZipArchiveMode.Read))
					foreach (ZipArchiveEntry entry in zip.Entries)
					{
						if (entry.FullName.EndsWith("/"))
							continue;
						using (MemoryStream ms = new MemoryStream())
						{
							entry.Open().CopyTo(ms);
							bundle.mEntries[entry.FullName] = ms.ToArray();
						}
					}
				// A second load of the same bundle is added beside the first here, whereas Unity
				// refuses it and gives null while the first stays loaded.
				sLoaded.Add(bundle);
				return bundle;
			}
			catch (InvalidDataException)
			{
				Debug.LogError("Failed to read data for the AssetBundle '" + name + "'.");
				return null;
			}
		}

		public static AssetBundleCreateRequest LoadFromFileAsync(string path)
		{
			// The request is done on return here, while Unity's finishes on a later frame.
			AssetBundleCreateRequest request = new AssetBundleCreateRequest { isDone = true, progress = 1f };
			if (File.Exists(path))
				request.assetBundle = FromBytes(File.ReadAllBytes(path), Path.GetFileName(path));
			else
				Debug.LogError("Unable to open archive file: " + path);
			return request;
		}

		public bool isStreamedSceneAssetBundle { get { return mEntries.Keys.Any(IsScene); } }

		static bool IsScene(string entry) { return entry.EndsWith(".unity", StringComparison.OrdinalIgnoreCase); }

		public string[] GetAllScenePaths() { return mEntries.Keys.Where(IsScene).ToArray(); }

		// An asset is found by its path, its file name, or its file name without extension, in any case.
		Object LoadAsset(string name, Type type)
		{
			foreach (var entry in mEntries)
			{
				if (IsScene(entry.Key))
					continue;
				string file = Path.GetFileName(entry.Key);
				if (string.Equals(entry.Key, name, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(file, name, StringComparison.OrdinalIgnoreCase)
					|| string.Equals(Path.GetFileNameWithoutExtension(file), name, StringComparison.OrdinalIgnoreCase))
				{
					Object asset = AssetFile.Make(file, entry.Value, type);
					if (asset != null)
						return asset;
				}
			}
			return null;
		}

		public AssetBundleRequest LoadAssetAsync(string name) { return LoadAssetAsync(name, typeof(Object)); }

		public AssetBundleRequest LoadAssetAsync<T>(string name) { return LoadAssetAsync(name, typeof(T)); }

		public AssetBundleRequest LoadAssetAsync(string name, Type type)
		{
			Object asset = LoadAsset(name, type);
			// The request is complete on return, unlike Unity, which loads the asset over later
			// frames.
			return new AssetBundleRequest { isDone = true, progress = 1f, allAssets = asset != null ? new[] { asset } : new Object[0] };
		}

		public AssetBundleRequest LoadAllAssetsAsync() { return LoadAllAssetsAsync(typeof(Object)); }

		public AssetBundleRequest LoadAllAssetsAsync(Type type)
		{
			Object[] assets = mEntries.Where(e => !IsScene(e.Key))
				.Select(e => AssetFile.Make(Path.GetFileName(e.Key), e.Value, type))
				.Where(a => a != null).ToArray();
			return new AssetBundleRequest { isDone = true, progress = 1f, allAssets = assets };
		}

		public void Unload(bool unloadAllLoadedObjects)
		{
			// The argument is ignored. Unity, given true, also destroys the objects loaded from
			// the bundle, which this stub leaves alone.
			sLoaded.Remove(this);
			mDestroyed = true;
		}
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }

		// As in the engine, a cached bundle is kept by the last part of its URL and its hash, so the same
		// bundle read from the server or from streaming assets is one cache entry.
		static string Folder(string url)
		{
			string file = url.Split('?')[0].TrimEnd('/');
			file = file.Substring(Math.Max(file.LastIndexOf('/'), file.LastIndexOf('\\')) + 1);
			return Path.Combine(Application.persistentDataPath, "UnityCache", file);
		}

		internal static string PathFor(string url, Hash128 hash)
		{
			return Path.Combine(Folder(url), hash.ToString() == "" ? "default" : hash.ToString());
		}

		public static bool IsVersionCached(string url, Hash128 hash) { return File.Exists(PathFor(url, hash)); }

		internal static void Store(string url, Hash128 hash, byte[] data)
		{
			Directory.CreateDirectory(Folder(url));
			File.WriteAllBytes(PathFor(url, hash), data);
		}
	}
}
