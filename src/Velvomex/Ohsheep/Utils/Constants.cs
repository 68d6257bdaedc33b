/*
 * Colours for epic research and ad notifications, copied from ColorConstants when the class first
 * loads.
 */
namespace Velvomex.Ohsheep.Utils
{
    using UnityEngine;

    public static class Constants
    {
        public static Color EpicResearchNotificationColor = ColorConstants.lightPurple;
        public static Color AdsNotificationColor = ColorConstants.darkYellow;
    }
}
