/*
 * Each method makes one Analytics.CustomEvent call with a fixed event name. Tutorial milestones
 * and starter pack actions send the name alone. Only the two notification events carry data: the
 * NotificationType under the key "type".
 */
namespace Velvomex.Ohsheep.Analytic
{
    using System.Collections.Generic;
    using UnityEngine.Analytics;
    using Utils;

    /// <summary>
    /// One named analytics event for each step of the tutorial and each starter pack action.
    /// </summary>
    public static class AnalyticsController
    {
        public static void SendTutorialIntroAnalytics()
        {
            Analytics.CustomEvent("TutorialIntro");
        }

        public static void SendTutorialStartWithConcentrateAnalytics()
        {
            Analytics.CustomEvent("TutorialStartWithConcentrate");
        }

        public static void SendTutorialTapToMakeAnalytics()
        {
            Analytics.CustomEvent("TutorialTapToMake");
        }

        public static void SendTutorialFirstPlantAnalytics()
        {
            Analytics.CustomEvent("TutorialFirstPlant");
        }

        public static void SendTutorialInGoesAndOutComeAnalytics()
        {
            Analytics.CustomEvent("TutorialInGoesAndOutCome");
        }

        public static void SendTutorialCompleteAnalytics()
        {
            Analytics.CustomEvent("TutorialComplete");
        }

        public static void SendUINotificationAnalytics(NotificationType type)
        {
            // The enum value is boxed into the dictionary as it is. Every notification type shares
            // one event name, so types are told apart only by this parameter.
            Analytics.CustomEvent("UINotification", new Dictionary<string, object> { { "type", type } });
        }

        public static void SendUINotificationViewedAnalytics(NotificationType type)
        {
            Analytics.CustomEvent("UINotificationViewed", new Dictionary<string, object> { { "type", type } });
        }

        /// <summary>
        /// This sends the same name every time the offer is opened, however often that happens.
        /// </summary>
        public static void SendUIStarterPackAnalytics()
        {
            Analytics.CustomEvent("UIStarterPack");
        }

        public static void SendUIStarterPackBuyAnalytics()
        {
            Analytics.CustomEvent("UIStarterPackBuy");
        }
    }
}
