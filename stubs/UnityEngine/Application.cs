// Stands in for Unity's Application: host-settable platform; OpenURL and Quit print `url …` / `quit`.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.WindowsEditor;
        public static int targetFrameRate = -1;

        static Application() { Engine.onReset += () => { platform = RuntimePlatform.WindowsEditor; targetFrameRate = -1; }; }

        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

        /// <summary>
        /// Unity opens the URL in the system browser; this stub only prints it, so nothing opens.
        /// </summary>
        public static void OpenURL(string url) { Engine.Print("url " + url); }
        public static void Quit() { Engine.Print("quit"); }
    }
}
