/*
 * Tests the first-run tutorial through the Play harness. A new player is walked through speech
 * bubbles with "bubble" commands and through the sheep-making step with "tap" commands, some of
 * them given a count. Each step is checked through the bubble text, camera position, hint hands
 * and HUD parts in the rendered scene. Completion is stored through DatabaseManager keys, so a
 * restart can show whether the tutorial is skipped.
 */
using Example;
using UnityEngine;
using Velvomex.Ohsheep.Database;
using Xunit;

namespace Tests
{
    public class TutorialTests
    {
        [Fact]
        public void ANewPlayerStartsOnTheFirstBubbleAndAFinishedOneInPlay()
        {
            // A new player opens on the "Welcome!" bubble, and the MissionBar stays hidden.
            string screen = Play.NewPlayer().Run("wait 1", "show");
            Assert.Contains("BigSpeechText \"Welcome!\"", screen);
            Assert.DoesNotContain("MissionBar", screen);

            // Setting the completion key before a restart is enough to skip the bubbles entirely.
            DatabaseManager.SetBool("TutorialCompletedKey", true);
            Assert.DoesNotContain("CharacterBubbleContainer", Play.Restart().Run("wait 1", "show"));
        }

        [Fact]
        public void TheTutorialRunsFromItsFirstBubbleToItsEnd()
        {
            Scene scene = Play.NewPlayer();
            // The stored SelectedDog is checked at the end, when Dog2 appears once normal play
            // opens.
            DatabaseManager.SetInt("SelectedDog", 2);
            Assert.Contains("\"This is your sheep farm.", scene.Run("wait 1", "bubble", "wait 4", "show"));
            string screen = scene.Run("bubble", "wait 0.5", "show");
            Assert.Contains("SmallSpeechText \"Tap to make sheep!\"", screen);
            // At the tapping step the camera moves to (4, 2) at size 10, a hand hint appears and
            // the UpperHUD is hidden.
            Assert.Contains("Main Camera at (4, 2) size=10", screen);
            Assert.Contains("BigHand", screen);
            Assert.DoesNotContain("UpperHUD", screen);
            Assert.Contains("\"Keep tapping!\"", scene.Run("wait 3", "show"));
            // Hints follow accumulated taps: after "tap 15" the multi-finger hint shows, after
            // "tap 16" "Almost there!", and "tap 20" ends the step and removes the Clicker.
            screen = scene.Run("tap 15", "wait 0.1", "show");
            Assert.Contains("\"Faster! Use more fingers!\"", screen);
            Assert.Contains("MultipleFingersHand", screen);
            Assert.Contains("\"Almost there!\"", scene.Run("tap 16", "wait 0.1", "show"));
            screen = scene.Run("tap 20", "wait 3", "show");
            Assert.Contains("\"Your sheep need a home. Let's build a house!\"", screen);
            Assert.DoesNotContain("Clicker", screen);
            Assert.Contains("Main Camera at (-3, -2) size=11", screen);
            // After the house bubble, the roaming flock and the house blocker are gone and the
            // house reports 20 empty sheep slots.
            screen = scene.Run("bubble", "wait 6", "show");
            Assert.DoesNotContain("RoamingFlock", screen);
            Assert.DoesNotContain("House1BlockerContainer", screen);
            Assert.Contains("\"The forklift", screen);
            Assert.Equal(20, scene.gameController.isoController.houseIsoController.GetEmptySheepSlots());
            screen = scene.Run("wait 2", "bubble", "wait 3", "show");
            Assert.Contains("\"A full house makes more wool.\"", screen);
            Assert.Contains("ForkLifter1 at (2, -2)", screen);
            Assert.Contains("SmallSpeechText \"Keep tapping to make more sheep!\"", scene.Run("bubble", "wait 1", "show"));
            // Both completion keys are already stored while the last bubble is still showing.
            Assert.True(DatabaseManager.GetBool("TutorialCompletedKey", false));
            Assert.True(DatabaseManager.GetBool("HouseTutorialCompletedKey", false));

            // Five taps leave the last bubble up; one more tap closes it and brings in the
            // MissionBar, the LowerHUD and the stored dog.
            screen = scene.Run("tap 5", "wait 1", "show");
            Assert.Contains("Keep tapping to make more sheep!", screen);
            screen = scene.Run("tap", "wait 1", "show");
            Assert.DoesNotContain("CharacterBubbleContainer", screen);
            Assert.Contains("MissionBar", screen);
            Assert.Contains("LowerHUD", screen);
            Assert.Contains("Dog2(Clone)", screen);

            // After a restart neither the bubble nor the house blocker returns, and both iso and
            // camera touch are enabled.
            scene = Play.Restart();
            screen = scene.Run("wait 1", "show");
            Assert.DoesNotContain("CharacterBubbleContainer", screen);
            Assert.DoesNotContain("House1BlockerContainer", screen);
            Assert.True(scene.gameController.isISOTouchEnabled && scene.gameController.isCameraTouchEnabled);
        }

        [Fact]
        public void BubbleAndClickerTapsDoNothingWhereTheyHaveNoStep()
        {
            Scene scene = Play.NewPlayer();
            // A tap where no step takes it prints only this message.
            Assert.Equal("Nothing to tap there.\n", scene.Run("wait 1", "tap"));
            scene.Run("bubble", "wait 4", "bubble", "wait 4");
            // Calling SpeechBubbleClicked directly during the tapping step does not move past
            // "Keep tapping!".
            scene.tutorial.SpeechBubbleClicked();
            string screen = scene.Run("wait 1", "show");
            Assert.Contains("SmallSpeechText \"Keep tapping!\"", screen);
        }
    }
}
