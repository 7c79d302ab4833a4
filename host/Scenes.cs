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

public static partial class Scenes
{
	public static void Register()
	{
		SceneManager.buildScenes.AddRange(new[] { "LoadingScreen", "Main", "Game", "IntermediateLoading" });
		SceneManager.sceneTable["LoadingScreen"] = LoadingScreen;
		SceneManager.sceneTable["Main"] = MainScene;
		SceneManager.sceneTable["Game"] = Game;
		CuisineScenes();
	}

	/// <summary>A pooled effect prefab: it flies to its counter, and a coin or gem effect then updates it.</summary>
	static welmeVanController.VFXObject Effect(string name, bool coin, bool gem)
	{
		meStarCollection star = Obj(name, null, typeof(meStarCollection)).GetComponent<meStarCollection>();
		star.isCoinEffect = coin;
		star.isGemEffect = gem;
		return new welmeVanController.VFXObject { vfxPrefab = Engine.Prefab(star.gameObject), amountToPool = 2 };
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
		game.addTimeBonus_Runtime = true;
		game.ingBurntLerpSpeed = 60f;
		game.takeAwayLerpSpeed = 60f;
		meCuisineController cuisines = Add<meCuisineController>("CuisineController");
		cuisines.AllCuisineProductData = new List<InGameProductData> { Asset<InGameProductData>("InGameProductData1"), Asset<InGameProductData>("InGameProductData2") };
		cuisines.AllCuisineDecoreData = new List<DecoreIDdatas> { Asset<DecoreIDdatas>("DecoreIDdatas1"), Asset<DecoreIDdatas>("DecoreIDdatas2") };
		cuisines.BoosterData = new List<boosterservedata> { new boosterservedata { Name = "HypnoTip", ID = 1 }, new boosterservedata { Name = "TakeAway", ID = 2 }, new boosterservedata { Name = "AssistPriya", ID = 3 } };
		Add<TaskConfiguration>("TaskConfiguration");
		Add<LevelConfigure>("LevelConfigure");
		Add<BoosterConfigure>("BoosterConfigure");
		Audio();
		Add<meVideoAdController>("VideoAdController");
		Add<meFillController>("FillController");
		Add<welmeVanController>("VFXController").vfxObjectPrefabs = new[] { Effect("ME2_FX_Coin", true, false), Effect("Star_Collection_VFX", true, false), Effect("Gem_Collection_VFX", false, true), Effect("ME_FX_Level1Button_Glow", false, false), Effect("VFX_Booster selection", false, false), KitchenEffect("ME_VFX_XPCollection"), KitchenEffect("VFX_Cooking"), KitchenEffect("VFX_Cooked"), KitchenEffect("VFX_Burnt"), Effect("ME_VFX_DecorUpgrade", false, false) };
		Add<meObjectPoolController>("ObjectPool");
		Add<meInGamePoolController>("InGamePool");
		Add<meUIReferences>("UIReferences");
		Popups(root);
		GameplayScreens(root);
		// The frame rate on the world map's common HUD and on the level's HUD.
		FramerateDisplay fps = Add<FramerateDisplay>("FramerateDisplay");
		fps.fpsDisplay = UIText("FPS", root.commonhudRoot = Obj("CommonHUD", root.gameObject));
		fps.fpsDisplayIG = HudText("FPS", sInGameHud);
		Obj("EventSystem", null, typeof(UnityEngine.EventSystems.EventSystem), typeof(DragThresholdUtil));
		LevelUpReward(root, game);
		// After the boosters controller: the level selection's Start uses the instance its Start sets.
		LevelSelectionScreens(root);
		ShopScreens();
		MenuScreens();
		TutorialScreens();
	}
}
