/*
 * A single entry point for asset bundles that survives scene loads. Init runs the assigned
 * Initializer. If that produces a manifest, Init builds one shared Holder of loaded bundles and
 * bundle info, plus a BundleDownloader and an AssetLoader that both use it. The query, request and
 * unload methods then forward to those three objects, so none of them may be called until Init has
 * finished with a manifest. Bundle requests go through the downloader, which fills the Holder.
 * Asset requests read bundles from the Holder, so a bundle must be loaded before assets are
 * requested from it.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;

namespace LorroNix.AssetBundles 
{
	public class AssetBundleManager : MonoBehaviour 
	{
		/// <summary>
		/// Set by the first instance to wake. Any later instance removes only its own component in
		/// Awake, and its GameObject stays.
		/// </summary>
		public static  AssetBundleManager sInstance;

		[SerializeField]
		private Initializer    _initializer;
		
		private BundleDownloader mBundleDownloader;
		private Holder           mHolder;
		private AssetLoader      mAssetLoader;

		/// <summary>
		/// True only after Init received a manifest, because Init is the only place mHolder is
		/// assigned.
		/// </summary>
		public bool isInitialised      { get { return mHolder != null; } }
		public Initializer initializer { get { return _initializer; } set { _initializer = value;} }

		private void Awake()
		{
			if (sInstance == null) 
			{
				sInstance = this;
				DontDestroyOnLoad(gameObject); //keep alive
			}
			else
				UnityEngine.Object.Destroy (this);
		}

		// Use this for initialization
		void Start () 
        {
		}


		/// <summary>
		/// The initializer is configured before its sequence starts as a separate coroutine. This
		/// coroutine then yields the initializer object itself. With no manifest, all three helper
		/// fields stay null.
		/// </summary>
		public IEnumerator Init(string path,bool flag=false) 
        {
            initializer.platformAgnosticBundleUrl = path;
            initializer.fallbackManifestFromStreamingAssets = flag;
            initializer.manager = this;
            StartCoroutine(initializer.StartInitSequence());
		    yield return initializer;
			if (initializer.manifest == null)
				yield break;

			mHolder = new Holder (initializer.manifest, initializer.bundleInfos);
			mBundleDownloader = new BundleDownloader(this, mHolder, initializer.serverBundleUrlBase, initializer.streamingAssetsBundlePathBase) { maxParallelDownloads = initializer.maxParallelDownloads };
			mAssetLoader      = new AssetLoader(this, mHolder) { maxParallelLoads = initializer.maxParallelLoads };
		}


		public BundleInfo GetBundleInfo(string bundleName_) 
        {
			return mHolder.GetBundleInfo (bundleName_);
		}


		public bool IsBundleValid(string bundleName_) 
        {
			return mHolder.IsBundleValid (bundleName_);
		}


		public bool IsBundleCached(string bundleName_) 
        {
			return mHolder.IsBundleCached (bundleName_);
		}


		/// <summary>
		/// With dependencies, every bundle the manifest lists for this one must also be loaded. For
		/// example, if A depends on B and C and C is not loaded, the result is false even when A is
		/// loaded.
		/// </summary>
		public bool IsBundleLoaded(string bundleName_, bool withDependancies=true) 
        {
			if (!mHolder.IsBundleLoaded (bundleName_))
				return false;
			if (withDependancies) 
            {
				string[] dependancies = mHolder.GetAllDependancies (bundleName_);
				foreach(string name in dependancies) 
					if (!mHolder.IsBundleLoaded (name))
						return false;
			}
			
            return true;
		}


		public BundleRequest StartNewBundleRequest(string bundleName_) 
        {
			BundleRequest request = new BundleRequest (bundleName_);
			ProcessBundleRequest (request);
			return request;
		}


		public void ProcessBundleRequest(BundleRequest bundleRequest_) 
        {
			mBundleDownloader.ProcessBundleRequest (bundleRequest_);
		}


		public string GetSceneName(string bundleName_) 
        {
			string[] sceneNames = GetSceneNames (bundleName_);
			if (sceneNames == null || sceneNames.Length == 0)
				return null;
			return sceneNames [0];
		}


		/// <summary>
		/// Returns null when the bundle is not loaded or holds no scenes. Otherwise scene paths are
		/// reduced to bare names, e.g. Assets/Scenes/Level1.unity gives Level1.
		/// </summary>
		public string[] GetSceneNames(string bundleName_) 
        {
			AssetBundle bundle = mHolder.GetBundle (bundleName_);
			if (bundle == null || !bundle.isStreamedSceneAssetBundle)
				return null;
			string[] scenePaths = bundle.GetAllScenePaths();
			string[] sceneNames = new string[scenePaths.Length];
			for(int i = 0; i < scenePaths.Length; i++) 
				sceneNames [i] = Path.GetFileNameWithoutExtension (scenePaths [i]);
			return sceneNames;
		}


		/// <summary>
		/// Processing starts before the caller gets the request back, with no callback attached, so
		/// results are read from the returned request. For a scene bundle the callback is checked
		/// at once, while it is still null.
		/// </summary>
		public AssetRequest StartNewAssetRequest(string assetName_, Type type_, string bundleName_) 
        {
			AssetRequest request = new AssetRequest (assetName_, type_, bundleName_, null);
			ProcessAssetRequest (request);
			return request;
		}


		public void ProcessAssetRequest(AssetRequest assetRequest_) 
        {
			mAssetLoader.ProcessAssetsRequest (assetRequest_);
		}


		public void UnloadBundle(string bundleName_, bool unloadAllLoadedObjects_=true, bool unloadDependencyBundles_=true) 
        {
			mHolder.UnloadBundle (bundleName_, unloadAllLoadedObjects_, unloadDependencyBundles_);
		}
	}
}
