// Stand-in for the Unity engine's Application: the player's paths, platform and frame rate, and
// Quit, which sets a flag that the host reads.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        private static string dataRoot = Environment.GetEnvironmentVariable("GAME_DATA_ROOT") ?? Directory.GetCurrentDirectory();

        /// <summary>Where the player keeps what it writes (PlayerPrefs, downloads, the data file).</summary>
        public static string persistentDataPath
        {
            get { return Path.Combine(dataRoot, "persistent"); }
        }

        /// <summary>The shipped Assets/StreamingAssets folder.</summary>
        public static string streamingAssetsPath
        {
            get { return Path.Combine(dataRoot, "Assets", "StreamingAssets"); }
        }

        public static void SetDataRoot(string root)
        {
            dataRoot = root;
        }
    }
}
