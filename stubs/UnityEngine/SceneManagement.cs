// Stand-in for Unity's scene manager (UnityEngine.SceneManagement): a load swaps the scene at the
// next frame; an async one waits for allowSceneActivation. Scene contents come from the host.
namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName)
		{
			Engine.pendingScene = sceneName;
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			Engine.pendingAsync = new AsyncOperation { sceneName = sceneName };
			return Engine.pendingAsync;
		}
	}
}
