// Stands in for Unity's SceneManager: loads the scenes that the host registered with Engine.RegisterScene.
namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		string m_Name;
		internal Scene(string name) { m_Name = name; }
		public string name { get { return m_Name; } }
	}

	public static class SceneManager
	{
		// Called inside a frame, the load happens at the end of that frame (like Unity); else at once.
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene(Engine.s_ActiveScene); }
	}
}
