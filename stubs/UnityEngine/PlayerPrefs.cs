// Stands in for the Unity engine: PlayerPrefs (ints in memory, kept in the file Engine.PrefsPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> prefs = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static bool HasKey(string key) => prefs.ContainsKey(key);
        public static void DeleteKey(string key) => prefs.Remove(key);

        public static void Save()
        {
            // Writes sorted key=value lines to a plain file and prints a line, while Unity keeps
            // prefs in the platform's own store, such as the Windows registry.
            if (Engine.PrefsPath != null) File.WriteAllLines(Engine.PrefsPath, prefs.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value));
            Engine.Out.WriteLine("save");
        }

        internal static void Load(string path)
        {
            prefs.Clear();
            if (path == null || !File.Exists(path)) return;
            foreach (var l in File.ReadAllLines(path))
            {
                int i = l.LastIndexOf('=');
                if (i > 0) prefs[l.Substring(0, i)] = int.Parse(l.Substring(i + 1));
            }
        }
    }
}
