/*
 * Tests the starter pack offer through the Play harness. Each test starts a scene, sometimes with
 * terms given as semicolon-separated key=value pairs, and drives it with text commands such as
 * "show", "wait", "pause", "claim" and "close". It then checks the rendered text, the Play.Log
 * output and values stored through DatabaseManager. Timer patterns leave the last seconds digit
 * open because some time passes between start and "show". Restarts keep stored state, so a test
 * can rewrite "SPStartTime" between scenes to move when the offer ends.
 */
using System;
using Example;
using UnityEngine.Purchasing;
using Velvomex.Ohsheep.Database;
using Xunit;

namespace Tests
{
    public class StarterPackTests
    {
        [Fact]
        public void TheOfferCountsDownSurvivesARestartAndEndsByItself()
        {
            Scene scene = Play.AfterTutorial();
            // With the default terms the offer runs one hour, so the pattern accepts 00:59:50
            // through 00:59:59.
            Assert.Matches("StarterPackTimer \"00:59:5\\d\"", scene.Run("show"));
            scene.Run("pause");
            // Pausing writes local notifications 10 and 11 to the log, each with a delay in whole
            // minutes.
            Assert.Contains("[local notification 10] in 53 min", Play.Log.ToString());
            Assert.Contains("[local notification 11] in 56 min", Play.Log.ToString());

            // The same "Durration=x" terms make no offer for a fresh player in
            // BadTermsMakeNoOffer, yet here the running offer keeps its countdown across the
            // restart.
            scene = Play.Restart("Durration=x");
            Assert.Matches("StarterPackTimer \"00:59:5\\d\"", scene.Run("wait 1", "show"));

            // The stored moment behaves as the offer's end: two seconds ahead the button still
            // shows, and once that time has passed it is gone.
            DatabaseManager.SetTime("SPStartTime", DateTime.Now.AddSeconds(2));
            scene = Play.Restart();
            Assert.Contains("StarterPackButton", scene.Run("wait 1", "show"));
            // A real sleep is used so that wall-clock time passes the stored moment; the following
            // "wait 1" gives the scene time to react.
            System.Threading.Thread.Sleep(2000);
            Assert.DoesNotContain("StarterPackButton", scene.Run("wait 1", "show"));
            // The default is true, so this passes only if the flag was actually written as false
            // when the offer ended.
            Assert.False(DatabaseManager.GetBool("IsStarterPackRunning", true));
        }

        [Fact]
        public void AnOfferLastsADayAtMostAndASavedEndBeyondItIsPulledBack()
        {
            // A "Durration" of 5000 still shows a timer just under 24 hours, so the duration is
            // capped at one day.
            Scene scene = Play.AfterTutorial("Durration=5000;GoldenWool=2000;CashAmount=5;DogID=1;MultiplierValue=20");
            Assert.Matches("StarterPackTimer \"23:59:5\\d\"", scene.Run("show"));
            scene.Run("pause");
            // With the day-long offer, the same two notifications are due in 1295 and 1367
            // minutes.
            Assert.Contains("[local notification 10] in 1295 min", Play.Log.ToString());
            Assert.Contains("[local notification 11] in 1367 min", Play.Log.ToString());

            // An end three days ahead lies past the one-day cap, and after the restart the timer
            // reads just under 24 hours again.
            DatabaseManager.SetTime("SPStartTime", DateTime.Now.AddDays(3));
            Assert.Matches("StarterPackTimer \"23:59:5\\d\"", Play.Restart().Run("wait 1.5", "show"));
        }

        /// <summary>
        /// The first set has an unparsable "Durration"; the second lacks MultiplierValue.
        /// </summary>
        [Theory]
        [InlineData("Durration=x;GoldenWool=2000;CashAmount=5;DogID=1;MultiplierValue=20")]
        [InlineData("Durration=60;GoldenWool=2000;CashAmount=5;DogID=1")]
        public void BadTermsMakeNoOffer(string terms)
        {
            Assert.DoesNotContain("StarterPackButton", Play.AfterTutorial(terms).Run("show"));
            // The default is false, so this passes whether the flag was written as false or never
            // written.
            Assert.False(DatabaseManager.GetBool("IsStarterPackRunning", false));
        }
    }

    public class OfferScreenTests
    {
        [Fact]
        public void TheScreenShowsTheTermsAndAPaidClaimGrantsThePack()
        {
            Scene scene = Play.AfterTutorial();
            string screen = scene.Run("starterpack", "wait 1", "show");
            Assert.Contains("goldenWoolAmount \"2000\"", screen);
            // CashAmount 5 is shown as "5 Million", and after a paid claim it is stored as Cash
            // 5000000.
            Assert.Contains("cashAmount \"5 Million\"", screen);
            Assert.Contains("multiplierValue \"20x Value\"", screen);
            Assert.Contains("purchasePrice \"$4.99\"", screen);
            Assert.Contains("multiplierPrice \"$2.99\"", screen);
            Assert.Contains("Dog1(Clone)", screen);
            Assert.Contains("\"A special pack for new farmers!\"", screen);
            Assert.Matches("timerClock \"00:59:5\\d\"", screen);

            // The flag makes the store complete the purchase. The finally resets it so later tests
            // see declined purchases, which AnUnpaidClaimGrantsNothingAndTheOfferGoesOn depends
            // on.
            StoreStandIn.paysPurchases = true;
            try
            {
                screen = scene.Run("claim", "wait 1", "show");
            }
            finally
            {
                StoreStandIn.paysPurchases = false;
            }
            Assert.Contains("GoldenWool \"2000\"", screen);
            Assert.Contains("Cash \"5000000\"", screen);
            Assert.DoesNotContain("StarterPackView", screen);
            Assert.DoesNotContain("StarterPackButton", screen);
            // The claim also buys dog index 1, the Dog1 shown on the screen, and selects it.
            Assert.True(scene.gameController.dogHouseController.IsDogAtIndexBeenPurchased(1));
            Assert.Equal(1, scene.gameController.dogHouseController.SelectedDog);
        }

        [Fact]
        public void AnUnpaidClaimGrantsNothingAndTheOfferGoesOn()
        {
            // With paysPurchases left false, the log shows "declined", the view closes, no wool is
            // granted and the button stays.
            string screen = Play.AfterTutorial().Run("starterpack", "wait 1", "claim", "wait 1", "show");
            Assert.Contains("declined", Play.Log.ToString());
            Assert.Contains("GoldenWool \"0\"", screen);
            Assert.DoesNotContain("StarterPackView", screen);
            Assert.Contains("StarterPackButton", screen);
        }

        [Fact]
        public void OnlyTheFirstCloseMovesTheButtonAndTheViewIsCountedOnce()
        {
            Scene scene = Play.AfterTutorial();
            scene.Run("starterpack", "close", "starterpack", "close");
            // After both closes the button sits at local y 100, and "UIStarterPack" appears once
            // at a line end in the log, so the second opening is not counted again.
            Assert.Equal(100f, scene.hud.starterPackButton.transform.localPosition.y);
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(Play.Log.ToString(), "UIStarterPack\n"));
        }

        [Fact]
        public void AnOwnedPetIsSwappedForOneThatIsNot()
        {
            Scene scene = Play.AfterTutorial();
            // Owning dog 1 before opening the view makes the offer show Dog5 instead.
            scene.gameController.dogHouseController.PurchaseDog(1, true, false);
            string screen = scene.Run("starterpack", "wait 1", "show");
            Assert.Contains("Dog5(Clone)", screen);
            Assert.DoesNotContain("Dog1(Clone)", screen);
        }
    }
}
