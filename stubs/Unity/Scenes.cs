// Stand-in for the Unity engine (UnityEngine.SceneManagement, Resources): scene loads and Resources read play/'s table
// through EngineHost; art is a blank placeholder.
using System;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => EngineHost.LoadScene(sceneName, false);

		/// <summary>
		/// The mode is not passed on, so Additive loads as Single does, unlike Unity, which keeps
		/// the open scenes when loading additively.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) => EngineHost.LoadScene(sceneName, false);

		public static AsyncOperation LoadSceneAsync(string sceneName) => EngineHost.LoadScene(sceneName, true);

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) => EngineHost.LoadScene(sceneName, true);

		public static Scene GetActiveScene() => new Scene { name = EngineHost.ActiveScene };
	}
}

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) => EngineHost.LoadResource(path, typeof(Object));

		public static Object Load(string path, Type systemTypeInstance) => EngineHost.LoadResource(path, systemTypeInstance);

		public static T Load<T>(string path) where T : Object => (T)EngineHost.LoadResource(path, typeof(T));

		public static Object[] LoadAll(string path) => EngineHost.LoadAllResources(path, typeof(Object));

		public static Object[] LoadAll(string path, Type systemTypeInstance) => EngineHost.LoadAllResources(path, systemTypeInstance);

		public static T[] LoadAll<T>(string path) where T : Object => Array.ConvertAll(EngineHost.LoadAllResources(path, typeof(T)), o => (T)o);

		public static AsyncOperation UnloadUnusedAssets()
		{
			AsyncOperation op = new AsyncOperation();
			op.Complete();
			return op;
		}
	}
}
