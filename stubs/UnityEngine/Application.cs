// Stand-in for the Unity engine: Application (paths, platform, quit) on this machine.
using System;
using System.IO;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17 }
    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }
    public enum SystemLanguage { Chinese = 6, English = 10, ChineseSimplified = 40, ChineseTraditional = 41, Unknown = 42 }
    public enum ThreadPriority { Low = 0, BelowNormal = 1, Normal = 2, High = 4 }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        static string s_PersistentDataPath;

        /// <summary>The folder that ships with the game (the executable's folder).</summary>
        public static string dataPath { get; set; } = AppContext.BaseDirectory.TrimEnd('/', '\\');
        public static string streamingAssetsPath { get { return Path.Combine(dataPath, "StreamingAssets"); } }
        /// <summary>Where the game keeps what it saves; the start may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (s_PersistentDataPath == null)
                    s_PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "MirClient");
                return s_PersistentDataPath;
            }
            set { s_PersistentDataPath = value; }
        }
        public static string temporaryCachePath { get { return Path.GetTempPath(); } }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        /// <summary>
        /// Always false here, whatever platform says. Unity gives true while running inside the
        /// editor.
        /// </summary>
        public static bool isEditor { get { return false; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static bool isPlaying { get { return true; } }
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static int targetFrameRate { get; set; } = 30;
        public static bool runInBackground { get; set; }
        public static string version { get; set; } = "1.0.0";
        public static string productName { get; set; } = "MirClient";
        public static string identifier { get; set; } = "com.game.mir";
        public static string unityVersion { get { return "5.6.0f3"; } }
        /// <summary>
        /// Fixed at ChineseSimplified here. Unity reports the language of the operating system.
        /// </summary>
        public static SystemLanguage systemLanguage { get { return SystemLanguage.ChineseSimplified; } }
        public static ThreadPriority backgroundLoadingPriority { get; set; }

        /// <summary>
        /// Only sets the flag that FrameLoop.Run checks after each frame, so the process goes on.
        /// In a Unity player the application exits.
        /// </summary>
        public static void Quit() { FrameLoop.s_QuitRequested = true; }
        public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
        public static void ExternalCall(string functionName, params object[] args) { }

        internal static void Report(string text, LogType type)
        {
            LogCallback handler = logMessageReceived;
            if (handler != null) handler(text, string.Empty, type);
        }
    }
}
