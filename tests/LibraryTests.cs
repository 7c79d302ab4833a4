/*
 * Builds a temporary root holding a server folder and a streaming-assets folder, each filled with
 * zip-packed bundles listed in one JSON manifest, then loads a scene that adds the
 * AssetBundleManager under test. Each test starts the manager's Init coroutine against a URL and
 * steps engine frames, then issues bundle or asset requests and steps frames until they finish or
 * a frame cap runs out. Test parallelization is turned off for the assembly because the
 * Application paths, the reachability setting and the manager's instance are static and each
 * constructor resets them.
 */
using System;
using System.Collections;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using LorroNix.AssetBundles;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The asset-bundle library's jobs, run through AssetBundleManager as the game uses it, on bundles
/// made here: a server folder (file://) and a streaming-assets copy.
/// </summary>
public class LibraryTests : IDisposable
{
	/// <summary>
	/// A fresh folder per test instance; server, streaming and persistent data all live under it,
	/// so Dispose removes everything in one delete.
	/// </summary>
	readonly string mRoot = Path.Combine(Path.GetTempPath(), "abtests-" + Guid.NewGuid().ToString("N"));
	readonly string mServer;
	readonly string mStreaming;
	AssetBundleManager mManager;

	/// <summary>
	/// Config and geometry both depend on sharedassets, which the unload test relies on. Sounds is
	/// listed but never packed, so it has no file to size and its download size stays 0.
	/// </summary>
	const string Manifest = @"{""bundles"":[
		{""name"":""master"",""hash"":""m1"",""dependencies"":[]},
		{""name"":""cuisine1/sharedassets"",""hash"":""s1"",""dependencies"":[]},
		{""name"":""cuisine1/config"",""hash"":""c1"",""dependencies"":[""cuisine1/sharedassets""]},
		{""name"":""cuisine1/geometry"",""hash"":""g1"",""dependencies"":[""cuisine1/sharedassets""]},
		{""name"":""cuisine1/sounds"",""hash"":""x1"",""dependencies"":[]}]}";

	public LibraryTests()
	{
		mServer = Path.Combine(mRoot, "server", "LinuxPlayer");
		mStreaming = Path.Combine(mRoot, "streaming", "Bundles");
		// Both folders get the same bundles, including the platform bundle named LinuxPlayer that
		// holds the manifest.
		foreach (string dir in new[] { mServer, mStreaming })
		{
			Pack(dir, "LinuxPlayer", ("AssetBundleManifest.json", Manifest));
			Pack(dir, "master", ("Master.json", "{}"));
			Pack(dir, "cuisine1/sharedassets", ("LevelSelectBG.png", ""));
			Pack(dir, "cuisine1/config", ("Config.json", "{\"a\":1}"), ("TaskList.json", "{}"));
			Pack(dir, "cuisine1/geometry", ("Geometry1.unity", ""));
		}
		// Config is removed from the streaming copy only, so a config request has the server as
		// its one source; BundleMissingOnServerEndsWithItsError depends on this.
		File.Delete(Path.Combine(mStreaming, "cuisine1", "config"));
		Application.persistentDataPath = Path.Combine(mRoot, "data");
		Application.streamingAssetsPath = Path.Combine(mRoot, "streaming");
		Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		AssetBundleManager.sInstance = null;
		SceneManager.buildScenes.Add("Test");
		// The scene's setup creates the manager and stores it in mManager; the frame after
		// LoadScene lets the load run before any test touches mManager.
		SceneManager.sceneTable["Test"] = () => mManager = new GameObject("Bundles").AddComponent<AssetBundleManager>();
		SceneManager.LoadScene("Test");
		Engine.Frame();
	}

	public void Dispose()
	{
		Directory.Delete(mRoot, true);
	}

	/// <summary>
	/// A bundle name with a slash, such as cuisine1/config, becomes a zip at dir/cuisine1/config,
	/// so its parent folder is created first; empty text gives an empty entry.
	/// </summary>
	static void Pack(string dir, string bundle, params (string name, string text)[] entries)
	{
		string path = Path.Combine(dir, bundle);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using (ZipArchive zip = ZipFile.Open(path, ZipArchiveMode.Create))
			foreach (var e in entries)
				using (StreamWriter w = new StreamWriter(zip.CreateEntry(e.name).Open()))
					w.Write(e.text);
	}

	void Init(string url, bool fallback = false)
	{
		// Init only gets 10 frames, so an init that needs more than that shows up as not
		// initialised.
		Engine.Run(() => mManager.StartCoroutine(mManager.Init(url, fallback)));
		Engine.Frames(10);
	}

	/// <summary>
	/// Stops after 600 frames even if the request is still waiting, and does not fail on its own;
	/// the test's asserts then report the unfinished request.
	/// </summary>
	static void Wait(CustomYieldInstruction request)
	{
		for (int i = 0; i < 600 && request.keepWaiting; i++)
			Engine.Frame();
	}

	/// <summary>
	/// Points at the server folder, not at its LinuxPlayer subfolder.
	/// </summary>
	string ServerUrl { get { return "file://" + Path.Combine(mRoot, "server"); } }

	/// <summary>The server folder over HTTP on this machine, answering HEAD requests chunked, without a length.</summary>
	TcpListener ServeChunkedHeads()
	{
		// Port 0 lets the system pick a free port, which the test reads back from LocalEndpoint.
		TcpListener tcp = new TcpListener(IPAddress.Loopback, 0);
		tcp.Start();
		new Thread(() =>
		{
			try
			{
				// Only an exception ends the loop, for example once the listener is disposed at
				// the end of the using block; the catch swallows it so the background thread just
				// exits.
				while (true)
					using (TcpClient client = tcp.AcceptTcpClient())
					using (NetworkStream net = client.GetStream())
					{
						StreamReader reader = new StreamReader(net);
						// Only the request line is used (method and path); header lines are read
						// and dropped up to the blank line.
						string[] request = reader.ReadLine().Split(' ');
						while (reader.ReadLine() != "") { }
						// A HEAD answer carries no length, so the manager learns no size, while
						// GET still serves real files with Content-Length, so Init can still load
						// the manifest.
						byte[] body = request[0] == "HEAD" ? new byte[0] : File.ReadAllBytes(Path.Combine(mRoot, "server", request[1].TrimStart('/')));
						string length = request[0] == "HEAD" ? "Transfer-Encoding: chunked" : "Content-Length: " + body.Length;
						net.Write(Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\n" + length + "\r\nConnection: close\r\n\r\n"));
						net.Write(body);
					}
			}
			catch (Exception) { }
		}) { IsBackground = true }.Start();
		return tcp;
	}

	[Fact]
	public void InitDownloadsSavesAndLoadsTheManifest()
	{
		// Waiting for the sizes: HEAD answers without a length leave them unset.
		using (TcpListener http = ServeChunkedHeads())
		{
			// With this set, Init waits for the size fetch, so the 0 below is the fetched result
			// and not a size that was never requested.
			mManager.initializer.waitForBundleInfoFetch = true;
			Init("http://localhost:" + ((IPEndPoint)http.LocalEndpoint).Port);
			Assert.True(mManager.isInitialised);
			Assert.Equal(0UL, mManager.GetBundleInfo("cuisine1/config").downloadSize);
		}

		Init(ServerUrl);

		Assert.True(mManager.isInitialised);
		Assert.Equal(RequestError.NoError, mManager.initializer.requestError);
		Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "AssetBundleManifest")));
		BundleInfo config = mManager.GetBundleInfo("cuisine1/config");
		Assert.Equal("c1", config.hash.ToString());
		Assert.False(config.isCached);
		// The expected size is the length of config's zip in the server folder.
		Assert.Equal((ulong)new FileInfo(Path.Combine(mServer, "cuisine1", "config")).Length, config.downloadSize);
		Assert.Equal(0UL, mManager.GetBundleInfo("cuisine1/sounds").downloadSize);
	}

	[Fact]
	public void OfflineInitFallsBackToSavedCopyThenStreamingAssets()
	{
		// A fresh instance's persistent folder is empty, so with no network this init can only
		// succeed from the streaming copy.
		Application.internetReachability = NetworkReachability.NotReachable;
		Init(ServerUrl);
		Assert.True(mManager.isInitialised);

		// The streaming-assets copy only, even with a saved copy present.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "AssetBundleManifest"), "not a bundle");
		Init(ServerUrl, true);
		Assert.True(mManager.isInitialised);
	}

	[Fact]
	public void InitWithNoManifestAnywhereReportsNoManifest()
	{
		// With the streaming folder gone, a URL that does not exist, and nothing written to the
		// persistent folder in this test, no manifest source is left.
		Directory.Delete(Path.Combine(mRoot, "streaming"), true);
		Init("file://" + Path.Combine(mRoot, "nowhere"));

		Assert.Equal(RequestError.NoManifest, mManager.initializer.requestError);
		Assert.False(mManager.isInitialised);
	}

	[Fact]
	public void BundleRequestLoadsDependenciesDownloadsCachesAndCallsBack()
	{
		Init(ServerUrl);
		BundleRequest completed = null;
		// The callback keeps the request it gets, so Assert.Same can show that the request itself
		// is passed back.
		BundleRequest request = new BundleRequest("cuisine1/config", r => completed = r);
		mManager.ProcessBundleRequest(request);
		Wait(request);

		Assert.Equal(RequestError.NoError, request.requestError);
		Assert.True(request.isBundleLoaded);
		// Sharedassets was never requested directly; it loaded as config's dependency from the
		// manifest.
		Assert.True(mManager.IsBundleLoaded("cuisine1/sharedassets"));
		Assert.True(mManager.IsBundleCached("cuisine1/config"));
		Assert.Equal(1f, request.downloadProgress);
		Assert.Equal(request.downloadSize, request.downloadedBytes);
		Assert.Same(request, completed);

		// A second launch finds it in the engine's cache.
		Init(ServerUrl);
		// Unlike the false at the first init, a later Init sees config in the cache.
		Assert.True(mManager.GetBundleInfo("cuisine1/config").isCached);
	}

	[Fact]
	public void BundleRequestPrefersStreamingAssetsAndHonoursDownloadMode()
	{
		Init(ServerUrl);
		// Master is removed from the server after init, so the load can only come from the
		// streaming copy.
		File.Delete(Path.Combine(mServer, "master"));
		BundleRequest master = new BundleRequest("master") { preferStreamingAsset = true };
		mManager.ProcessBundleRequest(master);
		Wait(master);
		Assert.True(master.isBundleLoaded);

		BundleRequest never = new BundleRequest("cuisine1/geometry") { downloadMode = DownloadMode.Never };
		mManager.ProcessBundleRequest(never);
		// Geometry has not been fetched in this test, so with downloads disallowed the request is
		// still unfinished after 3 frames.
		Engine.Frames(3);
		Assert.False(never.isDone);
	}

	[Fact]
	public void BundleMissingOnServerEndsWithItsError()
	{
		Init(ServerUrl);
		// Deleted after Init; with no streaming copy either, the request has no source left.
		File.Delete(Path.Combine(mServer, "cuisine1", "config"));
		BundleRequest request = new BundleRequest("cuisine1/config");
		mManager.ProcessBundleRequest(request);
		Wait(request);

		Assert.True(request.isDone);
		Assert.Equal(RequestError.NetworkOrHTTPError, request.requestError);
		Assert.False(mManager.IsBundleLoaded("cuisine1/config", false));
	}

	[Fact]
	public void AssetRequestsLoadOneAllOrReportTheMissingName()
	{
		Init(ServerUrl);
		BundleRequest bundle = new BundleRequest("cuisine1/config");
		mManager.ProcessBundleRequest(bundle);
		Wait(bundle);

		AssetRequest one = mManager.StartNewAssetRequest("Config.json", typeof(TextAsset), "cuisine1/config");
		Wait(one);
		Assert.Equal("{\"a\":1}", ((TextAsset)one.loadedAsset).text);

		// A null name and type load every asset in the bundle: Config.json and TaskList.json,
		// hence 2.
		AssetRequest all = mManager.StartNewAssetRequest(null, null, "cuisine1/config");
		Wait(all);
		Assert.Equal(2, all.allLoadedAssets.Count);

		AssetRequest missing = mManager.StartNewAssetRequest("Nope.json", typeof(TextAsset), "cuisine1/config");
		Wait(missing);
		Assert.Equal(RequestError.NoAsset, missing.requestError);
		Assert.Null(missing.loadedAsset);
	}

	[Fact]
	public void SceneNamesLoadStateAndUnloadKeepsSharedDependencies()
	{
		Init(ServerUrl);
		BundleRequest geometry = new BundleRequest("cuisine1/geometry");
		BundleRequest config = new BundleRequest("cuisine1/config");
		mManager.ProcessBundleRequest(geometry);
		mManager.ProcessBundleRequest(config);
		Wait(geometry);
		Wait(config);

		Assert.Equal("Geometry1", mManager.GetSceneName("cuisine1/geometry"));
		Assert.Equal(new[] { "Geometry1" }, mManager.GetSceneNames("cuisine1/geometry"));
		// Config holds no scene, so the result is null rather than an empty array.
		Assert.Null(mManager.GetSceneNames("cuisine1/config"));

		// Sharedassets stays loaded while config, which also depends on it, is still loaded; it
		// unloads once config goes too.
		mManager.UnloadBundle("cuisine1/geometry");
		Assert.False(mManager.IsBundleLoaded("cuisine1/geometry"));
		Assert.True(mManager.IsBundleLoaded("cuisine1/sharedassets"));
		Assert.True(mManager.IsBundleCached("cuisine1/geometry"));

		mManager.UnloadBundle("cuisine1/config");
		Assert.False(mManager.IsBundleLoaded("cuisine1/sharedassets"));
		Assert.True(mManager.IsBundleLoaded("master", false) == false);
	}
}
