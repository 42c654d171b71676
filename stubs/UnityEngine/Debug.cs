// Stands in for Unity's Debug: every log line goes to the player's output through Engine.Print.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        static string S(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { Engine.Print(S(message)); }
        public static void Log(object message, Object context) { Log(message); }
        public static void LogFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogWarning(object message) { Log(message); }
        public static void LogWarning(object message, Object context) { Log(message); }
        public static void LogWarningFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogError(object message) { Log(message); }
        public static void LogError(object message, Object context) { Log(message); }
        public static void LogErrorFormat(string format, params object[] args) { Log(string.Format(format, args)); }
        public static void LogException(Exception exception) { Log(exception.GetType().Name + ": " + exception.Message); }
        public static void Assert(bool condition) { if (!condition) Log("Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Log(message); }
    }
}
