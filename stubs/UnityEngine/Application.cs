// Part of the stand-in for the Unity engine: Application (paths, platform, levels, URLs, quit).
// Scenes are not files here: the host registers SceneBuilder, which builds the objects of a level.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13
    }

    public static class Application
    {
        private static string dataPathValue;
        private static string persistentDataPathValue;
        private static string temporaryCachePathValue;

        // The Assets folder (002_Assets/src/Assets of the project unless the host sets it).
        public static string dataPath
        {
            get { return dataPathValue ?? (dataPathValue = FindAssetsFolder()); }
            set { dataPathValue = value; }
        }

        public static string persistentDataPath
        {
            get { return persistentDataPathValue ?? (persistentDataPathValue = UserFolder("data")); }
            set { persistentDataPathValue = value; }
        }

        public static string temporaryCachePath
        {
            get { return temporaryCachePathValue ?? (temporaryCachePathValue = Path.Combine(Path.GetTempPath(), "unity-standin", "cache")); }
            set { temporaryCachePathValue = value; }
        }

        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        public static bool isPlaying { get { return true; } }

        public static bool isEditor { get { return false; } }

        public static int loadedLevel { get; private set; }

        // Set by the host: builds the objects of level n (called by LoadLevel).
        public static Action<int> SceneBuilder;

        // Destroys every object not kept by DontDestroyOnLoad, builds the level, then sends
        // OnLevelWasLoaded(level) to the scripts.
        public static void LoadLevel(int index)
        {
            Scene.DestroySceneObjects();
            loadedLevel = index;
            if (SceneBuilder != null)
            {
                Scene.BeginDefer();
                try
                {
                    SceneBuilder(index);
                }
                finally
                {
                    Scene.EndDefer();
                }
            }
            foreach (GameObject go in Scene.AllObjects(false))
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour mb && !mb.destroyed) Messages.Send(mb, "OnLevelWasLoaded", index);
                }
            }
        }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL " + url);
        }

        public static void Quit()
        {
            PlayerLoop.quitRequested = true;
        }

        internal static void Reset() { loadedLevel = 0; }

        private static string FindAssetsFolder()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
            {
                for (string dir = start; dir != null; dir = Path.GetDirectoryName(dir))
                {
                    string candidate = Path.Combine(dir, "002_Assets", "src", "Assets");
                    if (Directory.Exists(candidate)) return candidate;
                }
            }
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        }

        private static string UserFolder(string name)
        {
            string baseDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            if (string.IsNullOrEmpty(baseDir)) baseDir = Path.GetTempPath();
            return Path.Combine(baseDir, "unity-standin", name);
        }
    }
}
