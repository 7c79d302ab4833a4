/*
 * A shared store of bundle state: the manifest for dependency lists, info records by name, and
 * loaded AssetBundle objects by name. The downloader adds bundles here and the loader and manager
 * read them. Unloading removes bundles but keeps any dependency that another loaded bundle still
 * uses.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LorroNix.AssetBundles
{
	internal class Holder 
	{
		private AssetBundleManifest mManifest;
		private Dictionary<string, AssetBundle> mLoadedAssetBundles;
		private Dictionary<string, BundleInfo> mBundleInfos;


		internal Holder(AssetBundleManifest manifest_, Dictionary<string,BundleInfo> bundleInfos_) 
        {
			mManifest = manifest_;
			mBundleInfos = bundleInfos_;
			mLoadedAssetBundles = new Dictionary<string, AssetBundle> ();
		}


		internal void AddBundle(string bundleName_, AssetBundle bundle_) 
        {
			// Dictionary.Add throws if the name is already loaded. The info record is marked
			// cached as well as loaded.
			mLoadedAssetBundles.Add (bundleName_,bundle_);
			GetBundleInfo (bundleName_).isCached = true;
			GetBundleInfo (bundleName_).isLoaded = true;
		}


		internal string[] GetAllDependancies(string bundleName_)
        {
			return mManifest.GetAllDependencies (bundleName_);
		}


		internal AssetBundle GetBundle(string bundleName_) 
        {
			AssetBundle bundle = null;
			mLoadedAssetBundles.TryGetValue (bundleName_, out bundle);
			return bundle;
		}


		/// <summary>
		/// Null for a name not in the bundle infos. IsBundleCached and IsBundleLoaded dereference
		/// this result, so they need a name for which IsBundleValid is true.
		/// </summary>
		internal BundleInfo GetBundleInfo(string bundleName_) 
        {
			BundleInfo info = null;
			mBundleInfos.TryGetValue (bundleName_, out info);
			return info;
		}


		internal bool IsBundleValid(string bundleName_) 
        {
			return mBundleInfos.ContainsKey (bundleName_);
		}


		internal bool IsBundleCached(string bundleName_) 
        {
			return GetBundleInfo (bundleName_).isCached;
		}


		internal bool IsBundleLoaded(string bundleName_) 
        {
			return GetBundleInfo (bundleName_).isLoaded;
		}


		internal void UnloadBundle(string bundleName_, bool unloadAllLoadedObjects_, bool unloadDependencyBundles_) 
        {
			// The target is removed first, so KeepBundleLoaded no longer counts it as a user of
			// its dependencies.
			UnloadBundle (bundleName_, unloadAllLoadedObjects_);
			if (unloadDependencyBundles_)
				UnloadDependencyBundles (bundleName_, unloadAllLoadedObjects_);
				
		}

		private void UnloadDependencyBundles(string bundleName_, bool unloadAllLoadedObjects_) 
        {
			string[] dependancies = mManifest.GetAllDependencies (bundleName_);
			foreach(string name in dependancies) 
            {
				if (!KeepBundleLoaded (name))
					UnloadBundle (name, unloadAllLoadedObjects_);
			}
		}


		/// <summary>
		/// True if any still-loaded bundle lists this one as a dependency. For example, if A and B
		/// both need C, unloading A leaves C loaded while B remains.
		/// </summary>
		private bool KeepBundleLoaded(string bundleName_) 
        {
			foreach(KeyValuePair<string,AssetBundle> pair in mLoadedAssetBundles) 
            {
				string[] names = mManifest.GetAllDependencies (pair.Key);
				foreach (string name in names) 
                {
					if (name == bundleName_)
						return true;
				}
			}
			return false;
		}


		private void UnloadBundle(string bundleName_, bool unloadAllLoadedObjects_) 
        {
			if (mLoadedAssetBundles.ContainsKey (bundleName_)) 
            {
				mLoadedAssetBundles [bundleName_].Unload (unloadAllLoadedObjects_);
				mLoadedAssetBundles.Remove (bundleName_);
				// isCached is left true, so a later request for this bundle takes the cache path.
				GetBundleInfo (bundleName_).isLoaded = false;
			}
		}
	}
}
