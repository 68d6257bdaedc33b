/*
 * Fixes a notification to the puzzle-piece-found type and view, with a yellow background.
 */
using Velvomex.Ohsheep.Utils;

namespace Velvomex.Ohsheep.Notification
{
	public class PuzzlePieceFoundNotificationModel : NotificationModel
	{
		public PuzzlePieceFoundNotificationModel ()
		{
			this.type = NotificationType.PuzzlePieceFoundNotification;
			this.viewType = NotificationViewType.PuzzlePieceFoundView;
			// Unity's linear property converts the gamma-space yellow to linear color space before
			// it is stored.
			this.bgColor = UnityEngine.Color.yellow.linear;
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
