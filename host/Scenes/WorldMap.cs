// The host's scene table, the world map and the loading between it and a cuisine (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	// The world map; its cuisine popup starts hidden.
	static void Game()
	{
		UIWorldMap map = Add<UIWorldMap>("WorldMap");
		map.worldPopUp = Obj("WorldPopUp", map.gameObject, typeof(UIWorldPopUp), typeof(meTimer));
		map.worldPopUp.SetActive(false);
		map.worldPlayButton = new[] { Obj("Cuisine1", map.gameObject, typeof(Animator)).GetComponent<Animator>(), Obj("Cuisine2", map.gameObject, typeof(Animator)).GetComponent<Animator>() };
	}

	static void IntermediateLoading()
	{
		Add<IntermediateLoad>("IntermediateLoad");
	}

	// The cuisine scenes, loadable once their bundles are loaded.
	static void CuisineScenes()
	{
		SceneManager.sceneTable["IntermediateLoading"] = IntermediateLoading;
		SceneManager.sceneTable["Geometry1"] = Geometry1;
		SceneManager.sceneTable["Market1"] = Market1;
		SceneManager.sceneTable["Decore1"] = Decore1;
	}
}
