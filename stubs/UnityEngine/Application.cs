// Stands in for the Unity engine's Application: the player's paths (found from the repo root),
// platform, frame rate, and Quit, which sets a flag that the host reads.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string s_Root;

        /// <summary>The folder holding Client.sln (GAME_DATA_ROOT overrides), found by walking up
        /// from the current directory and from the program's own folder.</summary>
        internal static string root
        {
            get
            {
                if (s_Root != null) return s_Root;
                string env = Environment.GetEnvironmentVariable("GAME_DATA_ROOT");
                if (!string.IsNullOrEmpty(env)) return s_Root = Path.GetFullPath(env);
                foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                        if (File.Exists(Path.Combine(d.FullName, "Client.sln"))) return s_Root = d.FullName;
                return s_Root = Directory.GetCurrentDirectory();
            }
        }

        public static string dataPath { get { return Path.Combine(root, "Assets"); } }

        public static string streamingAssetsPath { get { return Path.Combine(root, "Assets", "StreamingAssets"); } }

        /// <summary>Where the player keeps what it writes: &lt;root&gt;/.persistent (GAME_PERSISTENT_PATH overrides).</summary>
        public static string persistentDataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAME_PERSISTENT_PATH");
                string path = string.IsNullOrEmpty(env) ? Path.Combine(root, ".persistent") : env;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>A desktop player.</summary>
        public static RuntimePlatform platform
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; }
        }

        public static int targetFrameRate { get; set; } = 30;

        public static bool isPlaying { get { return true; } }

        public static string version { get { return "1.0"; } }

        /// <summary>Set by Quit; the host stops when it sees it.</summary>
        public static bool isQuitting { get; private set; }

        public static void Quit()
        {
            isQuitting = true;
        }

        public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }

        internal static void ResetState()
        {
            isQuitting = false;
            targetFrameRate = 30;
        }
    }
}
