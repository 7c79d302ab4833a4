// The host's scene table, level selection and the pre-level screen (in Main) (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	static void LevelSelectionScreens()
	{
		UILevelSelection levels = Add<UILevelSelection>("LevelSelection");
		levels.numberOfLevels = 5;
		levels.atElement = 3;
		levels.LevelButton = LevelButton();
		UIPreLevelSelect preLevel = Add<UIPreLevelSelect>("PreLevelSelect");
		preLevel.BoosterIcons = new[] { Obj("Booster1", preLevel.gameObject, typeof(meTimer)), Obj("Booster2", preLevel.gameObject, typeof(meTimer)), Obj("Booster3", preLevel.gameObject, typeof(meTimer)) };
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

}
