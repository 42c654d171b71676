// Stands in for Unity's PlayerPrefs: kept in memory, written to a text file (PlayerPrefs.path) by Save().
using System;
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
        static Dictionary<string, object> s_Values;
        static string s_Loaded;

        // A reset is like restarting the game: what was not saved is lost.
        static PlayerPrefs() { Engine.onReset += () => s_Values = null; }

        static Dictionary<string, object> Values
        {
            get
            {
                if (s_Values != null && s_Loaded == path) return s_Values;
                s_Values = new Dictionary<string, object>();
                s_Loaded = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length != 3) continue;
                        string key = Unescape(p[1]), v = Unescape(p[2]);
                        if (p[0] == "i") s_Values[key] = int.Parse(v, CultureInfo.InvariantCulture);
                        else if (p[0] == "f") s_Values[key] = float.Parse(v, CultureInfo.InvariantCulture);
                        else s_Values[key] = v;
                    }
                return s_Values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
        static string Unescape(string s)
        {
            StringBuilder b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { b.Append(s[i]); continue; }
                char c = s[++i];
                b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return b.ToString();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object v;
            return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue;
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Values[key] = value; }

        public static void Save()
        {
            StringBuilder b = new StringBuilder();
            foreach (KeyValuePair<string, object> kv in Values)
            {
                string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
                string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
                b.Append(t).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
            }
            File.WriteAllText(path, b.ToString());
        }
    }
}
