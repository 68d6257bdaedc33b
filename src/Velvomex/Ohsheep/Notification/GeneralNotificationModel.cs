/*
 * Builds a notification model whose type and view type both come from the caller, unlike the
 * sibling models that fix their own type in the constructor.
 */
using Velvomex.Ohsheep.Utils;

using UnityEngine;


namespace Velvomex.Ohsheep.Notification
{
	public class GeneralNotificationModel : NotificationModel
	{
		public GeneralNotificationModel (NotificationType nType, NotificationViewType nViewType)
		{
			this.type = nType;
			this.viewType = nViewType;

			// Only the epic research type sets a background color here; any other type leaves
			// bgColor as the base class holds it.
			if (nType == NotificationType.EpicResearchNotification) {
				this.bgColor = Constants.EpicResearchNotificationColor;
			}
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
