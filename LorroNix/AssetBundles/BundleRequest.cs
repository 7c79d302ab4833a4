/*
 * A request for one bundle that groups the sub-requests the downloader attaches, one per
 * dependency and one for the bundle itself. It reports their combined size, progress, error and
 * load state through the inherited members.
 */
using System;
using System.Collections.Generic;

namespace LorroNix.AssetBundles
{
	public class BundleRequest : BundleSubRequest 
	{
		private List<BundleSubRequest> mSubRequests;

		public delegate void OnBundleRequestComplete(BundleRequest bundleRequest_);
		public OnBundleRequestComplete onBundleRequestComplete;

		public BundleRequest(string assetBundleName_, OnBundleRequestComplete onBundleRequestComplete_=null) : base(assetBundleName_)
		{
			onBundleRequestComplete = onBundleRequestComplete_;
			withDependencies = true;
			mSubRequests = new List<BundleSubRequest> ();
		}

		/// <summary>
		/// Defaults to true. When false, only the named bundle is queued.
		/// </summary>
		public bool withDependencies { get; set; }
		/// <summary>
		/// True when any attached sub-request needed a download at the time it was created.
		/// </summary>
		public override bool downloadNeeded { 
			get 
            { 
				foreach (BundleSubRequest sr in mSubRequests) 
                { 
					if (sr.downloadNeeded)
						return true;
				}
				return false;
			} 
		}
		public override ulong downloadSize 
        { 
			get 
            { 
				ulong size = 0;
				foreach (BundleSubRequest sr in mSubRequests) 
                {
					if (sr.downloadNeeded)
						size += sr.downloadSize;
				}
				return size;
			} 
		}
		public override ulong downloadedBytes 
        { 
			get 
            { 
				ulong downloaded = 0;
				foreach (BundleSubRequest sr in mSubRequests) 
                {
					if (sr.downloadNeeded)
						downloaded += sr.downloadedBytes;
				}
				return downloaded;
			} 
		}
		/// <summary>
		/// Averages only the sub-requests that need a download, e.g. two at 0.5 and 1.0 give 0.75,
		/// so bundles that were already cached do not lower the value.
		/// </summary>
		public override float downloadProgress 
        { 
			get 
            { 
				float progress = 0.0f;
				int downloaded = 0;
				foreach (BundleSubRequest sr in mSubRequests) 
                {
					if (sr.downloadNeeded)
					{
						progress += sr.downloadProgress;
						downloaded++;
					}
				}
				return progress/(float)downloaded;
			} 
		}
		/// <summary>
		/// Reports the error of the first failing sub-request in attach order, where dependencies
		/// come before the bundle.
		/// </summary>
		public override RequestError requestError 
        { 
			get 
            { 
				foreach (BundleSubRequest sr in mSubRequests) 
                {
					if (sr.requestError != RequestError.NoError)
						return sr.requestError;
				}
				return RequestError.NoError;
			}
		}
		
        /// <summary>
        /// True only when every attached sub-request is loaded, and also when none is attached.
        /// </summary>
        public override bool isBundleLoaded 
        { 
			get 
            { 
				foreach (BundleSubRequest sr in mSubRequests) 
                { 
					if (!sr.isBundleLoaded)
						return false;
				} 
				return true; 
			} 
		}

		internal void AddSubRequest(BundleSubRequest subRequest_) 
        {
			mSubRequests.Add (subRequest_);
		}


		/// <summary>
		/// A sub-request counts as failed only if it is unloaded and has an error. With none failed
		/// the callback runs, and because this runs once per finished sub-request, one request can
		/// see its callback several times.
		/// </summary>
		internal void SubRequestFinished(BundleSubRequest subRequest_) 
        {
			if (!mSubRequests.Contains (subRequest_))
				return;

			bool success = true;
			foreach(BundleSubRequest sr in mSubRequests) 
            {
				if (!sr.isBundleLoaded && sr.requestError != RequestError.NoError) 
                {
					success = false;
					break;
				}
			}
			if (success && onBundleRequestComplete != null)
				onBundleRequestComplete (this);
		}
	}
}
