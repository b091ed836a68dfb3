// Stand-in for Unity's UnityEngine.SceneManagement: only the active scene's name.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		public static Scene GetActiveScene()
		{
			Scene scene = new Scene();
			scene.name = Application.loadedLevelName;
			return scene;
		}
	}
}
