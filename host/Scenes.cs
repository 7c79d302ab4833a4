// The host's scene table: for each scene the game loads, the root objects and components the code
// expects there and the inspector values it reads. Null references are filled by the engine stand-in
// (see stubs/UnityEngine/Serialization.cs); only what the code needs set is set here.
using System;
using System.Collections.Generic;
using System.IO;
using LorroNix.AssetBundles;
using LorroNix.Purchasing;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Scenes
{
	public static void Register()
	{
		SceneManager.buildScenes.AddRange(new[] { "LoadingScreen", "Main", "Game", "IntermediateLoading" });
		SceneManager.sceneTable["LoadingScreen"] = LoadingScreen;
		SceneManager.sceneTable["Main"] = MainScene;
		SceneManager.sceneTable["Game"] = Game;

		// References the game sets at run time (the scenes that own them register themselves).
		foreach (string field in new[] { "UIRoot.worldmap", "UIRoot.marketData", "UIRoot.uiDecore",
			"meCuisineController.LoadedCuisineSetup", "meCuisineController.selectedCuisineController" })
			Engine.LeaveEmpty(field);
	}

	/// <summary>A ScriptableObject asset, from its JSON under Data/.</summary>
	public static T Asset<T>(string name) where T : ScriptableObject, new()
	{
		T asset = ScriptableObject.CreateInstance<T>();
		asset.name = name;
		JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", name + ".json")), asset);
		return asset;
	}

	static T Add<T>(string name) where T : Component
	{
		return new GameObject(name).AddComponent<T>();
	}

	static void LoadingScreen()
	{
		Add<AssetBundleManager>("AssetBundleManager");
		Add<STORM.Server.meAnalyticsManager>("AnalyticsManager");
		Add<meFireRemote>("FireRemote");
		Add<meFireInstanceId>("FireInstanceId");
		Add<meIAPData>("IAPData");
		Add<PurchasingManager>("PurchasingManager");
		loadingScreen loading = Add<loadingScreen>("LoadingScreen");
		loading.scenesToLoad = new List<string> { "Main", "Game" };
		loading.constLoadTime = 3f;
		PermissionController permission = Add<PermissionController>("PermissionController");
		permission.myLoadingScreen = loading;
	}

	static void MainScene()
	{
		UIRoot root = Add<UIRoot>("UIRoot");
		root.CInfoData = Asset<CuisineInfoData>("CuisineInfoData");
		meGameController game = Add<meGameController>("GameController");
		game.globalData = Asset<GlobalConfig>("GlobalConfig");
		meCuisineController cuisines = Add<meCuisineController>("CuisineController");
		Add<meAudioController>("AudioController");
		Add<meVideoAdController>("VideoAdController");
		Add<meInputController>("InputController");
		Add<UITasks>("UITasks");
	}

	static void Game()
	{
		Add<UIWorldMap>("WorldMap");
	}
}
