/*
 * Drives the first-run tutorial as a click-driven state machine and, outside tutorial mode, runs
 * only a once-per-second loop that raises research and keep-making-sheep nudges.
 * SpeechBubbleClicked advances currentState and starts coroutines that script each scene, while
 * SheepCount feeds the tap counter that WaitForSheepCount polls. The class is not a MonoBehaviour,
 * so every coroutine is started on the bubble view controller and stops with it. StopTutorial can
 * cancel only the two coroutines whose handles are kept. The idle nudge threshold moves from
 * keepMakingSheepNotificationTime1 to 2 on a house-full warning, and from 2 to 3 on the next tap.
 */
namespace Velvomex.Ohsheep.Tutorial
{
    using Analytic;
    using Database;
    using DG.Tweening;
    using Events;
    using Game;
    using Iso;
    using System.Collections;
    using UnityEngine;
    using Utils;
    using Views;

    public class TutorialController
    {
        #region private properties

        private TutorialBubbleViewController tutorialViewController;
        /// <summary>
        /// Taps counted through SheepCount. WaitForSheepCount compares against it, and
        /// LastStepCompletion resets it to zero before its own wait.
        /// </summary>
        private float sheepCounter = 0f;
        /// <summary>
        /// Time.time of the latest tap. The status loop measures idle time from it, so before any
        /// tap, idle time counts from game start.
        /// </summary>
        private float lastTapTime = 0f;
        private float lastHatcheryWarningTime = 0f;
        private float lastResearchWarningTime = 0f;
        private float lastMakeSheepNotificationTime = 0f;
        /// <summary>
        /// Counts notifications fired outside the first threshold stage. It starts at 1, and
        /// canFireKeepMakingSheepNotification allows firing while it is at most 5, so five such
        /// notifications can fire before it blocks.
        /// </summary>
        private int keepMakingSheepNotificationCount = 1;
        /// <summary>
        /// Current idle threshold in seconds. The stage is recognised by comparing this value with
        /// the three values below, so those must stay distinct for StartTutorial,
        /// HouseFullWarningRecieved and SheepCount to move it forward correctly.
        /// </summary>
        private float keepMakingSheepNotificationTime = 30f;
        private float keepMakingSheepNotificationTime1 = 30f;
        private float keepMakingSheepNotificationTime2 = 60f;
        private float keepMakingSheepNotificationTime3 = 180f;
        /// <summary>
        /// Minimum spacing in seconds between research nudges, and the cap on the gap between idle
        /// nudges.
        /// </summary>
        private float NotificationDelayTime = 60f;
        /// <summary>
        /// Fallback for ShippingTutorialCountKey when nothing is stored, so the first
        /// ShippingWarningClosed stores 2.
        /// </summary>
        private int defaultShippingDepotMenuShowCount = 3;
        /// <summary>
        /// Set when an enabling house-full warning arrives, or at start outside tutorial mode when
        /// the house has no empty sheep slots.
        /// </summary>
        public bool shownHouseFullWarning = false;

        private GameController gameController;
        /// <summary>
        /// Selects the branch in SpeechBubbleClicked. It is also passed to the bubble view, so the
        /// character, model and illustration match the step.
        /// </summary>
        private TutorialState currentState = TutorialState.Intro1;
        private TutorialIsoRefs tutorialIsoRefs;
        private Coroutine statusCoroutine;
        private Coroutine clickerTutorialCoroutine;
        #endregion private properties

        #region initializer

        /// <summary>
        /// Needs GameController.SharedInstance with its view controller, and a scene object tagged
        /// "World" carrying TutorialIsoRefs; without them these lookups throw.
        /// </summary>
        public TutorialController()
        {
            gameController = GameController.SharedInstance;
            tutorialViewController = gameController.viewController.tutorialViewController;

            // House-full warnings advance the idle threshold; see HouseFullWarningRecieved.
            EventManager.HouseWarningNotification += HouseFullWarningRecieved;

            tutorialIsoRefs = GameObject.FindGameObjectWithTag("World").GetComponent<TutorialIsoRefs>();
        }

        #endregion initializer

        //////////////////////////////////////////////
        #region common methods methods

