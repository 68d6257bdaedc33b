/*
 * Fixes a notification to the virality onboarding type and view, with a light blue background.
 */
using Velvomex.Ohsheep.Utils;

namespace Velvomex.Ohsheep.Notification
{
	public class ViralityOnBoardingNotificationModel : NotificationModel
	{
		public ViralityOnBoardingNotificationModel ()
		{
			this.type = NotificationType.ViralityOnBoardingNotification;
			this.viewType = NotificationViewType.ViralityOnBoardingView;
			// This color comes from ColorConstants, where the general and screenshot models draw
			// theirs from Constants.
			this.bgColor = ColorConstants.lightBlue;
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
