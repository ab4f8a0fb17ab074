// A stand-in for the Unity engine (UnityEngine.SceneManagement and UnityEngine.Audio): not Unity's code, only what the game's scripts call.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            EngineHost.RequestLoad(sceneName);
        }
    }
}

namespace UnityEngine.Audio
{
    // Empty: the scripts only name this namespace.
    public class AudioMixer
    {
    }
}
