/*
 * Fixes a notification to the screenshot-sharing type, shown through the map screenshot view.
 */
using Velvomex.Ohsheep.Utils;

namespace Velvomex.Ohsheep.Notification
{
	public class ShareScreenShotNotificationModel : NotificationModel
	{
		public ShareScreenShotNotificationModel ()
		{
			this.type = NotificationType.ShareScreenShotNotification;
			this.viewType = NotificationViewType.MapScreenShotView;
			// The background reuses the ads notification color from Constants, the same source the
			// general model uses.
			this.bgColor = Constants.AdsNotificationColor;
		}
		#region implemented abstract members of NotificationModel

		public override void SaveState (int rewardId)
		{
			
		}

		public override void LoadState (int rewardId)
		{
			
		}
		#endregion
	}
}
