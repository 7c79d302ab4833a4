/*
 * Queues asset load requests and runs at most maxParallelLoads of them as coroutines on the
 * manager, reading bundles from the shared Holder. Each finished load lowers the occupancy count,
 * fires the request's callback and starts the next queued request, so the queue drains one
 * completion at a time.
 */
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace LorroNix.AssetBundles
{
	internal class AssetLoader 
    {
		private List<AssetRequest> mAssetRequests = new List<AssetRequest>();
		private AssetBundleManager mManager;
		private Holder mHolder;
		/// <summary>
		/// Number of loads running. It is raised in CarryOneRequest and lowered in LoadComplete.
		/// </summary>
		private int mCurrentOccupancy;

		internal int maxParallelLoads   { get; set; }

		public AssetLoader(AssetBundleManager manager_, Holder holder_) 
        {
			mManager = manager_;
			mHolder = holder_;
		}


		public void ProcessAssetsRequest(AssetRequest assetRequest_) 
        {
			// The bundle must already be in the Holder, or GetBundle returns null here. Scene
			// bundles hold no loadable assets, so the request completes at once without loading
			// anything.
			if (mHolder.GetBundle (assetRequest_.bundleName).isStreamedSceneAssetBundle) 
            {
				if (assetRequest_.onAssetRequestComplete != null)
					assetRequest_.onAssetRequestComplete (assetRequest_);
				return;
			}
			mAssetRequests.Add (assetRequest_);
			// Only one load starts per call. For example, with maxParallelLoads 2 and two loads
			// running, a third waits until LoadComplete picks it.
			if (mAssetRequests.Count > 0 && mCurrentOccupancy < maxParallelLoads)
				CarryOneRequest (PickNextRequest ());
		}
			

		private AssetRequest PickNextRequest() 
        {
			if (mAssetRequests.Count == 0)
				return null;
			// Highest queuePriority goes first. OrderByDescending is stable, so equal priorities
			// leave in arrival order.
			AssetRequest req = mAssetRequests.OrderByDescending (X => (int)X.queuePriority).ToList() [0];
			mAssetRequests.Remove (req);
			return req;
		}


		private void CarryOneRequest(AssetRequest assetRequest_) 
        {
			if (assetRequest_ == null)
				return;
			
            mCurrentOccupancy++;
			// Application.backgroundLoadingPriority is global, so the load that last started or
			// finished decides it for all running loads.
			UpdateThreadPriority(assetRequest_.threadPriority);
			mManager.StartCoroutine(LoadAssets (assetRequest_));
		}


		private IEnumerator LoadAssets(AssetRequest assetRequest_) 
        {
			AssetBundle bundle = mHolder.GetBundle (assetRequest_.bundleName);
			// A null name list means every asset in the bundle, filtered by assetType when it is
			// set.
			if (assetRequest_.assetNames == null) 
            {
				AssetBundleRequest abr;
				if (assetRequest_.assetType == null)
					abr = bundle.LoadAllAssetsAsync ();
                else
					abr = bundle.LoadAllAssetsAsync (assetRequest_.assetType);
				
                yield return abr;
				assetRequest_.allLoadedAssets = abr.allAssets.ToList ();
				assetRequest_.isAssetsLoaded = true;
			}
            else 
            {
				assetRequest_.allLoadedAssets = new List<Object> ();
				for (int i = 0; i < assetRequest_.assetNames.Length; i++) 
                {
					AssetBundleRequest abr;
					if (assetRequest_.assetType == null)
						abr = bundle.LoadAssetAsync (assetRequest_.assetNames [i]);
					else
						abr = bundle.LoadAssetAsync (assetRequest_.assetNames [i], assetRequest_.assetType);
					yield return abr;
					// Names load one after another; a missing name adds a null, so indexes keep
					// matching assetNames, and sets NoAsset.
					assetRequest_.allLoadedAssets.Add (abr.asset);
					if (abr.asset == null)
						assetRequest_.requestError = RequestError.NoAsset;
				}
				assetRequest_.isAssetsLoaded = true;
			}

			LoadComplete(assetRequest_);
		}


		private void LoadComplete(AssetRequest assetRequest_) 
        {
			mCurrentOccupancy--;
			UpdateThreadPriority(ThreadPriority.Normal);
			if (assetRequest_.onAssetRequestComplete != null)
				assetRequest_.onAssetRequestComplete (assetRequest_);
			if (mAssetRequests == null)
				return;
			CarryOneRequest (PickNextRequest ());
		}


		private void UpdateThreadPriority(ThreadPriority threadPriority_) 
        {
			Application.backgroundLoadingPriority = threadPriority_;
		}
	}
}
