// Stand-in for the Unity engine: SceneManager, loading the scenes the host registered (not Unity's code).
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public struct Scene
	{
		public int buildIndex { get; internal set; }
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static int sceneCountInBuildSettings { get { return Engine.SceneCount; } }
		public static Scene GetActiveScene() { return new Scene { buildIndex = Engine.ActiveSceneIndex, name = Engine.ActiveSceneName }; }
		public static void LoadScene(int sceneBuildIndex) { Engine.RequestLoad(sceneBuildIndex, null); }
		public static void LoadScene(string sceneName) { Engine.RequestLoad(-1, sceneName); }
		/// <summary>
		/// The mode is ignored, so Additive loads like Single; Unity keeps the scenes already
		/// loaded.
		/// </summary>
		public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(sceneName); }
	}
}
