// Stand-in for the engine's scene storage (no Unity API of its own): each scene's root objects, the
// loaded scenes in load order, the DontDestroyOnLoad scene, and the host's scene table.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal sealed class SceneData
	{
		internal static readonly List<SceneData> loaded = new List<SceneData>();
		internal static readonly SceneData dontDestroy = new SceneData("DontDestroyOnLoad") { isLoaded = true };
		internal static readonly SceneData assets = new SceneData("");
		static SceneData sActive;

		internal readonly string name;
		internal readonly List<GameObject> roots = new List<GameObject>();
		internal bool isLoaded;
		internal bool building;

		internal SceneData(string name)
		{
			this.name = name;
		}

		static SceneData()
		{
			loaded.Add(dontDestroy);
		}

		/// <summary>Loaded and not being built: scripts run in it.</summary>
		internal bool live { get { return isLoaded && !building; } }

		/// <summary>The scene new objects go to; objects made with no scene loaded are kept as assets (prefabs).</summary>
		internal static SceneData active
		{
			get
			{
				if (sActive == null || !sActive.isLoaded)
					sActive = loaded.FirstOrDefault(s => s != dontDestroy);
				return sActive ?? assets;
			}
		}

		internal static IEnumerable<GameObject> LoadedRoots()
		{
			return loaded.ToList().SelectMany(s => s.roots.ToList());
		}
	}
}
