// Stands in for Unity's Application: host-settable platform; OpenURL and Quit print `url …` / `quit`.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static int targetFrameRate = -1;
        public static bool runInBackground;
        public static string version = "1.0";
        public static string productName = "Game";

        static Application() { Engine.onReset += () => { platform = RuntimePlatform.WindowsEditor; targetFrameRate = -1; }; }

        public static bool isPlaying { get { return true; } }
        public static bool isEditor { get { return platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.OSXEditor; } }
        public static bool isMobilePlatform { get { return platform == RuntimePlatform.Android || platform == RuntimePlatform.IPhonePlayer; } }
        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static string persistentDataPath { get { return Directory.GetCurrentDirectory(); } }
        public static string temporaryCachePath { get { return Path.GetTempPath().TrimEnd('/', '\\'); } }

        public static void OpenURL(string url) { Engine.Print("url " + url); }
        public static void Quit() { Engine.Print("quit"); }
    }
}
