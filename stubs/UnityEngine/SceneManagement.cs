// Stand-in for UnityEngine.SceneManagement: scenes are built by the player's scene table; a load happens at the end of the frame.
using System;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public string name { get; internal set; }
		public bool isLoaded { get { return name != null; } }
	}

	public static class SceneManager
	{
		static Scene active = new Scene { name = "" };
		static string pending;
		static AsyncOperation pendingOp;
		// Set by the player: makes the root objects and components that the named scene file would hold; false when it has no such scene.
		public static Func<string, bool> SceneBuilder;
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		static SceneManager()
		{
			EngineLoop.AfterFrame += () => { if (pending != null) LoadNow(); };
			EngineLoop.Resetting += () => { active = new Scene { name = "" }; pending = null; pendingOp = null; };
		}

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string name) { LoadSceneAsync(name); }

		public static AsyncOperation LoadSceneAsync(string name)
		{
			pending = name;
			pendingOp = new AsyncOperation();
			return pendingOp;
		}

		// Replaces every root object that is not kept across loads with the named scene's.
		public static void LoadNow()
		{
			string name = pending;
			AsyncOperation op = pendingOp;
			pending = null;
			foreach (GameObject root in GameObject.roots.ToList())
			{
				if (!root.dontDestroy) EngineLoop.DestroyNow(root);
			}
			active = new Scene { name = name };
			EngineLoop.levelLoadTime = Time.time;
			if (SceneBuilder == null || !SceneBuilder(name)) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			if (op != null) op.isDone = true;
			if (sceneLoaded != null) sceneLoaded(active, LoadSceneMode.Single);
		}
	}
}
