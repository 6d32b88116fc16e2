// Stands in for the Unity engine: SceneManager (the load happens at the end of the frame, see Engine).
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pending = sceneName;
    }
}
