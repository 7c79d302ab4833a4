/*
 * Turns bundle requests into per-bundle sub-requests and shares one sub-request per bundle name
 * among all requests that need it. It runs at most maxParallelDownloads of them as coroutines on
 * the manager. Each sub-request tries three sources in order: the engine cache for a cached
 * bundle, then the streaming assets copy if preferred, then the server if the download mode and
 * network allow. It stops at the first stage that loads the bundle or sets an error. Loaded
 * bundles go into the shared Holder, and live web requests are kept by name so sub-requests can
 * report progress. Each finished sub-request notifies every bundle request and starts the next
 * queued one.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine.Networking;
using UnityEngine;

namespace LorroNix.AssetBundles 
{
	internal class BundleDownloader 
	{
		public delegate void DownloadStarted(string bundleName_, UnityWebRequestAsyncOperation uwr_, float size_, int filesInQueue_);
		public delegate void DownloadFinished();

		public event DownloadStarted DownloadStart;
		public event DownloadFinished DownloadFinish;
			 
		private AssetBundleManager mManager;
		private Holder mHolder;

		/// <summary>
		/// Every bundle request ever processed. Each one is told about every finished sub-request
		/// and ignores those it does not hold.
		/// </summary>
		private List<BundleRequest> mBundleRequests       = new List<BundleRequest>();
		/// <summary>
		/// Queued sub-requests not yet started, while mActiveSubRequests holds those whose
		/// coroutine is running. Both lists are searched when a bundle is shared.
		/// </summary>
		private List<BundleSubRequest> mSubRequests        = new List<BundleSubRequest>();
		private List<BundleSubRequest> mActiveSubRequests  = new List<BundleSubRequest>();
        /// <summary>
        /// Web requests in flight, keyed by bundle name, read by GetActiveDownload for progress. An
        /// entry exists only while a streaming or server request is running.
        /// </summary>
        private Dictionary<string,UnityWebRequest> mOngoingDownloads = new Dictionary<string,UnityWebRequest>();
		private string mServerBundleUrlBase;
		private int mCurrentOccupancy;
		private string mStreamingAssetsBundlePathBase;

		internal int maxParallelDownloads   { get; set; }

		public BundleDownloader(AssetBundleManager manager_, Holder holder_, string serverBundleUrlBase_, string streamingAssetsBundlePathBase_) 
        {
			mManager = manager_;
			mHolder = holder_;
			mServerBundleUrlBase = serverBundleUrlBase_;
			mStreamingAssetsBundlePathBase = streamingAssetsBundlePathBase_;
			Debug.LogError ("mStreamingAssetsBundlePathBase:" + mStreamingAssetsBundlePathBase);
		}

		
		internal void ProcessBundleRequest(BundleRequest bundleRequest_) 
        {
			bool added = false;
			mBundleRequests.Add (bundleRequest_);
			// Dependencies are added before the bundle itself, so at equal priority they are
			// picked first.
			if (bundleRequest_.withDependencies) 
            {
				string[] dependancies = mHolder.GetAllDependancies (bundleRequest_.bundleName);
				foreach(string depName in dependancies) 
					if (AddRequestIfNeeded (depName, bundleRequest_))
						added = true;
			}
			if (AddRequestIfNeeded (bundleRequest_.bundleName, bundleRequest_))
				added = true;
			// Only one download starts per call. The rest of the queue starts as running ones
			// finish in SubRequestComplete.
			if (added && mCurrentOccupancy < maxParallelDownloads) 
				CarryOneRequest (PickNextRequest ());
		}


		/// <summary>
		/// A bundle already queued or downloading is shared, and its settings are raised to the
		/// strongest of all requesters, e.g. WiFiOnly becomes Always if a later request asks for
		/// Always.
		/// </summary>
		private bool AddRequestIfNeeded(string bundleName_, BundleRequest originalBundleRequest_) 
        {
			BundleSubRequest storedSubRequest = null;
			foreach(BundleSubRequest subRequest in mSubRequests.Concat (mActiveSubRequests)) 
            {
				if (subRequest.bundleName == bundleName_)
				{
					if (subRequest.downloadMode > originalBundleRequest_.downloadMode)
						subRequest.downloadMode = originalBundleRequest_.downloadMode;
					if (!subRequest.preferStreamingAsset && originalBundleRequest_.preferStreamingAsset)
						subRequest.preferStreamingAsset = true;
					if (subRequest.queuePriority < originalBundleRequest_.queuePriority)
						subRequest.queuePriority = originalBundleRequest_.queuePriority;
					if (subRequest.threadPriority < originalBundleRequest_.threadPriority)
						subRequest.threadPriority = originalBundleRequest_.threadPriority;
					storedSubRequest = subRequest;
				}
			}
			if (storedSubRequest != null) 
            {
				originalBundleRequest_.AddSubRequest (storedSubRequest);
				return false;
			}
			// downloadNeeded is fixed from the cache state at creation, and BundleRequest uses it
			// to sum size and progress.
			BundleSubRequest newSubRequest = new BundleSubRequest (bundleName_) 
            {
				downloadMode = originalBundleRequest_.downloadMode,
				preferStreamingAsset = originalBundleRequest_.preferStreamingAsset,
				isBundleLoaded = mHolder.IsBundleLoaded (bundleName_),
				downloadSize = mHolder.GetBundleInfo (bundleName_).downloadSize,
				downloadNeeded = !mHolder.IsBundleCached (bundleName_),
				queuePriority = originalBundleRequest_.queuePriority,
				threadPriority = originalBundleRequest_.threadPriority,
				downloader = this
			};
			originalBundleRequest_.AddSubRequest (newSubRequest);
			// A bundle that is already loaded still joins the request, so the aggregate state sees
			// it, but it is never queued.
			if (newSubRequest.isBundleLoaded)
				return false;

			mSubRequests.Add (newSubRequest);
			return true;
		}


		private BundleSubRequest PickNextRequest() 
        {
			if (mSubRequests.Count == 0)
            {
			    if (DownloadFinish != null)
				    DownloadFinish();
				return null;
			}
			
            // Highest queuePriority goes first. Ties keep queue order because OrderByDescending is
            // stable.
            BundleSubRequest req = mSubRequests.OrderByDescending (x => (int)x.queuePriority).ToList() [0];
			mSubRequests.Remove (req);
			return req;
		}


		private void CarryOneRequest(BundleSubRequest subRequest_)
        {
			if (subRequest_ == null)
				return;
			
            mCurrentOccupancy++;
			mActiveSubRequests.Add (subRequest_);
			UpdateThreadPriority (subRequest_.threadPriority);
			mManager.StartCoroutine (Download (subRequest_));
		}


		private void UpdateThreadPriority(ThreadPriority threadPriority_) 
        {
			Application.backgroundLoadingPriority = threadPriority_;
		}


		private IEnumerator Download(BundleSubRequest subRequest_) 
        {
			// The bundle may have been loaded by another request since it was queued.
			if (mHolder.IsBundleLoaded (subRequest_.bundleName))
            {
				subRequest_.isBundleLoaded = true;
				SubRequestComplete (subRequest_);
				yield break;
			}
			
            // The server URL, used both for the cache lookup and for the server download.
            string path = mServerBundleUrlBase + "/" + subRequest_.bundleName;
			BundleInfo info = mHolder.GetBundleInfo (subRequest_.bundleName);

			if (info.isCached)
            {
				// With the manifest hash, a matching cached version is served from the engine
				// cache. A CRC of 0 skips the checksum check. A failure here sets an error, which
				// makes isDone true and skips the streaming and server stages.
				using (UnityWebRequest uwrCached = UnityWebRequest.GetAssetBundle (path, info.hash, 0))
                {
					yield return uwrCached.SendWebRequest ();		
					if (uwrCached.isNetworkError || uwrCached.isHttpError)
                    {
						Debug.Log (uwrCached.error);
						subRequest_.requestError = RequestError.NetworkOrHTTPError;
					}
                    
					else 
                    {
						mHolder.AddBundle (subRequest_.bundleName, DownloadHandlerAssetBundle.GetContent (uwrCached));
						subRequest_.isBundleLoaded = true;
					}
				}
			}
			// isDone is true once the bundle is loaded or an error is set, so each later stage
			// runs only if no earlier stage did either.
			if (!subRequest_.isDone && subRequest_.preferStreamingAsset)
            {
				Debug.LogError ("mStreamingAssetsBundlePathBase:" + mStreamingAssetsBundlePathBase + ":" + subRequest_.bundleName);
				string streamingAssetPath = Path.Combine (mStreamingAssetsBundlePathBase, subRequest_.bundleName);

				using (UnityWebRequest uwrStreaming = UnityWebRequest.GetAssetBundle(streamingAssetPath, info.hash, 0))
                {
					UnityWebRequestAsyncOperation asyncOp = uwrStreaming.SendWebRequest();
					
                    // Registered right after sending, so progress can be read while the loop below
                    // waits frame by frame.
                    mOngoingDownloads.Add (subRequest_.bundleName, uwrStreaming);
					if (DownloadStart != null)
						DownloadStart (subRequest_.bundleName, asyncOp, info.downloadSizeInMb,mSubRequests.Count);
					while(!asyncOp.isDone)
						yield return null;

					// A streaming assets failure sets no error, which leaves the server stage as a
					// fallback.
					if (!(uwrStreaming.isNetworkError || uwrStreaming.isHttpError)) 
                    {
						mHolder.AddBundle (subRequest_.bundleName, DownloadHandlerAssetBundle.GetContent (uwrStreaming));
						subRequest_.isBundleLoaded = true;
					}
					mOngoingDownloads.Remove (subRequest_.bundleName);
				}
			}

			if (!subRequest_.isDone && CanDownload(subRequest_)) 
            {
				using (UnityWebRequest uwrRemote = UnityWebRequest.GetAssetBundle (path, info.hash, 0))
                {
					UnityWebRequestAsyncOperation asyncOp = uwrRemote.SendWebRequest();
					mOngoingDownloads.Add (subRequest_.bundleName, uwrRemote);
					if (DownloadStart != null)
						DownloadStart (subRequest_.bundleName, asyncOp, info.downloadSizeInMb, mSubRequests.Count);
					while(!asyncOp.isDone)
						yield return null;
					
                    if (uwrRemote.isNetworkError || uwrRemote.isHttpError)
						subRequest_.requestError = RequestError.NetworkOrHTTPError;
					else 
                    {
						mHolder.AddBundle (subRequest_.bundleName, DownloadHandlerAssetBundle.GetContent (uwrRemote));
						subRequest_.isBundleLoaded = true;
					}
					mOngoingDownloads.Remove (subRequest_.bundleName);
				}
			}
			// Every way out of the coroutine calls this, so the occupancy slot and the active-list
			// entry are released.
			SubRequestComplete (subRequest_);
		}
			

		private bool CanDownload(BundleSubRequest subRequest_) 
        {
			// Never refuses the download without setting an error. The other refusals record why,
			// e.g. WiFiOnly on a carrier network sets NoWifi.
			if (subRequest_.downloadMode == DownloadMode.Never)
				return false;
			if (Application.internetReachability == NetworkReachability.NotReachable) 
            {
				subRequest_.requestError = RequestError.NoInternet;
				return false;
			}
			if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork && subRequest_.downloadMode == DownloadMode.WiFiOnly) 
            {
				subRequest_.requestError = RequestError.NoWifi;
				return false;
			}
			return true;
		}


		private void SubRequestComplete(BundleSubRequest subRequest_) 
        {
			mCurrentOccupancy--;
			mActiveSubRequests.Remove (subRequest_);
			UpdateThreadPriority(ThreadPriority.Normal);

			// A shared sub-request notifies every request that holds it. SubRequestFinished
			// ignores sub-requests it does not hold.
			foreach (BundleRequest req in mBundleRequests)
				req.SubRequestFinished (subRequest_);
			if (mSubRequests.Count == 0)
				return;
			CarryOneRequest (PickNextRequest ());
		}


		/// <summary>
		/// Null when no streaming or server request for that bundle is running, including between
		/// stages.
		/// </summary>
		public UnityWebRequest GetActiveDownload(string bundleName_) 
        {
			UnityWebRequest uwr = null;
			mOngoingDownloads.TryGetValue (bundleName_, out uwr);
			return uwr;
		}
	}
}
