// Stand-in for Unity's scene management (UnityEngine.SceneManagement): a build list of scene names set by the host.
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	public static class SceneManager
	{
		internal static int active;

		public static Scene GetActiveScene()
		{
			return new Scene { name = Player.Scenes[active], buildIndex = active };
		}

		public static void LoadScene(string sceneName) { LoadScene(Player.Scenes.IndexOf(sceneName)); }

		/// <summary>Makes the scene active and destroys every object that was not marked DontDestroyOnLoad.</summary>
		public static void LoadScene(int sceneBuildIndex)
		{
			foreach (var go in GameObject.all.ToArray())
			{
				if (go.transform.parent == null && !go.dontDestroyOnLoad) Object.Destroy(go);
			}
			active = sceneBuildIndex;
		}
	}
}
