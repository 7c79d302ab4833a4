/*
 * Finds, loads and catalogs the asset bundle manifest, and serves as the yield instruction callers
 * wait on until that work ends. StartInitSequence runs on the manager's coroutines, so manager
 * must be set before it starts. It builds the server URL and local paths, waits for Unity's cache,
 * and tries the remote manifest when the device is reachable. It then falls back to a previously
 * downloaded copy or the StreamingAssets copy. Once a manifest loads, it records each bundle's
 * hash, cache state and, for uncached bundles, download size. If no manifest is found,
 * requestError ends the wait.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

namespace LorroNix.AssetBundles
{
	/// <summary>
	/// Yield instruction that keeps a caller waiting until the manifest is loaded and, when
	/// waitForBundleInfoFetch is set, until bundle sizes are fetched, or until it fails.
	/// </summary>
	[System.Serializable]
	public class Initializer : CustomYieldInstruction
	{
		internal AssetBundleManifest manifest { get; private set; }
		internal Dictionary<string, BundleInfo> bundleInfos { get; private set; }
		internal string serverBundleUrlBase { get; private set; }
		internal string streamingAssetsBundlePathBase { get; private set; }

		[SerializeField] private string _platformAgnosticBundleUrl;
		public string platformAgnosticBundleUrl { get => _platformAgnosticBundleUrl; set => _platformAgnosticBundleUrl = value; }

		[SerializeField] private string _StreamingAssetsSubfolder = "Bundles";
		public string streamingAssetsSubfolder { get => _StreamingAssetsSubfolder; set => _StreamingAssetsSubfolder = value; }

		[SerializeField] private bool _fallbackManifestFromStreamingAssets;
		public bool fallbackManifestFromStreamingAssets { get => _fallbackManifestFromStreamingAssets; set => _fallbackManifestFromStreamingAssets = value; }

		[SerializeField] private bool _waitForBundleInfoFetch;
		public bool waitForBundleInfoFetch { get => _waitForBundleInfoFetch; set => _waitForBundleInfoFetch = value; }

		[SerializeField] private int _maxParallelDownloads = 1;
		public int maxParallelDownloads { get => _maxParallelDownloads; set => _maxParallelDownloads = value; }

		[SerializeField] private int _maxParallelLoads = 3;
		public int maxParallelLoads { get => _maxParallelLoads; set => _maxParallelLoads = value; }

		public bool manifestLoaded { get => manifest != null; }
		public bool bundleInfoFetched { get; private set; }
		public virtual RequestError requestError { get; internal set; }

		internal AssetBundleManager manager { get; set; }

		string mManifestDownloadPath;
		string mManifestServerUrl;
		string mManifestStreamingAssetPath;

		/// <summary>
		/// Any error ends the wait at once. Otherwise a loaded manifest is enough unless
		/// waitForBundleInfoFetch also demands the size pass.
		/// </summary>
		public bool isDone { get => requestError != RequestError.NoError || manifestLoaded && (waitForBundleInfoFetch ? bundleInfoFetched : true); }
		public override bool keepWaiting => !isDone;

		internal IEnumerator StartInitSequence()
		{
			ConstructBase();

			yield return manager.StartCoroutine(PrepairCache());
			
			// Without reachability the remote step is skipped entirely, and loading falls through
			// to the local copies below.
			if (Application.internetReachability != NetworkReachability.NotReachable)
			{
				yield return manager.StartCoroutine(LoadRemoteManifest());
			}
			if (!manifestLoaded)
			{
				// With this flag set, the saved download is never tried and StreamingAssets is the
				// only fallback. Without it, the saved copy is tried first and StreamingAssets
				// second.
				if (fallbackManifestFromStreamingAssets)
				{
					yield return manager.StartCoroutine(LoadStreamingAssetManifest());
				}
				else
				{
					yield return manager.StartCoroutine(LoadDownloadedManifest());

					if (!manifestLoaded)
					{
						yield return manager.StartCoroutine(LoadStreamingAssetManifest());
					}
				}
			}
			// NoManifest makes isDone true, so waiting callers resume and see the error instead of
			// hanging.
			if (!manifestLoaded)
			{
				requestError = RequestError.NoManifest;
				yield break;
			}
			FillBundleCachingInfos();
			yield return manager.StartCoroutine(FillBundleSizeInfos());
		}

		void ConstructBase()
		{
			// Construct this so we don't need the manifest for finding the path.
			serverBundleUrlBase = platformAgnosticBundleUrl;
			// The slash is added only when missing, so "base/bundles" and "base/bundles/" both
			// give "base/bundles/WindowsPlayer" on that platform. The manifest URL then becomes
			// "base/bundles/WindowsPlayer/WindowsPlayer".
			if (!serverBundleUrlBase.EndsWith("/", System.StringComparison.Ordinal))
				serverBundleUrlBase += "/";
			serverBundleUrlBase += GetPlatformName();
			mManifestServerUrl = serverBundleUrlBase + "/" + GetPlatformName();
			mManifestDownloadPath = Path.Combine(Application.persistentDataPath, typeof(AssetBundleManifest).Name);
			streamingAssetsBundlePathBase = Path.Combine(Application.streamingAssetsPath, streamingAssetsSubfolder);
			mManifestStreamingAssetPath = Path.Combine(streamingAssetsBundlePathBase, GetPlatformName());
			if (fallbackManifestFromStreamingAssets)
			{
				streamingAssetsBundlePathBase = Path.Combine(Application.streamingAssetsPath, streamingAssetsSubfolder);
				Debug.LogError("ConstructBase:" + mManifestStreamingAssetPath);
			}
		}

		IEnumerator PrepairCache()
		{
			// Unity's cache must be ready before FillBundleCachingInfos queries it with
			// IsVersionCached.
			while (!Caching.ready)
			{
				yield return new WaitForEndOfFrame();
			}
		}

		string GetPlatformName()
		{
			return Application.platform.ToString();
		}

		IEnumerator LoadRemoteManifest()
		{
			yield return manager.StartCoroutine(DownloadManifest(mManifestServerUrl));
		}

		IEnumerator LoadStreamingAssetManifest()
		{
			Debug.LogError("LoadStreamingAssetManifest:" + mManifestStreamingAssetPath);
			yield return LoadManifest(mManifestStreamingAssetPath);
			Debug.LogError("LoadStreamingAssetManifest done");
		}

		IEnumerator LoadDownloadedManifest()
		{
			yield return LoadManifest(mManifestDownloadPath);
		}

		IEnumerator DownloadManifest(string url_, bool save_ = true)
		{
			// When saving, the raw bytes are written to persistent storage and loaded back from
			// there, so a later offline start can use LoadDownloadedManifest. Otherwise the bundle
			// is read straight from the web response and nothing is saved. On a network or HTTP
			// error either branch stops with manifest still null, which lets StartInitSequence
			// fall back.
			if (save_)
			{
				using (UnityWebRequest uwr = UnityWebRequest.Get(url_))
				{
					yield return uwr.SendWebRequest();
					if (uwr.isNetworkError || uwr.isHttpError)
						yield break;
					SaveManifestLocally(uwr.downloadHandler.data);
				}

				yield return manager.StartCoroutine(LoadManifest(mManifestDownloadPath));
			}
			else
			{
				using (UnityWebRequest uwrAB = UnityWebRequestAssetBundle.GetAssetBundle(url_))
				{
					yield return uwrAB.SendWebRequest();
					if (uwrAB.isNetworkError || uwrAB.isHttpError)
						yield break;

					var bundle = DownloadHandlerAssetBundle.GetContent(uwrAB);
					yield return manager.StartCoroutine(LoadManifestAsset(bundle));
				}
			}
		}

		IEnumerator LoadManifest(string path_)
		{
			{
				// If no file exists at the path, assetBundle comes back null, and
				// LoadManifestAsset then leaves manifest unset.
				var createRequest = AssetBundle.LoadFromFileAsync(path_);
				yield return createRequest;
				var bundle = createRequest.assetBundle;

				yield return manager.StartCoroutine(LoadManifestAsset(bundle));
			}
		}

		IEnumerator LoadManifestAsset(AssetBundle bundle_)
		{
			if (bundle_ == null)
				yield break;
			// The manifest asset is looked up by its type name, "AssetBundleManifest".
			var request = bundle_.LoadAssetAsync<AssetBundleManifest>(typeof(AssetBundleManifest).Name);
			yield return request;
			manifest = request.asset as AssetBundleManifest;
			Debug.LogError("manifest:" + manifest.GetAllAssetBundles()[0]);
			// Passing false frees the bundle's data but keeps the loaded manifest object usable.
			bundle_.Unload(false);
		}

		void SaveManifestLocally(byte[] manifestBundle_)
		{
			File.WriteAllBytes(mManifestDownloadPath, manifestBundle_);
		}

		void FillBundleCachingInfos()
		{
			bundleInfos = new Dictionary<string, BundleInfo>();
			var bundleNames = manifest.GetAllAssetBundles();
			foreach (var bundleName in bundleNames)
			{
				var info = new BundleInfo(bundleName, manifest.GetAssetBundleHash(bundleName));
				// The cache check uses the same server URL and manifest hash a download of the
				// bundle would use. A bundle counts as cached only when that exact version is
				// stored.
				string bundlePath = serverBundleUrlBase + "/" + bundleName;
				info.isCached = Caching.IsVersionCached(bundlePath, info.hash);
				bundleInfos.Add(bundleName, info);
			}
		}

		IEnumerator FillBundleSizeInfos()
		{
			foreach (var info in bundleInfos.Values)
			{
				// Cached bundles get no HEAD request, so their downloadSize is never filled here.
				if (!info.isCached)
				{
					string path = serverBundleUrlBase + "/" + info.name;
					using (UnityWebRequest uwr = UnityWebRequest.Head(path))
					{
						yield return uwr.SendWebRequest();
						// A failed HEAD request, or one answered without a length, leaves that
						// bundle's size unset but does not stop the loop, so bundleInfoFetched is
						// still set.
						ulong size;
						if (!uwr.isNetworkError && !uwr.isHttpError && ulong.TryParse(uwr.GetResponseHeader("Content-Length"), out size))
						{
							info.downloadSize = size;
						}
					}
				}
			}
			bundleInfoFetched = true;
		}
	}
}
