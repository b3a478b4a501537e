// Stand-in for the Unity engine: Application, the running game's settings, level name and save folder.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;

        public static bool isPlaying => true;

        public static string loadedLevelName { get; internal set; } = "Main";

        public static void LoadLevel(string name) { loadedLevelName = name; }

        // The folder named by the GAME_DATA environment variable, else "game-data" in the temp folder; made if missing.
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_DATA");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetTempPath(), "game-data");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }
}
