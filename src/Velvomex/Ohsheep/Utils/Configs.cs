namespace Velvomex.Ohsheep.Utils
{
    using UnityEngine;

    public static class Configs
    {
        /// <summary>
        /// The starter pack terms the server sends, as "key=value;key=value".
        /// </summary>
        public static string StarterPackData
        {
            get { return RemoteSettings.GetString("StarterPackData", string.Empty); }
        }
    }
}
