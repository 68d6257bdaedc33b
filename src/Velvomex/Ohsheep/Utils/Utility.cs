namespace Velvomex.Ohsheep.Utils
{
    using Database;
    using System.Collections.Generic;

    public static class Utility
    {
        /// <summary>
        /// True once the starter pack screen has been closed; StarterPackEventManager stores the flag.
        /// </summary>
        public static bool IsStarterPackClicked()
        {
            return DatabaseManager.GetBool("isStarterPackClicked", false);
        }

        /// <summary>
        /// Parses "key=value;key=value"; an entry without '=' is skipped.
        /// </summary>
        public static Dictionary<string, string> CustomStringtoDictionary(string data)
        {
            Dictionary<string, string> result = new Dictionary<string, string>();
            foreach (string entry in data.Split(';'))
            {
                string[] pair = entry.Split(new[] { '=' }, 2);
                if (pair.Length == 2) result[pair[0].Trim()] = pair[1].Trim();
            }
            return result;
        }

        /// <summary>
        /// The value of key, or an empty string when the key is missing.
        /// </summary>
        public static string GetValue(this Dictionary<string, string> dictionary, string key)
        {
            string value;
            return dictionary.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
