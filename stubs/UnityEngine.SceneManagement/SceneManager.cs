// Stand-in for Unity's UnityEngine.SceneManagement: scenes are built from the host's scene table
// (Engine.scenes: name -> builder), loaded and unloaded on the player loop as the engine does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		internal SceneData data;

		public string name { get { return data?.name; } }
		public bool isLoaded { get { return data != null && data.isLoaded; } }
	}

	public static class SceneManager
	{
		/// <summary>Host-filled: the scenes in the build, in build-index order.</summary>
		public static readonly List<string> buildScenes = new List<string>();

		/// <summary>Host-filled: what each scene holds. The builder makes the scene's objects and sets their inspector values.</summary>
		public static readonly Dictionary<string, Action> sceneTable = new Dictionary<string, Action>();

		public static Scene GetSceneByName(string name)
		{
			return new Scene { data = SceneData.loaded.FirstOrDefault(s => s.name == name && s != SceneData.dontDestroy) };
		}

		public static void LoadScene(int sceneBuildIndex) { LoadScene(buildScenes[sceneBuildIndex], LoadSceneMode.Single); }

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

		// As in the engine, the scene loads at the start of the next frame.
		public static void LoadScene(string sceneName, LoadSceneMode mode)
		{
			if (!CanLoad(sceneName))
				return;
			AsyncOperation op = new AsyncOperation();
			op.onFrame = o => Load(sceneName, mode, o);
			Engine.sOperations.Add(op);
		}

		/// <summary>Loads over a frame to progress 0.9, then waits for allowSceneActivation.</summary>
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			if (!CanLoad(sceneName))
				return null;
			AsyncOperation op = new AsyncOperation();
			op.onFrame = o =>
			{
				if (o.progress < 0.9f)
					o.progress = 0.9f;
				else if (o.allowSceneActivation)
					Load(sceneName, mode, o);
			};
			Engine.sOperations.Add(op);
			return op;
		}

		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			SceneData scene = SceneData.loaded.FirstOrDefault(s => s.name == sceneName && s != SceneData.dontDestroy);
			if (scene == null)
			{
				Debug.LogError("Scene to unload is invalid: " + sceneName);
				return null;
			}
			AsyncOperation op = new AsyncOperation();
			op.onFrame = o =>
			{
				Unload(scene);
				o.progress = 1f;
				o.isDone = true;
			};
			Engine.sOperations.Add(op);
			return op;
		}

		static bool CanLoad(string sceneName)
		{
			bool inBuild = buildScenes.Contains(sceneName);
			bool inBundle = AssetBundle.LoadedScenePaths().Any(p => System.IO.Path.GetFileNameWithoutExtension(p) == sceneName);
			if ((inBuild || inBundle) && sceneTable.ContainsKey(sceneName))
				return true;
			Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
			return false;
		}

		static void Load(string sceneName, LoadSceneMode mode, AsyncOperation op)
		{
			if (mode == LoadSceneMode.Single)
				foreach (SceneData old in SceneData.loaded.Where(s => s != SceneData.dontDestroy).ToList())
					Unload(old);
			SceneData scene = new SceneData(sceneName) { building = true };
			SceneData before = Engine.sceneForNewObjects;
			Engine.sceneForNewObjects = scene;
			try
			{
				sceneTable[sceneName]();
			}
			finally
			{
				Engine.sceneForNewObjects = before;
			}
			Serialization.Fill(scene, scene.roots);
			scene.isLoaded = true;
			scene.building = false;
			SceneData.loaded.Add(scene);
			op.progress = 1f;
			op.isDone = true;
			foreach (GameObject root in scene.roots.ToList())
				Engine.Activate(root);
		}

		static void Unload(SceneData scene)
		{
			foreach (GameObject root in scene.roots.ToList())
				Engine.DestroyNow(root);
			scene.isLoaded = false;
			SceneData.loaded.Remove(scene);
		}
	}
}
