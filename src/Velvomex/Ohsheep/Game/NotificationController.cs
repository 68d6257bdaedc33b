/*
 * Keeps the ordered list of pending notifications and rebuilds the HUD's child objects from it
 * after each change. While enabled, it turns three EventManager events into general notifications.
 * AddNotification drops a type that is already listed. A tap removes the entry at its index,
 * rebuilds the view, and then reports the closed type to the tutorial through
 * GameController.SharedInstance.
 */
namespace Velvomex.Ohsheep.Game
{
    using Events;
    using Notification;
    using System.Collections.Generic;
    using Tutorial;
    using UnityEngine;
    using UnityEngine.UI;
    using Utils;

    /// <summary>
    /// The HUD's notification list: one notification a type, each shown in its bgColor. A tap
    /// closes it and calls the tutorial's handler for its type.
    /// </summary>
    public class NotificationController : MonoBehaviour
    {
        private List<NotificationModel> notifications = new List<NotificationModel>();

        private void OnEnable()
        {
            EventManager.HatcheryFillNotification += HatcheryFillNotificationRecieved;
            EventManager.ResearchNotification += ResearchNotificationRecieved;
            // Subscribing only while enabled means a disabled controller misses these events and
            // does not queue them.
            EventManager.HouseWarningNotification += HouseWarningRecieved;
        }

        private void OnDisable()
        {
            EventManager.HatcheryFillNotification -= HatcheryFillNotificationRecieved;
            EventManager.ResearchNotification -= ResearchNotificationRecieved;
            EventManager.HouseWarningNotification -= HouseWarningRecieved;
        }

        private void HatcheryFillNotificationRecieved()
        {
            AddNotification(new GeneralNotificationModel(NotificationType.HatcheryFillNotification, NotificationViewType.GeneralView));
        }

        private void ResearchNotificationRecieved()
        {
            AddNotification(new GeneralNotificationModel(NotificationType.ResearchNotification, NotificationViewType.GeneralView));
        }

        private void HouseWarningRecieved(bool enable, float percent, bool animateScale)
        {
            // Only enable set to true adds a warning. A call with false leaves an existing house
            // warning listed.
            if (enable)
            {
                AddNotification(new GeneralNotificationModel(NotificationType.HouseFullNotification, NotificationViewType.GeneralView));
            }
        }

        /// <summary>
        /// A notification of a type already on show is not added again.
        /// </summary>
        public void AddNotification(NotificationModel notification)
        {
            // Example: a second HatcheryFillNotification arriving while one is listed is dropped,
            // and no rebuild happens.
            if (!notifications.Exists(n => n.type == notification.type))
            {
                notifications.Add(notification);
                ShowNotifications();
            }
        }

        public void RemoveNotification(NotificationType type)
        {
            // This removes every entry of the type, or none if the type is absent. The view is
            // rebuilt either way.
            notifications.RemoveAll(n => n.type == type);
            ShowNotifications();
        }

        public void OnNotificationTapped(int index)
        {
            // The index must lie inside the list. The entry is read before it is removed, so its
            // type still drives the switch below.
            NotificationModel notification = notifications[index];
            notifications.RemoveAt(index);
            // The view is rebuilt before the tutorial handler runs.
            ShowNotifications();

            TutorialController tutorial = GameController.SharedInstance.tutorialController;
            // A type with no case here is closed without telling the tutorial.
            switch (notification.type)
            {
                case NotificationType.ResearchNotification:
                    tutorial.ResearchNotificationClosed();
                    break;
                case NotificationType.HouseFullNotification:
                    tutorial.HouseWarningClosed();
                    break;
                case NotificationType.ShippingNotification:
                    tutorial.ShippingWarningClosed();
                    break;
                case NotificationType.HatcheryEmptyNotification:
                    tutorial.HatcheryEmptyWarningClosed();
                    break;
                case NotificationType.HatcheryFillNotification:
                    tutorial.HatcheryFillWarningClosed();
                    break;
            }
        }

        private void ShowNotifications()
        {
            // All existing children are removed first. Then one child per entry is created in list
            // order, named after its type and tinted with its bgColor.
            while (transform.childCount > 0)
            {
                Destroy(transform.GetChild(0).gameObject);
            }
            foreach (NotificationModel notification in notifications)
            {
                GameObject item = new GameObject(notification.type.ToString());
                item.AddComponent<Image>().color = notification.bgColor;
                item.transform.SetParent(transform, false);
            }
        }
    }
}
