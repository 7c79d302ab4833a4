// Stand-in for Unity's UnityEngine.Networking web requests (UnityWebRequest, UnityWebRequestAssetBundle,
// DownloadHandler, DownloadHandlerAssetBundle). Reads file:// URLs, plain file paths and http URLs of this
// machine (loopback) for real; any other host fails as unreachable. A request completes when sent.
// Asset-bundle requests with a hash go through Caching: a cached version is read from the cache, a
// downloaded one is stored there.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;

namespace UnityEngine.Networking
{
	public class DownloadHandler : IDisposable
	{
		public byte[] data { get; internal set; }
		public string text { get { return data == null ? null : System.Text.Encoding.UTF8.GetString(data); } }
		public void Dispose() { }
	}

	public class DownloadHandlerAssetBundle : DownloadHandler
	{
		internal AssetBundle bundle;

		public static AssetBundle GetContent(UnityWebRequest www)
		{
			return (www.downloadHandler as DownloadHandlerAssetBundle)?.bundle;
		}
	}

	public class UnityWebRequestAsyncOperation : AsyncOperation
	{
		public UnityWebRequest webRequest { get; internal set; }
	}

	public static class UnityWebRequestAssetBundle
	{
		public static UnityWebRequest GetAssetBundle(string uri) { return UnityWebRequest.GetAssetBundle(uri); }
		public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc) { return UnityWebRequest.GetAssetBundle(uri, hash, crc); }
	}

	public class UnityWebRequest : IDisposable
	{
		static readonly HttpClient sClient = new HttpClient();

		readonly Dictionary<string, string> mResponseHeaders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		bool mBundle;
		Hash128 mHash;

		public string url { get; set; }
		public string method { get; set; } = "GET";
		public DownloadHandler downloadHandler { get; set; }
		public bool isDone { get; private set; }
		public bool isNetworkError { get; private set; }
		public bool isHttpError { get; private set; }
		public string error { get; private set; }
		public long responseCode { get; private set; }
		public float downloadProgress { get; private set; }
		public ulong downloadedBytes { get; private set; }

		public UnityWebRequest(string url, string method)
		{
			this.url = url;
			this.method = method;
		}

		public static UnityWebRequest Get(string uri) { return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandler() }; }

		public static UnityWebRequest Head(string uri) { return new UnityWebRequest(uri, "HEAD"); }

		public static UnityWebRequest GetAssetBundle(string uri) { return GetAssetBundle(uri, default(Hash128), 0); }

		/// <summary>
		/// The crc argument is ignored in this stub, so a bundle whose checksum differs still
		/// loads; Unity fails such a download when crc is nonzero.
		/// </summary>
		public static UnityWebRequest GetAssetBundle(string uri, Hash128 hash, uint crc)
		{
			return new UnityWebRequest(uri, "GET") { downloadHandler = new DownloadHandlerAssetBundle(), mBundle = true, mHash = hash };
		}

		public string GetResponseHeader(string name)
		{
			return mResponseHeaders.TryGetValue(name, out string v) ? v : null;
		}

		/// <summary>
		/// Runs the whole request before returning, so isDone is already true here; in Unity the
		/// request goes on in the background and finishes on a later frame.
		/// </summary>
		public UnityWebRequestAsyncOperation SendWebRequest()
		{
			byte[] data;
			if (mBundle && mHash.isValid && Caching.IsVersionCached(url, mHash))
			{
				data = File.ReadAllBytes(Caching.PathFor(url, mHash));
				responseCode = 200;
			}
			else
			{
				data = Fetch();
				if (data != null && mBundle && mHash.isValid && !isHttpError)
					Caching.Store(url, mHash, data);
				downloadedBytes = data == null ? 0 : (ulong)data.Length;
			}
			if (downloadHandler != null && !isNetworkError)
				downloadHandler.data = data;
			if (mBundle && data != null && !isNetworkError && !isHttpError)
			{
				AssetBundle bundle = AssetBundle.FromBytes(data, Path.GetFileName(url));
				((DownloadHandlerAssetBundle)downloadHandler).bundle = bundle;
				if (bundle == null)
					error = "Failed to decompress data for the AssetBundle '" + url + "'.";
			}
			isDone = true;
			downloadProgress = 1f;
			return new UnityWebRequestAsyncOperation { webRequest = this, isDone = true, progress = 1f };
		}

		byte[] Fetch()
		{
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri))
				return Fail("Cannot resolve destination host");
			if (uri.IsFile)
			{
				string path = uri.LocalPath;
				if (!File.Exists(path))
					return Fail("Cannot connect to destination host");
				responseCode = 200;
				mResponseHeaders["Content-Length"] = new FileInfo(path).Length.ToString();
				return method == "HEAD" ? null : File.ReadAllBytes(path);
			}
			if ((uri.Scheme != "http" && uri.Scheme != "https") || !uri.IsLoopback)
				return Fail("Cannot resolve destination host");
			try
			{
				using (HttpRequestMessage request = new HttpRequestMessage(new HttpMethod(method), uri))
				using (HttpResponseMessage response = sClient.Send(request))
				{
					responseCode = (long)response.StatusCode;
					byte[] body = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
					// The header as received: ContentLength would compute one when the server sent none.
					IEnumerable<string> length;
					if (response.Content.Headers.TryGetValues("Content-Length", out length))
						mResponseHeaders["Content-Length"] = length.First();
					if (responseCode >= 400)
					{
						isHttpError = true;
						error = "HTTP/1.1 " + responseCode + " " + response.ReasonPhrase;
					}
					return body;
				}
			}
			catch (HttpRequestException e)
			{
				return Fail("Cannot connect to destination host: " + e.Message);
			}
		}

		byte[] Fail(string message)
		{
			isNetworkError = true;
			error = message;
			return null;
		}

		/// <summary>
		/// An empty body in this stub; Unity's Dispose releases the request's native memory.
		/// </summary>
		public void Dispose() { }
	}
}
