// Stands in for Unity's PlayerPrefs (ints only): kept in memory, written to a text file (PlayerPrefs.path) by Save().
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        // Host knob: the file that holds the prefs (a test uses a temporary one). Loaded lazily, reloaded when changed.
        public static string path = "playerprefs.txt";
        static Dictionary<string, int> s_Values;
        static string s_Loaded;

        // A reset is like restarting the game: what was not saved is lost.
        static PlayerPrefs() { Engine.onReset += () => s_Values = null; }

        static Dictionary<string, int> Values
        {
            get
            {
                if (s_Values != null && s_Loaded == path) return s_Values;
                s_Values = new Dictionary<string, int>();
                s_Loaded = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.LastIndexOf('\t');
                        if (tab >= 0) s_Values[line.Substring(0, tab)] = int.Parse(line.Substring(tab + 1), CultureInfo.InvariantCulture);
                    }
                return s_Values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { int v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, int> kv in Values)
                b.Append(kv.Key).Append('\t').Append(kv.Value.ToString(CultureInfo.InvariantCulture)).Append('\n');
            File.WriteAllText(path, b.ToString());
        }
    }
}
