// Stand-in for the Unity engine (no registry serves it): saved preferences, the system language,
// opening an address and the log.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Kept in PlayerPrefs.txt in the working folder, one "key<tab>value" a line.</summary>
    public static class PlayerPrefs
    {
        private const string FileName = "PlayerPrefs.txt";
        private static readonly Dictionary<string, int> _values = File.Exists(FileName)
            ? File.ReadAllLines(FileName).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => _values.TryGetValue(key, out int value) ? value : defaultValue;

        public static void SetInt(string key, int value)
        {
            _values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            _values.Clear();
            Save();
        }

        private static void Save() => File.WriteAllLines(FileName, _values.Select(p => p.Key + "\t" + p.Value));
    }

    public enum SystemLanguage
    {
        English,
        Russian,
        Unknown
    }

    public static class Application
    {
        /// <summary>The machine's UI language, as the locale variables give it (LANG=ru_RU.UTF-8 is Russian).</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string locale = new[] { "LC_ALL", "LC_MESSAGES", "LANG" }.Select(Environment.GetEnvironmentVariable).FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? "";
                return locale.StartsWith("ru") ? SystemLanguage.Russian : locale.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        /// <summary>There is no browser here, so the address is printed.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }
}
