// Stand-in for Unity's engine: PlayerPrefs, kept in a text file (StandInHost.PrefsPath) and written on each change.
// One line a key: key, type (i, f or s) and value, tab-separated, with \\, \t, \n and \r escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);
        static string loadedFrom;

        static SortedDictionary<string, object> Values
        {
            get
            {
                if (loadedFrom != StandInHost.PrefsPath) Load(StandInHost.PrefsPath);
                return values;
            }
        }

        public static int GetInt(string key) => Values.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => Values.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => Values.TryGetValue(key, out object v) && v is string s ? s : "";

        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { Values.Clear(); Write(); }

        static void Set(string key, object value)
        {
            Values[key] = value;
            // Each change rewrites the whole file at once; Unity keeps changes in memory until
            // Save is called or the application quits.
            Write();
        }

        internal static string Text(object value) =>
            value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);

        internal static IEnumerable<KeyValuePair<string, string>> All() =>
            Values.Select(p => new KeyValuePair<string, string>(p.Key, Text(p.Value))).ToList();

        static void Load(string path)
        {
            values.Clear();
            loadedFrom = path;
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
            {
                string[] parts = line.Split('\t');
                if (parts.Length != 3) continue;
                string key = Unescape(parts[0]), text = Unescape(parts[2]);
                switch (parts[1])
                {
                    case "i": values[key] = int.Parse(text, CultureInfo.InvariantCulture); break;
                    case "f": values[key] = float.Parse(text, CultureInfo.InvariantCulture); break;
                    case "s": values[key] = text; break;
                }
            }
        }

        static void Write()
        {
            string dir = Path.GetDirectoryName(Path.GetFullPath(loadedFrom));
            if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
            File.WriteAllLines(loadedFrom, values.Select(p =>
                Escape(p.Key) + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Escape(Text(p.Value))), new UTF8Encoding(false));
        }

        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");

        static string Unescape(string s)
        {
            var sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }
    }
}
