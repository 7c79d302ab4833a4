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

	/// <summary>An object under a parent (or a root), holding components of the given types.</summary>
	static GameObject Obj(string name, GameObject parent, params Type[] components)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	/// <summary>The level button prefab: stars under child 0, the chest's closed, open and shadow objects as children 1 to 3.</summary>
	static GameObject LevelButton()
	{
		GameObject button = Obj("LevelButton", null, typeof(UILevel), typeof(UnityEngine.UI.Button));
		UILevel level = button.GetComponent<UILevel>();
		GameObject stars = Obj("Stars", button);
		level.stars = new[] { Obj("Star1", stars), Obj("Star2", stars), Obj("Star3", stars) };
		GameObject closed = Obj("ClosedChest", button);
		GameObject chest = Obj("Chest", closed);
		Obj("ChestIdle", chest, typeof(meAnimationGraphicEvents), typeof(Spine.Unity.SkeletonGraphic));
		chest.GetComponentInChildren<Spine.Unity.SkeletonGraphic>().animationNames = new[] { "idle", "collect", "open", "disappear" };
		Obj("ChestGlow", chest);
		Obj("OpenChest", button);
		Obj("ChestShadow", button);
		level.LockedIcon = Obj("LockedIcon", button);
		Obj("Lock", level.LockedIcon);
		Obj("LockGlow", level.LockedIcon);
		level.levelNo_Text = Obj("LevelNo", button, typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>();
		return Engine.Prefab(button);
	}

	static void LoadingScreen()
	{
		Add<AssetBundleManager>("AssetBundleManager");
		Add<STORM.Server.meAnalyticsManager>("AnalyticsManager");
		Add<meFireRemote>("FireRemote").allowRemoteConfig = true;
		Add<meCuisineunlockData>("CuisineUnlockData");
		Add<meFireInstanceId>("FireInstanceId");
		Add<meIAPData>("IAPData").allProduct = JsonUtility.FromJson<AllProducts>(Resources.Load<TextAsset>("Global/Config/MMIAPData").text);
		Add<PurchasingManager>("PurchasingManager");
		loadingScreen loading = Add<loadingScreen>("LoadingScreen");
		loading.scenesToLoad = new List<string> { "Main", "Game" };
		loading.constLoadTime = 3f;
		PermissionController permission = Add<PermissionController>("PermissionController");
		permission.myLoadingScreen = loading;
	}

	// The scene that stays for the whole session: the game's controllers and every screen of UIRoot.
	static void MainScene()
	{
		UIRoot root = Add<UIRoot>("UIRoot");
		root.CInfoData = Asset<CuisineInfoData>("CuisineInfoData");
		meGameController game = Add<meGameController>("GameController");
		game.globalData = Asset<GlobalConfig>("GlobalConfig");
		game.TotalCuisines = 2;
		meCuisineController cuisines = Add<meCuisineController>("CuisineController");
		cuisines.AllCuisineProductData = new List<InGameProductData> { Asset<InGameProductData>("InGameProductData1"), Asset<InGameProductData>("InGameProductData2") };
		cuisines.AllCuisineDecoreData = new List<DecoreIDdatas> { Asset<DecoreIDdatas>("DecoreIDdatas1"), Asset<DecoreIDdatas>("DecoreIDdatas2") };
		cuisines.BoosterData = new List<boosterservedata> { new boosterservedata { Name = "HypnoTip", ID = 1 }, new boosterservedata { Name = "TakeAway", ID = 2 }, new boosterservedata { Name = "AssistPriya", ID = 3 } };
		meFTUEController ftue = Add<meFTUEController>("FTUEController");
		typeof(meFTUEController).GetField("sequentialChunks", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(ftue, new FTUE_EventHandler[1]);
		ftue.levelSequence = new List<LevelSequence>();
		for (int i = 0; i < 5; i++)
			ftue.levelSequence.Add(new LevelSequence { LevelNumber = (i + 1).ToString(), FTUE_Sequence = new List<FTUE_EventHandler>() });
		Add<UIAnchoring>("Anchoring");
		Add<TaskConfiguration>("TaskConfiguration");
		Add<LevelConfigure>("LevelConfigure");
		Add<BoosterConfigure>("BoosterConfigure");
		Add<meAudioController>("AudioController").aData = new AudioData { GameBG_Main = Obj("GameBG_Main", null, typeof(AudioSource)) };
		Add<meIngameAudioController>("IngameAudioController");
		Add<meVideoAdController>("VideoAdController");
		Add<meCustomerController>("CustomerController");
		Add<meBoostersController>("BoostersController").boosterUnlockLevel = new[] { 2, 3, 4 };
		Add<meInputController>("InputController");
		Add<meFillController>("FillController");
		Add<welmeVanController>("VFXController");
		Add<meObjectPoolController>("ObjectPool");
		Add<meInGamePoolController>("InGamePool");
		Add<meUIReferences>("UIReferences");
		Add<UITasks>("UITasks");
		Add<UITextSequencer>("TextSequencer");
		Add<UIInGameHUD>("HUD");
		UIPreLevelSelect preLevel = Add<UIPreLevelSelect>("PreLevelSelect");
		preLevel.BoosterIcons = new[] { Obj("Booster1", preLevel.gameObject, typeof(meTimer)), Obj("Booster2", preLevel.gameObject, typeof(meTimer)), Obj("Booster3", preLevel.gameObject, typeof(meTimer)) };
		Add<UIResultScreen>("ResultScreen");
		Add<UIPause>("Pause");
		UILevelSelection levels = Add<UILevelSelection>("LevelSelection");
		levels.numberOfLevels = 5;
		levels.atElement = 3;
		levels.LevelButton = LevelButton();
		Add<UISettings>("Settings");
		Add<UIIAPShop>("Shop");
		Add<UICredits>("Credits");
	}

	// The world map; its cuisine popup starts hidden.
	static void Game()
	{
		UIWorldMap map = Add<UIWorldMap>("WorldMap");
		map.worldPopUp = Obj("WorldPopUp", map.gameObject, typeof(UIWorldPopUp), typeof(meTimer));
		map.worldPopUp.SetActive(false);
	}
}