        public void StartTutorial()
        {
            // Players who have finished the house tutorial start at the second stage (60 s),
            // others at the first (30 s).
            if (!DatabaseManager.GetBool("HouseTutorialCompletedKey", false))
            {
                keepMakingSheepNotificationTime = keepMakingSheepNotificationTime1;
            }
            else
            {
                keepMakingSheepNotificationTime = keepMakingSheepNotificationTime2;
            }

            // Tutorial mode locks iso and camera touch and starts the scripted intro. Otherwise
            // the player keeps control, the house blocker is removed and only the nudge loop runs.
            if (gameController.IsTutorialMode)
            {
                gameController.DisableISOTouch();
                gameController.DisableCameraTouch();
                tutorialViewController.StartCoroutine(ShowInitialIntroDialogue());
            }
            else
            {
                gameController.EnableISOTouch();
                gameController.EnableCameraTouch();
                // Counts the house as already warned when it starts with no free sheep slots.
                shownHouseFullWarning = gameController.isoController.houseIsoController.GetEmptySheepSlots() == 0;
                statusCoroutine = tutorialViewController.StartCoroutine(ResearchAndHatcheryTutorialStatus());
                tutorialIsoRefs.house1BlockerContainer.SetActive(false);
            }
        }

        public void StopTutorial()
        {
            // Only these two handles are kept, so coroutines started for the intro, the house
            // steps and the last step are not stopped here.
            if (statusCoroutine != null) tutorialViewController.StopCoroutine(statusCoroutine);
            if (clickerTutorialCoroutine != null) tutorialViewController.StopCoroutine(clickerTutorialCoroutine);
        }

        public void HideDogSpeechBubble()
        {
            tutorialViewController.HideCharacterSpeechBubble();
        }

        public void HideClickerHand()
        {
            tutorialViewController.HideBigHand();
        }

        public void SheepCount()
        {
            sheepCounter++;

            // Resets the idle timer that the status loop compares with
            // keepMakingSheepNotificationTime.
            lastTapTime = Time.time;

            // A tap in the house-full stage moves the threshold from 60 s to 180 s. Taps in the
            // first or third stage leave it unchanged.
            if (keepMakingSheepNotificationTime == keepMakingSheepNotificationTime2)
            {
                keepMakingSheepNotificationTime = keepMakingSheepNotificationTime3;
            }

            // Tapping clears any pending keep-making-sheep notification.
            gameController.notificationController.RemoveNotification(NotificationType.HatcheryFillNotification);
        }

        public void ResearchNotificationClosed()
        {
            gameController.viewController.hudPanelViewController.tabViewController.OpenTab((int)HUDTabButtons.Research);
        }

        public void HatcheryEmptyWarningClosed()
        {
            // Marks this warning as done under the key that the status loop also reads.
            DatabaseManager.SetBool("CloningPodEmptyTutorialCompletedKey", true);
            gameController.isoController.factoryController.FillUpFactoryBar();
        }

        public void OnForklifterComplete()
        {
        }

        public void OnVehicleAppearanceComplete()
        {
        }

        public void DogOnTheGround()
        {
        }

        public void HatcheryFillWarningClosed()
        {

        }

        public void HouseWarningClosed()
        {
            gameController.viewController.hudPanelViewController.tabViewController.OpenSubTab(HudView.BuildView, HUDTabButtons.Build, (int)BuildViews.House);
        }

        public void ShippingWarningClosed()
        {
            gameController.viewController.hudPanelViewController.tabViewController.OpenSubTab(HudView.BuildView, HUDTabButtons.Build, (int)BuildViews.Shipping);
            DatabaseManager.SetInt("ShippingTutorialCountKey", DatabaseManager.GetInt("ShippingTutorialCountKey", defaultShippingDepotMenuShowCount) - 1);
        }

        public void HouseFullWarningRecieved(bool enable, float percent, bool animateScale)
        {
            // Only an enabling warning matters. In the first stage it moves the threshold from 30
            // s to 60 s, and later stages are kept.
            if (enable) {
                shownHouseFullWarning = true;
                if(keepMakingSheepNotificationTime == keepMakingSheepNotificationTime1)
                {
                    keepMakingSheepNotificationTime = keepMakingSheepNotificationTime2;
                }
            }
        }

