// The host's scene table, the market and decor scenes (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	// The market of cuisine 1 (a scene of the cuisine1/market bundle).
	static void Market1()
	{
		Add<UIMarket>("Market");
	}

	// The decor of cuisine 1 (a scene of the cuisine1/decore bundle).
	static void Decore1()
	{
		Add<UIDecore>("Decor");
	}
}
