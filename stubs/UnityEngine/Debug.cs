// Stands in for Unity's Debug: every log line goes to the player's output through Engine.Print.
namespace UnityEngine
{
    public static class Debug
    {
        static string S(object m) { return m == null ? "Null" : m.ToString(); }
        public static void Log(object message) { Engine.Print(S(message)); }
    }
}
