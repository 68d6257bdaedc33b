/*
 * Passes starter pack reminders to LocalNotification.Schedule, which takes the title before the
 * text.
 */
namespace Velvomex.Ohsheep.Game
{
    using LocalNotifications;

    public class LocalNotificationController
    {
        public void CreateStarterPackNotification(int id, int minutes, string text, string title)
        {
            LocalNotification.Schedule(id, minutes, title, text);
        }
    }
}
