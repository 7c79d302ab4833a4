// The host's scene table, what the XP level-up popups' reward needs (in Main); the result screen is in
// Gameplay.cs (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	/// <summary>
	/// The level-up popup's coin and gem icons, where the reward flies from to the counters (away from
	/// them, so the coins and gems have a way to fly).
	/// </summary>
	static void LevelUpReward(UIRoot root, meGameController game)
	{
		game.CoinsBonus = root.UILevelUP.levelUpCoins.transform;
		game.GemsBonus = root.UILevelUP.levelUpGems.transform;
		game.CoinsBonus.localPosition = new Vector3(-100f, -200f, 0f);
		game.GemsBonus.localPosition = new Vector3(100f, -200f, 0f);
	}
}
