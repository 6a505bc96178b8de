// Stand-in for the engine's UnityEngine.SceneManagement: the game imports the namespace but calls
// nothing in it, so it only holds an empty SceneManager.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
