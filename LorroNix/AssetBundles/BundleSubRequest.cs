/*
 * Download state for a single bundle, shared by every bundle request that needs it. Its progress
 * members read the live web request from the downloader that was set when it was created.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace LorroNix.AssetBundles
{
	public class BundleSubRequest : Request 
	{
		private BundleDownloader mDownloader;

		internal BundleSubRequest(string bundleName_) : base(bundleName_) 
        {
			downloadMode = DownloadMode.Always;
			downloadRetryCount = 5;
			downloadRetryDelay = 5000;
		}

		public DownloadMode downloadMode { get; set; }

		public bool preferStreamingAsset { get; set; }

		public int downloadRetryCount { get; set; }

		public int downloadRetryDelay { get; set; }

		public virtual bool downloadNeeded { get; internal set; }

		public virtual ulong downloadSize { get; internal set; }

		/// <summary>
		/// Returns 0 when no download was needed and the full size once the bundle is loaded.
		/// Otherwise it returns the bytes of the running web request, or 0 between stages when none
		/// is running.
		/// </summary>
		public virtual ulong downloadedBytes 
        { 
			get 
            { 
				if (!downloadNeeded)
					return 0;
				if (isBundleLoaded)
					return downloadSize;
				UnityWebRequest uwr = mDownloader.GetActiveDownload (bundleName);
				if (uwr == null)
					return 0;	
				return uwr.downloadedBytes;
			} 
		}
		
        public virtual float downloadProgress 
        { 
			get 
            { 
				if (!downloadNeeded)
					return 0.0f;
				if (isBundleLoaded)
					return 1.0f;
				UnityWebRequest uwr = mDownloader.GetActiveDownload (bundleName);
				if (uwr == null)
					return 0.0f;
				return uwr.downloadProgress;
			} 
		}
		
		public virtual bool isBundleLoaded { get; internal set; }

		internal BundleDownloader downloader { set { mDownloader = value; } }
		/// <summary>
		/// Done on failure as well as on load, and the download stages check this before trying the
		/// next source.
		/// </summary>
		public override bool isDone { get { return requestError != RequestError.NoError || isBundleLoaded; } }
	}
}
