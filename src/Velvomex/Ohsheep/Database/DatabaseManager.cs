/*
 * Stores flags, counters and times in PlayerPrefs under caller-given keys. Each getter returns its
 * default when the key has never been written.
 */
namespace Velvomex.Ohsheep.Database
{
    using System;
    using System.Globalization;
    using UnityEngine;

    /// <summary>
    /// Saved game state over PlayerPrefs: bools as 0 or 1, times as round-trip strings.
    /// </summary>
    public static class DatabaseManager
    {
        public static bool GetBool(string key, bool defaultValue)
        {
            // Any stored int other than 1, such as 2, reads back as false.
            return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1;
        }

        public static void SetBool(string key, bool value)
        {
            PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static int GetInt(string key, int defaultValue)
        {
            return PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
        }

        public static DateTime GetTime(string key, DateTime defaultValue)
        {
            string value = PlayerPrefs.GetString(key, string.Empty);
            // An empty stored string counts as absent. A non-empty string that isn't a valid date
            // makes DateTime.Parse throw. RoundtripKind restores the Utc or Local kind that the
            // "o" format wrote.
            return value.Length == 0 ? defaultValue : DateTime.Parse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
        }

        public static void SetTime(string key, DateTime value)
        {
            PlayerPrefs.SetString(key, value.ToString("o", CultureInfo.InvariantCulture));
        }
    }
}
