// The host's scene table, tasks, settings, credits and the tutorial (in Main) (see Scenes.cs).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static partial class Scenes
{
	static void MenuScreens()
	{
		Add<UITasks>("UITasks");
		Add<UISettings>("Settings");
		Add<UICredits>("Credits");
	}
}