        public void SpeechBubbleClicked()
        {
            // Each case that starts a scripted step sets the next state first, because the step
            // reads currentState when it shows its bubble. Clicker and LastStep fall to default,
            // so clicks in those states do nothing.
            switch (currentState)
            {
                case TutorialState.Intro1:
                    AnalyticsController.SendTutorialIntroAnalytics();
                    // ShowIntroDialogue switches to Intro2 itself.
                    tutorialViewController.StartCoroutine(ShowIntroDialogue());
                    break;

                case TutorialState.Intro2:
                    AnalyticsController.SendTutorialStartWithConcentrateAnalytics();
                    // The handle is kept so StopTutorial can cancel the clicker sequence.
                    clickerTutorialCoroutine = tutorialViewController.StartCoroutine(StartClickerTutorial());
                    break;

                case TutorialState.RoamingFlock:
                    // This is the same step-1 entry that StartZombieStep reaches after the
                    // clicker.
                    currentState = TutorialState.ShearingCenter1;
                    tutorialViewController.StartCoroutine(StartHouseInstallationStep(1));
                    break;

                case TutorialState.ShearingCenter1:
                    currentState = TutorialState.ShearingCenter2;
                    AnalyticsController.SendTutorialFirstPlantAnalytics();
                    // Unblocks and upgrades the house in this frame; step 2 then animates the old
                    // building away.
                    BuildBrainLab();
                    tutorialViewController.StartCoroutine(StartHouseInstallationStep(2));
                    break;

                case TutorialState.ShearingCenter2:
                    currentState = TutorialState.ShearingCenter3;
                    AnalyticsController.SendTutorialInGoesAndOutComeAnalytics();
                    tutorialViewController.StartCoroutine(StartHouseInstallationStep(3));
                    break;

                case TutorialState.ShearingCenter3:
                    // LastStepCompletion sets the LastStep state itself.
                    tutorialViewController.StartCoroutine(LastStepCompletion());
                    break;

                default:
                    break;
            }
        }

        private void ShowDogHouseSpeechBubble()
        {

        }

        private void DogHousePanClick()
        {

        }

        private void BuildBrainLab()
        {
            tutorialIsoRefs.house1Blocker.SetActive(false);
            gameController.isoController.houseIsoController.UpgradeHouseAtIndex(1, 1);
            gameController.isoController.isoRef.tutorialFlockingController.StopRoaming();
        }

        private void StartForklifter()
        {

        }

        private IEnumerator ShowFastForwardBubble()
        {
            yield return new WaitForSeconds(1.0f);
        }

        private void FastForwardForklifter()
        {

        }

        private void PlayVehicleAppearance()
        {

        }

        /// <summary>
        /// Hides the mission bar, factory building and conveyors so the intro starts on a bare
        /// scene; StartClickerTutorial shows the building and conveyors again. The first large
        /// bubble appears 0.5 s after this starts.
        /// </summary>
        private IEnumerator ShowInitialIntroDialogue()
        {
            tutorialViewController.uiAnimateHUD.HideMissionBar();
            tutorialIsoRefs.factoryController.HideBuilding();
            tutorialIsoRefs.coveyersObject.SetActive(false);
            currentState = TutorialState.Intro1;
            HideClickerHand();
            yield return new WaitForSeconds(0.5f);
            tutorialViewController.ShowCharacterSpeechBubble(LanguageConstants.TutorialString + "Intro1", currentState, true, 0);
        }

        /// <summary>
        /// Waits one frame after changing state, then shows the second large bubble with a 0.65
        /// blocker.
        /// </summary>
        private IEnumerator ShowIntroDialogue()
        {
            currentState = TutorialState.Intro2;
            yield return null;
            tutorialViewController.ShowCharacterSpeechBubble(LanguageConstants.TutorialString + "Intro2", currentState, true, 0, true, 0.65f);
        }

        /// <summary>
        /// Shows the factory, follows it with the camera, hides the HUD and walks the player
        /// through tapping. sheepCounter is not reset here, and WaitForSheepCount ends only when
        /// the counter exceeds its argument. So the tap analytics go out after the 2nd tap,
        /// Clicker2 after the 15th, Clicker3 after the 31st, and the sequence ends after the 51st
        /// tap in total.
        /// </summary>
        private IEnumerator StartClickerTutorial()
        {
            tutorialViewController.HideCharacterSpeechBubble();
            tutorialIsoRefs.factoryController.ShowBuilding();
            SoundController.PlayFactoryBuildSound();
            gameController.MakeCameraFollowObject(tutorialIsoRefs.factoryController.buildingObject, 10.0f);
            tutorialIsoRefs.coveyersObject.SetActive(true);
            tutorialIsoRefs.house1BlockerContainer.SetActive(true);
            currentState = TutorialState.Clicker;
            tutorialViewController.HideHUD();
            yield return null;
            tutorialViewController.ShowClicker();
            tutorialViewController.ShowBigHand();
            tutorialViewController.ShowCharacterSpeechBubble(LanguageConstants.TutorialString + "Clicker0", currentState, false, 0, false, 0f);
            yield return new WaitForSeconds(3);
            tutorialViewController.ShowCharacterSpeechBubble(LanguageConstants.TutorialString + "Clicker1", currentState, false, 0, false, 0f);
            // Each wait runs as a nested coroutine on the view controller, and this sequence
            // resumes when that coroutine ends.
            yield return tutorialViewController.StartCoroutine(WaitForSheepCount(1f));
            AnalyticsController.SendTutorialTapToMakeAnalytics();
            yield return tutorialViewController.StartCoroutine(WaitForSheepCount(14f));
            tutorialViewController.HideBigHand();
            tutorialViewController.ShowMultipleFingerHand();
            tutorialViewController.ShowCharacterSpeechBubble(LanguageConstants.TutorialString + "Clicker2", currentState, false, 0, false, 0f);
            yield return tutorialViewController.StartCoroutine(WaitForSheepCount(30f));
            tutorialViewController.ShowCharacterSpeechBubble(LanguageConstants.TutorialString + "Clicker3", currentState, false, 0, false, 0f);
            yield return tutorialViewController.StartCoroutine(WaitForSheepCount(50f));
            tutorialViewController.HideCharacterSpeechBubble();
            yield return null;
            tutorialViewController.HideClicker();
            HideClickerHand();
            tutorialViewController.HideMultipleFingerHand();
            yield return null;
            // Started as a separate coroutine, so from here on StopTutorial no longer reaches the
            // remaining steps through clickerTutorialCoroutine.
            tutorialViewController.StartCoroutine(StartZombieStep());
        }

