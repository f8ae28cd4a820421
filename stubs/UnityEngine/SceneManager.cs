// Stand-in for part of the Unity engine: SceneManager (loads done by the engine at the end of a frame).
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // Done at the end of this frame: every root not kept by DontDestroyOnLoad destroyed, then the registered scene built.
    public static void LoadScene(string sceneName) => Engine.RequestLoad(sceneName, null);
    // Done at the end of the next frame; progress then reaches 1.
    public static AsyncOperation LoadSceneAsync(string sceneName)
    {
        AsyncOperation op = new AsyncOperation { requestedFrame = Engine.frameCount };
        Engine.RequestLoad(sceneName, op);
        return op;
    }
}
