// Stand-in for UnityEngine.Application: the data folder (<cwd>/GameData, or the folder that GAME_DATA_PATH names),
// the platform, and Quit/OpenURL, which are recorded rather than done.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static string dataPath
        {
            get
            {
                string env = Environment.GetEnvironmentVariable("GAME_DATA_PATH");
                return !string.IsNullOrEmpty(env) ? env : Path.Combine(Directory.GetCurrentDirectory(), "GameData");
            }
        }

        public static RuntimePlatform platform => RuntimePlatform.WindowsPlayer;
        public static bool isPlaying => true;
        public static int targetFrameRate { get; set; } = -1;

        // Set by Quit, which sends OnApplicationQuit to the scripts but ends no process: the host or the test looks at it.
        public static bool quitRequested { get; private set; }
        // The last URL that OpenURL was asked to open.
        public static string lastOpenedURL { get; private set; }

        public static void Quit()
        {
            Debug.Log("Application.Quit");
            if (quitRequested) return;
            quitRequested = true;
            EngineLoop.SendToActive("OnApplicationQuit");
        }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Debug.Log("Application.OpenURL: " + url);
        }

        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        internal static void RaiseLog(string condition, string stackTrace, LogType type) => logMessageReceived?.Invoke(condition, stackTrace, type);

        internal static void Reset()
        {
            quitRequested = false;
            lastOpenedURL = null;
            targetFrameRate = -1;
        }
    }
}
