/*
 * Plays the reminder flow after the scripted tutorial route. It runs waits, taps and notification
 * commands, then searches the printed show output for notification, tab and page names. Reminder
 * counts come from subscribing to EventManager.HatcheryFillNotification. Saved data written
 * through DatabaseManager before Play.Restart shapes the returning player's start.
 */
using System.Text.RegularExpressions;
using Example;
using Velvomex.Ohsheep.Database;
using Velvomex.Ohsheep.Events;
using Velvomex.Ohsheep.Notification;
using Velvomex.Ohsheep.Utils;
using Xunit;

namespace Tests
{
    public class ReminderTests
    {
        /// <summary>
        /// Raises counted since this test subscribed. xUnit makes a new instance per test, so each
        /// test starts at zero.
        /// </summary>
        private int fills;

        [Fact]
        public void AnIdlePlayerGetsRemindersAndEachTapLeadsWhereItSays()
        {
            Scene scene = Play.AfterTutorial();
            // The hand hint is up at 60 s and gone 10 s later, when the two reminders appear.
            // Assert.Single after 65 more seconds proves neither is shown twice.
            Assert.Contains("BigHand", scene.Run("wait 60", "show"));
            string screen = scene.Run("wait 10", "show");
            Assert.DoesNotContain("BigHand", screen);
            Assert.Contains("ResearchNotification", screen);
            Assert.Contains("HatcheryFillNotification", screen);
            screen = scene.Run("wait 65", "show");
            Assert.Single(Regex.Matches(screen, "HatcheryFillNotification"));
            Assert.Single(Regex.Matches(screen, "ResearchNotification"));

            // A plain tap clears the hatchery-fill reminder from the screen.
            Assert.DoesNotContain("HatcheryFillNotification", scene.Run("tap", "show"));
            // Opening the research reminder leads to ResearchTab and removes that reminder.
            screen = scene.Run("notification", "show");
            Assert.Contains("ResearchTab", screen);
            Assert.DoesNotContain("ResearchNotification", screen);

            // After "tap 12" the house is not yet reported full; one further tap brings
            // HouseFullNotification.
            screen = scene.Run("tap 12", "show");
            Assert.DoesNotContain("HouseFullNotification", screen);
            screen = scene.Run("tap", "show");
            Assert.Contains("HouseFullNotification", screen);
            screen = scene.Run("notification", "show");
            // The house reminder opens BuildTab on HousePage, not on ShippingPage.
            Assert.Contains("BuildTab", screen);
            Assert.Contains("HousePage", screen);
            Assert.DoesNotContain("ShippingPage", screen);
        }

        [Fact]
        public void AFullHouseStopsTheRemindersAndAtMostFiveComeOnceThereIsRoom()
        {
            Scene scene = Play.AfterTutorial();
            EventManager.HatcheryFillNotification += () => fills++;
            // With the house full, 200 s give no fill raises and no research reminder.
            scene.Run("tap 14", "wait 200");
            Assert.Equal(0, fills);
            Assert.DoesNotContain("ResearchNotification", scene.Run("show"));

            scene.gameController.isoController.houseIsoController.UpgradeHouseAtIndex(1, 2);
            scene.Run("wait 600");
            // Exactly five raises over 600 s, not one per interval, is what bounds the reminders
            // once there is room.
            Assert.Equal(5, fills);
        }

        [Fact]
        public void ATapOnTheSixtySecondIntervalMovesItTo180()
        {
            // Saved before Restart, so the new scene reads them as a returning player's data and
            // skips the tutorial route.
            DatabaseManager.SetBool("TutorialCompletedKey", true);
            DatabaseManager.SetBool("HouseTutorialCompletedKey", true);
            DatabaseManager.SetInt("HouseLevel1", 1);
            Scene scene = Play.Restart();
            EventManager.HatcheryFillNotification += () => fills++;
            scene.Run("wait 130");
            Assert.Equal(1, fills);

            // The count stays at 1 for 200 s after the tap and reaches 2 within 50 s more. A
            // 60-second interval would have fired several times in that span.
            scene.Run("tap", "wait 200");
            Assert.Equal(1, fills);
            scene.Run("wait 50");
            Assert.Equal(2, fills);
        }

        [Fact]
        public void ShippingAndHatcheryEmptyNotificationsLeadWhereTheySay()
        {
            Scene scene = Play.AfterTutorial();
            // Added straight to the list; each "notification" command below opens them in the
            // order added, shipping first.
            scene.notifications.AddNotification(new GeneralNotificationModel(NotificationType.ShippingNotification, NotificationViewType.GeneralView));
            scene.notifications.AddNotification(new GeneralNotificationModel(NotificationType.HatcheryEmptyNotification, NotificationViewType.GeneralView));
            scene.notifications.AddNotification(new GeneralNotificationModel(NotificationType.EpicResearchNotification, NotificationViewType.GeneralView));
            string screen = scene.Run("show");
            // The expected text relies on Color.ToString's bracketed form from the Color stub.
            Assert.Contains("EpicResearchNotification color=" + Constants.EpicResearchNotificationColor, screen);

            screen = scene.Run("notification", "show");
            Assert.Contains("ShippingPage", screen);
            // Opening the shipping reminder leaves ShippingTutorialCountKey at 2.
            Assert.Equal(2, DatabaseManager.GetInt("ShippingTutorialCountKey", 0));

            screen = scene.Run("notification", "show");
            Assert.True(DatabaseManager.GetBool("CloningPodEmptyTutorialCompletedKey", false));
            // After the hatchery-empty reminder, the factory bar shows white at full fill.
            Assert.Contains("FactoryBar color=(1, 1, 1, 1) fill=1", screen);
        }
    }
}
