/*
 * Static events that let senders reach listeners without holding references to them. Listeners
 * such as NotificationController and IAPManager subscribe in OnEnable and unsubscribe in
 * OnDisable. Each Do method first checks for a null delegate, so raising an event with no
 * listeners does nothing.
 */
namespace Velvomex.Ohsheep.Events
{
    using System;

    /// <summary>
    /// Game-wide events; each Do… method raises its event for whoever listens.
    /// </summary>
    public static class EventManager
    {
        public static event Action<StarterPackEvent> UpdateStarterPack;
        public static event Action<int> BuyProduct;
        public static event Action<bool, float, bool> HouseWarningNotification;
        public static event Action HatcheryFillNotification;
        public static event Action ResearchNotification;

        public static void DoUpdateStarterPack(StarterPackEvent starterPackEvent)
        {
            if (UpdateStarterPack != null) UpdateStarterPack(starterPackEvent);
        }

        public static void DoBuyProduct(int productNumber)
        {
            if (BuyProduct != null) BuyProduct(productNumber);
        }

        /// <summary>
        /// NotificationController acts only on enable. It ignores percent and animateScale.
        /// </summary>
        public static void DoHouseWarningNotification(bool enable, float percent, bool animateScale)
        {
            if (HouseWarningNotification != null) HouseWarningNotification(enable, percent, animateScale);
        }

        public static void DoFireHatcheryFillNotificationEvent()
        {
            if (HatcheryFillNotification != null) HatcheryFillNotification();
        }

        public static void DoFireResearchNotificationEvent()
        {
            if (ResearchNotification != null) ResearchNotification();
        }
    }
}
