// Stand-ins for the analytics service and the device's local notifications: each call writes one
// log line.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData = null)
        {
            string data = eventData == null ? "" : " " + string.Join(" ", eventData.Select(pair => pair.Key + "=" + pair.Value));
            Debug.Log("[analytics] " + customEventName + data);
        }
    }
}

namespace LocalNotifications
{
    public static class LocalNotification
    {
        public static void Schedule(int id, int minutes, string title, string text)
        {
            UnityEngine.Debug.Log("[local notification " + id + "] in " + minutes + " min: " + title + ": " + text);
        }
    }
}
