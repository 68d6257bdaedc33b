// Stand-in for Unity's PlayerPrefs, kept in a key=value file so that a second start sees the first
// one's data, and for the remote settings server that sends the starter pack terms.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// The file is named by the environment variable PLAYERPREFS_FILE, else playerprefs.txt beside
    /// the program. Every change is written at once.
    /// </summary>
    public static class PlayerPrefs
    {
        private static Dictionary<string, string> values;

        private static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.txt"); }
        }

        private static Dictionary<string, string> Values
        {
            get { return values ?? (values = KeyValueFile.Read(FilePath)); }
        }

        public static bool HasKey(string key)
        {
            return Values.ContainsKey(key);
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return HasKey(key) && int.TryParse(Values[key], out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return HasKey(key) ? Values[key] : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void DeleteAll()
        {
            values = new Dictionary<string, string>();
            Save();
        }

        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
        }
    }

    /// <summary>
    /// Remote settings from the key=value file named by REMOTE_SETTINGS_FILE, else the
    /// remote-settings.txt shipped beside the program. The file is read on each call.
    /// </summary>
    public static class RemoteSettings
    {
        public static string GetString(string key, string defaultValue = "")
        {
            string file = Environment.GetEnvironmentVariable("REMOTE_SETTINGS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "remote-settings.txt");
            string value;
            return KeyValueFile.Read(file).TryGetValue(key, out value) ? value : defaultValue;
        }
    }

    internal static class KeyValueFile
    {
        /// <summary>key=value lines, split at the first '='; a missing file reads as empty.</summary>
        internal static Dictionary<string, string> Read(string path)
        {
            Dictionary<string, string> values = new Dictionary<string, string>();
            if (!File.Exists(path)) return values;
            foreach (string line in File.ReadAllLines(path))
            {
                int split = line.IndexOf('=');
                if (split > 0) values[line.Substring(0, split).Trim()] = line.Substring(split + 1).Trim();
            }
            return values;
        }
    }
}
