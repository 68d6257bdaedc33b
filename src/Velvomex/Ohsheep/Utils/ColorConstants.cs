/*
 * A shared static palette of Unity colors. Some entries give channels directly as 0–1 floats,
 * others as 0–255 values divided by 255, and three-argument constructors leave alpha at 1. The
 * fields are public static and not readonly, so a reassignment anywhere is seen by every reader.
 */
namespace Velvomex.Ohsheep.Utils
{
    using UnityEngine;

    public class ColorConstants
    {
        #region public colors

        public static Color lightBlue = new Color(0.10192f, 0.58408f, 0.78400004f);
        public static Color darkPink = new Color(0.58016f, 0.18424f, 0.77224f);
        public static Color darkGreen = new Color(0.14896f, 0.68992f, 0.05096f);
        public static Color darkYellow = new Color(0.9996f, 0.8036f, 0f);
        public static Color darkRed = new Color(0.69384f, 0.08624f, 0.08624f);

        public static Color darkGreenResearch = new Color(1f / 255, 73f / 255, 6f / 255, 1);

        public static Color green = new Color(42f / 255, 189f / 255, 79f / 255, 1.0f);

        public static Color customYellow = new Color(255f / 255, 236f / 255, 84f / 255, 1.0f);

        /// <summary>
        /// All three channels are 0, with alpha 0.7.
        /// </summary>
        public static Color customGray = new Color(0f / 255, 0f / 255, 0f / 255, 0.7f);

        public static Color lightGray = new Color(0.772f, 0.772f, 0.772f, 1.0f);

        public static Color lightPurple = new Color(183f / 255, 91f / 255, 225f / 255, 1.0f);

        /// <summary>
        /// Four entries, so valid indexes run from 0 to 3.
        /// </summary>
        public static Color[] sponsorColor = { new Color(0.21168f, 0.3528f, 0.588f), new Color(0.91728f, 0.32144f, 0.22736001f), new Color(0.16072f, 0.63896f, 0.9408f), new Color(0.3136f, 0.4508f, 0.59192f) };
        #endregion public colors
    }
}
