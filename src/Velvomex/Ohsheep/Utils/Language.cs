/*
 * Loads localised texts from the Strings text asset in Resources once, on the first use of
 * Instance, and serves them by key. LanguageConstants holds the keys used elsewhere.
 */
namespace Velvomex.Ohsheep.Utils
{
    using System.Collections.Generic;
    using UnityEngine;

    /// <summary>
    /// Texts from the key=value lines of Resources/Strings; a missing key shows as itself.
    /// </summary>
    public class Language
    {
        private static Language instance;
        private Dictionary<string, string> texts = new Dictionary<string, string>();

        private Language()
        {
            // Lines are split on '\n' only, so a trailing '\r' from Windows line endings is
            // removed by the Trim calls below.
            TextAsset strings = Resources.Load<TextAsset>("Strings");
            foreach (string line in strings.text.Split('\n'))
            {
                // A limit of 2 keeps any later '=' in the value, so "a=b=c" stores key "a" with
                // "b=c". A line without '=' is skipped, and a repeated key keeps its last value.
                string[] pair = line.Split(new[] { '=' }, 2);
                if (pair.Length == 2) texts[pair[0].Trim()] = pair[1].Trim();
            }
        }

        public static Language Instance
        {
            get { return instance ?? (instance = new Language()); }
        }

        public string GetText(string key)
        {
            string text;
            return texts.TryGetValue(key, out text) ? text : key;
        }
    }

    public static class LanguageConstants
    {
        public const string StarterPackBubble = "StarterPackBubble";
        public const string NewPet = "NewPet";
        public const string StarterPackLocalNotification1 = "StarterPackLocalNotification1";
        public const string StarterPackLocalNotification2 = "StarterPackLocalNotification2";
        public const string StarterPackTitleLocalNotification1 = "StarterPackTitleLocalNotification1";
        public const string StarterPackTitleLocalNotification2 = "StarterPackTitleLocalNotification2";
        public const string TutorialString = "Tutorial_";
    }
}
