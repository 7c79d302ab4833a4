/*
 * Describes one asset load: which names and type to read from which bundle, plus the loaded
 * objects and a completion callback that the asset loader fills in.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

namespace LorroNix.AssetBundles
{
	public class AssetRequest : Request 
	{
		public delegate void OnAssetRequestComplete(AssetRequest assetRequest_);

		public OnAssetRequestComplete onAssetRequestComplete;

		/// <summary>
		/// A single name becomes a one-element array. A null name gives a null array, which the
		/// loader reads as load every asset.
		/// </summary>
		public AssetRequest(string assetName_, Type assetType_, string assetBundleName_, OnAssetRequestComplete onAssetRequestComplete_=null) : this(assetName_ == null ? null : new string[]{ assetName_ }, assetType_, assetBundleName_, onAssetRequestComplete_) {}

		public AssetRequest(string[] assetNames_, Type assetType_, string assetBundleName_, OnAssetRequestComplete onAssetRequestComplete_=null) : base(assetBundleName_)
		{
			assetNames = assetNames_;
			assetType = assetType_;
			onAssetRequestComplete = onAssetRequestComplete_;
		}

		public string[] assetNames         { get; set; }
		public Type assetType              { get; set; }

		public List<UnityEngine.Object> allLoadedAssets { get; internal set; }
		public UnityEngine.Object loadedAsset           { get { return allLoadedAssets == null || allLoadedAssets.Count == 0 ? null : allLoadedAssets [0]; } }
		public bool isAssetsLoaded         { get; internal set; }

		/// <summary>
		/// Done on any error as well as on success. A NoAsset error therefore makes the request
		/// report done while later names may still be loading.
		/// </summary>
		public override bool isDone { get { return requestError != RequestError.NoError || isAssetsLoaded; } }
	}
}