        /// <summary>
        /// Shows forklifter 1 for 0.7 s, then hands over to house step 1 with state ShearingCenter1
        /// already set.
        /// </summary>
        private IEnumerator StartZombieStep()
        {
            currentState = TutorialState.ShearingCenter1;
            gameController.MakeCameraFollowObject(gameController.isoController.forkLiftersController.GetForklifterObjectForIndex(1).transform, 11.0f);
            yield return new WaitForSeconds(0.7f);
            gameController.StopCameraFollow();
            tutorialViewController.StartCoroutine(StartHouseInstallationStep(1));
        }

        /// <summary>
        /// count selects the step and the text key, e.g. count 2 gives "House2". Step 2 first hides
        /// the whole bubble and plays its scene. The level-0 building shrinks over 0.2 s, the
        /// blocker container goes after 1 s, and the forklifter moves 4 s later, so that step's
        /// bubble appears about 5 s after the click.
        /// </summary>
        private IEnumerator StartHouseInstallationStep(int count)
        {
            tutorialViewController.HideSpeechBubbleOnly();
            yield return null;
            if (count == 2)
            {
                tutorialViewController.HideCharacterSpeechBubble();
                ForkLifter forklifter = gameController.isoController.forkLiftersController.GetForklifterObjectForIndex(1);
                tutorialIsoRefs.houseBuildingLevel0.DOScale(0f, 0.2f);
                yield return new WaitForSeconds(1.0f);
                tutorialIsoRefs.house1BlockerContainer.SetActive(false);
                yield return new WaitForSeconds(4);
                forklifter.MoveForklifterForTutorial();
            }
            // Only step 1 dims the background; later steps still call ShowBlockerView, but with
            // opacity 0.
            if (count == 1)
            {
                tutorialViewController.ShowCharacterSpeechBubble(LanguageConstants.TutorialString + "House" + count, currentState, true, 0, true, 0.65f);
            }
            else
            {
                tutorialViewController.ShowCharacterSpeechBubble(LanguageConstants.TutorialString + "House" + count, currentState, true, 0, true, 0f);
            }
        }

        /// <summary>
        /// Ends the scripted tutorial by reporting the last step and completion to GameController,
        /// then asking for taps in a small bubble. sheepCounter is reset, so WaitForSheepCount(5)
        /// ends on the 6th tap. After that the dog enters, the full HUD and mission bar return, and
        /// the nudge loop starts, as it does at start outside tutorial mode.
        /// </summary>
        private IEnumerator LastStepCompletion()
        {
            gameController.StopCameraFollow();
            tutorialViewController.HideCharacterSpeechBubble();
            yield return null;
            gameController.TutorialLastStep();
            gameController.TutorialCompleted();
            tutorialViewController.ShowUpperHud();
            tutorialViewController.ShowClicker();
            currentState = TutorialState.LastStep;
            sheepCounter = 0f;
            tutorialViewController.ShowCharacterSpeechBubble(LanguageConstants.TutorialString + "KeepTapping", currentState, false, 0, false, 0f);
            //Analytics
            AnalyticsController.SendTutorialCompleteAnalytics();
            yield return tutorialViewController.StartCoroutine(WaitForSheepCount(5f));
            tutorialViewController.HideCharacterSpeechBubble();
            gameController.dogHouseController.DogEntry();
            gameController.viewController.hudPanelViewController.missionBar.PlayCurrentGoalAnim();
            tutorialViewController.ShowHUD();
            tutorialViewController.uiAnimateHUD.ShowMissionBar();
            statusCoroutine = tutorialViewController.StartCoroutine(ResearchAndHatcheryTutorialStatus());
        }


