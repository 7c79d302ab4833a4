// The host's scene table, the shop (in Main) (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	static void ShopScreens()
	{
		Add<UIIAPShop>("Shop");
	}
}
