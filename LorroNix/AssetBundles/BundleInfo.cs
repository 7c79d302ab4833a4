/*
 * A per-bundle record from the manifest: the hash for cache lookups, the cached and loaded flags
 * kept by Holder, and the download size.
 */
using UnityEngine;

namespace LorroNix.AssetBundles
{
	public class BundleInfo 
	{
		internal BundleInfo(string bundleName_, Hash128 hash_) 
        {
			name = bundleName_;
			hash = hash_;
			isCached = false;
			downloadSize = 0;
		}
			
		public string name { get; internal set; }
		public Hash128 hash { get; internal set; }
		public bool isCached { get; internal set; }
		public bool isLoaded { get; internal set; }
		public ulong downloadSize { get; internal set; }
		/// <summary>
		/// Decimal units, e.g. 2,500,000 bytes give 2.5 MB and 2500 KB.
		/// </summary>
		public float downloadSizeInMb { get { return (float)downloadSize/1000000.0f; } }
		public float downloadSizeInKb { get { return (float)downloadSize/1000.0f; } }
	}
}
