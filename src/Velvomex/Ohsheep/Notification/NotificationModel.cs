namespace Velvomex.Ohsheep.Notification
{
    using UnityEngine;
    using Utils;

    /// <summary>
    /// One entry of the HUD's notification list. bgColor is white unless a model sets its own.
    /// </summary>
    public abstract class NotificationModel
    {
        public NotificationType type;
        public NotificationViewType viewType;
        public Color bgColor = Color.white;

        public abstract void SaveState(int rewardId);

        public abstract void LoadState(int rewardId);
    }
}