        /// <summary>
        /// Polls once per frame and exits only when sheepCounter is strictly greater than count, so
        /// count 1 needs two taps. With no taps it waits forever.
        /// </summary>
        private IEnumerator WaitForSheepCount(float count)
        {
            while (sheepCounter <= count)
            {
                yield return null;
            }
        }

        /// <summary>
        /// Runs once a second until it is stopped through statusCoroutine.
        /// </summary>
        private IEnumerator ResearchAndHatcheryTutorialStatus()
        {

            while (true)
            {
                float dif = Time.time - lastHatcheryWarningTime;
                if (dif >= NotificationDelayTime && !DatabaseManager.GetBool("CloningPodEmptyTutorialCompletedKey", false))
                {
                    lastHatcheryWarningTime = Time.time;
                }

                // Research nudge: checked at most every NotificationDelayTime seconds while nudges
                // are allowed. It fires only when research is not done but the house tutorial is.
                // The timestamp moves even when nothing fires, which keeps the 60 s spacing. Since
                // it starts at 0 and is compared with Time.time, the first check can pass once 60
                // s of play have elapsed.
                dif = Time.time - lastResearchWarningTime;
                bool canKeepMakingSheepNotification = canFireKeepMakingSheepNotification();
                if (dif >= NotificationDelayTime && canKeepMakingSheepNotification)
                {
                    if (!DatabaseManager.GetBool("ResearchTutorialCompletedKey", false))
                    {
                        if (DatabaseManager.GetBool("HouseTutorialCompletedKey", false))
                        {
                            EventManager.DoFireResearchNotificationEvent();
                        }
                    }
                    lastResearchWarningTime = Time.time;
                }

                // Idle nudge: the player must be idle for at least the threshold, and nudges must
                // be allowed. While either fails, the else branch keeps
                // lastMakeSheepNotificationTime at now, so the first nudge needs a further min(60,
                // threshold) seconds. Example: with a threshold of 30 and the last tap at t=100,
                // idle passes 30 s at t=130 and the gap reaches 30 s near t=160. With 180 s the
                // first nudge comes about 240 s after the tap, then every min(60, threshold)
                // seconds while idle.
                dif = Time.time - lastTapTime;
                if (dif >= keepMakingSheepNotificationTime && canKeepMakingSheepNotification)
                {
                    dif = Time.time - lastMakeSheepNotificationTime;
                    if (dif >= NotificationDelayTime || dif >= keepMakingSheepNotificationTime)
                    {
                        if (!DatabaseManager.GetBool("CloningPodFilledTutorialCompletedKey", false))
                        {
                            EventManager.DoFireHatcheryFillNotificationEvent();
                            // Only nudges outside the first stage count toward the limit of five.
                            if (keepMakingSheepNotificationTime != keepMakingSheepNotificationTime1)
                            {
                                keepMakingSheepNotificationCount++;
                            }
                            lastMakeSheepNotificationTime = Time.time;
                        }
                    }
                }
                else
                {
                    lastMakeSheepNotificationTime = Time.time;
                }
                yield return new WaitForSeconds(1f);
            }
        }

        /// <summary>
        /// The first stage always allows nudges. Later stages need a free sheep slot, fewer than
        /// six counted nudges, a wool level of at most 1, and a prestige count of zero or less.
        /// </summary>
        private bool canFireKeepMakingSheepNotification()
        {
            bool result = false;
            if (keepMakingSheepNotificationTime == keepMakingSheepNotificationTime1)
            {
                result = true;
            }
            else
            {
                result = gameController.isoController.houseIsoController.GetEmptySheepSlots() > 0;
                result = result && keepMakingSheepNotificationCount <= 5;
                result = result && (gameController.levelProgressionController.WoolLevel <= 1);
                result = result && (gameController.prestigeController.prestigeCount <= 0);
            }
            return result;
        }


        #endregion common methods methods
    }

    /// <summary>
    /// A parameterless UnityEvent under its own name; it adds no members.
    /// </summary>
    public class TutorialUnityEvent : UnityEngine.Events.UnityEvent
    {

        #region constructor

        public TutorialUnityEvent() : base()
        {

        }

        #endregion constructor
    }
}
