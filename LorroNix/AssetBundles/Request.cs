/*
 * Holds the error codes, download modes and queue priorities shared by bundle requests. It also
 * defines the abstract base that callers yield on until a subclass reports isDone.
 */
using UnityEngine;
using UnityEngine.Networking;

namespace LorroNix.AssetBundles
{
	public enum RequestError : int
	{
		NoError,
		NoRemoteConfig,
		NoManifest,
		NoInternet,
		NoWifi,
		NoAsset,
		NoBundle,
		NoScene,
		NetworkOrHTTPError
	}

	public enum DownloadMode
	{
		Always,
		WiFiOnly,
		Never,
	}

	public enum QueuePriority
	{
		Low,
		Medium,
		High
	}

	public abstract class Request : CustomYieldInstruction
	{
		public string bundleName { get; internal set; }
		public QueuePriority queuePriority { get; set; }
		public ThreadPriority threadPriority { get; set; }
		public virtual RequestError requestError { get; internal set; }

		public abstract bool isDone { get; }
		public override bool keepWaiting => !isDone;

		/// <summary>
		/// The constructor is internal, so requests are only created inside this assembly. Each
		/// request starts at Medium queue priority and Normal thread priority until changed.
		/// </summary>
		internal Request(string bundleName_)
		{
			bundleName = bundleName_;
			queuePriority = QueuePriority.Medium;
			threadPriority = ThreadPriority.Normal;
		}
	}
}
