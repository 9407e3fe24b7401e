// Stand-in for UnityEngine.Application (Unity 4 API): the data paths (settable by the host; dataPath
// ends in "/Assets"), the platform (Android by default, as the game targets it), Quit (stops the
// PlayerLoop runners), LoadLevel (destroys the roots not kept by DontDestroyOnLoad) and
// LoadLevelAdditiveAsync (adds the level of a loaded scene bundle as a root of its name).
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string Slashes(string path)
        {
            return path.Replace('\\', '/');
        }

        public static string dataPath { get; set; } = Slashes(Path.Combine(Directory.GetCurrentDirectory(), "Assets"));

        public static string streamingAssetsPath { get; set; } = dataPath + "/StreamingAssets";

        public static string persistentDataPath { get; set; } = Slashes(Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistent"));

        public static RuntimePlatform platform { get; set; } = RuntimePlatform.Android;

        public static bool isPlaying
        {
            get { return true; }
        }

        public static int targetFrameRate { get; set; } = -1;

        public static void Quit()
        {
            PlayerLoop.quit = true;
        }

        public static void LoadLevel(string name)
        {
            Scene.DestroySceneRoots();
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
        {
            foreach (AssetBundle bundle in AssetBundle.s_Live)
            {
                GameObject level = bundle.Load(levelName, typeof(GameObject)) as GameObject;
                if (level != null)
                {
                    Object.Instantiate(level).name = levelName;
                    break;
                }
            }
            return new AsyncOperation();
        }
    }

    public enum RuntimePlatform
    {
        WindowsPlayer = 2,
        WindowsEditor = 7,
        Android = 11,
        LinuxPlayer = 13
    }
}
