// Stand-in for Unity's SceneManagement: scenes are built by the builders that the host registers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		internal static readonly List<KeyValuePair<string, Action>> builders = new List<KeyValuePair<string, Action>>();
		static Scene active;
		static AsyncOperation loading;
		static string loadingName;

		public static Scene GetActiveScene() { return active; }
		public static void LoadScene(string sceneName) { LoadSceneAsync(sceneName).progress = 0.9f; }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(builders[sceneBuildIndex].Key); }
		public static AsyncOperation LoadSceneAsync(string sceneName)
		{
			// An unregistered name throws here; Unity's LoadSceneAsync logs an error and returns
			// null instead.
			if (builders.All(b => b.Key != sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered");
			loadingName = sceneName;
			return loading = new AsyncOperation();
		}

		internal static void Update()
		{
			if (loading == null) return;
			if (loading.progress < 0.9f) { loading.progress = Mathf.Min(0.9f, loading.progress + 0.3f); return; }
			if (!loading.allowSceneActivation) return;
			var op = loading;
			loading = null;
			Load(loadingName);
			op.progress = 1f;
			op.isDone = true;
		}

		internal static void Load(string sceneName)
		{
			foreach (var go in UnityEngine.Scene.objects.ToList())
				if (go.transform.parent == null && !go.keep) UnityEngine.Scene.DestroyNow(go);
			int index = builders.FindIndex(b => b.Key == sceneName);
			active = new Scene { name = sceneName };
			StandIn.Build(builders[index].Value);
		}

		internal static void Reset()
		{
			builders.Clear();
			active = new Scene();
			loading = null;
		}
	}
}
