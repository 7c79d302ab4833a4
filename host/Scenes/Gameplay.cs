// The host's scene table, the level's screens and controllers (in Main) and the kitchen scene (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	static void GameplayScreens()
	{
		Add<meCustomerController>("CustomerController");
		Add<meBoostersController>("BoostersController").boosterUnlockLevel = new[] { 2, 3, 4 };
		Add<meInputController>("InputController");
		Add<UITextSequencer>("TextSequencer");
		Add<UIInGameHUD>("HUD");
		Add<UIResultScreen>("ResultScreen");
		Add<UIPause>("Pause");
	}

	// The kitchen of cuisine 1 (a scene of the cuisine1/geometry bundle).
	static void Geometry1()
	{
		Add<meGeometrySetup>("Geometry");
		Add<meIngameCuisineController>("CuisineSetup").cuisineId = 1;
	}
}
