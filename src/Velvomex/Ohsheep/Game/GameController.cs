/*
 * A central MonoBehaviour that other code reaches through the static SharedInstance. Awake sets
 * that instance and creates the plain controllers. Start initializes the starter pack, then
 * creates and starts the tutorial, so tutorialController stays null until Start has run. A clicker
 * tap feeds both the tutorial's count and the house. Tutorial steps switch the touch flags and
 * camera following, and LateUpdate applies the following every frame. Completion is stored in
 * PlayerPrefs keys, which IsTutorialMode reads back.
 */
namespace Velvomex.Ohsheep.Game
{
    using Database;
    using Iso;
    using Tutorial;
    using UnityEngine;
    using Views;

    /// <summary>
    /// The start of the game: holds the controllers, starts the starter pack and the tutorial, and
    /// handles the clicker, the camera follow and the app going to the background.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public static GameController SharedInstance;

        public ViewController viewController;
        public IsoController isoController;
        public DogHouseController dogHouseController;
        public NotificationController notificationController;

        public StarterPack starterPack;
        public TutorialController tutorialController;
        public LocalNotificationController localNotificationController;
        public LevelProgressionController levelProgressionController;
        public PrestigeController prestigeController;

        public bool isISOTouchEnabled = true;
        public bool isCameraTouchEnabled = true;

        private Transform cameraFollowTarget;
        private float cameraFollowSize;

        public bool IsTutorialMode
        {
            // This is read fresh from PlayerPrefs on every access. It stays true across restarts
            // until TutorialCompleted stores the key.
            get { return !DatabaseManager.GetBool("TutorialCompletedKey", false); }
        }

        private void Awake()
        {
            // This is set in Awake, so the Start methods of other components can already use it. A
            // second GameController would replace it.
            SharedInstance = this;
            starterPack = new StarterPack();
            localNotificationController = new LocalNotificationController();
            levelProgressionController = new LevelProgressionController();
            prestigeController = new PrestigeController();
        }

        private void Start()
        {
            starterPack.Initialize();
            tutorialController = new TutorialController();
            tutorialController.StartTutorial();
        }

        private void LateUpdate()
        {
            // The camera's own z is kept (-10 in the example scene), so only x and y follow the
            // target. The size is reapplied every frame while following.
            if (cameraFollowTarget != null)
            {
                Camera camera = Camera.main;
                camera.transform.position = new Vector3(cameraFollowTarget.position.x, cameraFollowTarget.position.y, camera.transform.position.z);
                camera.orthographicSize = cameraFollowSize;
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            // Only going to the background (true) schedules the starter pack notification.
            // Resuming (false) does nothing.
            if (pauseStatus)
            {
                starterPack.setNotification();
            }
        }

        /// <summary>
        /// One tap of the clicker makes one sheep.
        /// </summary>
        public void OnClickerTapped()
        {
            // The tutorial counts the tap before the house gets the sheep.
            tutorialController.SheepCount();
            isoController.houseIsoController.AddSheep();
        }

        public void EnableISOTouch()
        {
            isISOTouchEnabled = true;
        }

        public void DisableISOTouch()
        {
            isISOTouchEnabled = false;
        }

        public void EnableCameraTouch()
        {
            isCameraTouchEnabled = true;
        }

        public void DisableCameraTouch()
        {
            isCameraTouchEnabled = false;
        }

        public void MakeCameraFollowObject(Transform target, float cameraSize)
        {
            cameraFollowTarget = target;
            cameraFollowSize = cameraSize;
        }

        public void StopCameraFollow()
        {
            // The orthographic size is not restored. The camera keeps the last follow size.
            cameraFollowTarget = null;
        }

        /// <summary>
        /// The house steps are done: stores it and gives touch back.
        /// </summary>
        public void TutorialLastStep()
        {
            // This key is separate from TutorialCompletedKey, so finishing the house steps leaves
            // IsTutorialMode true.
            DatabaseManager.SetBool("HouseTutorialCompletedKey", true);
            EnableISOTouch();
            EnableCameraTouch();
        }

        public void TutorialCompleted()
        {
            DatabaseManager.SetBool("TutorialCompletedKey", true);
            // The starter pack is created only here, once the whole tutorial is done.
            starterPack.CreateStarterPack();
        }

        public bool IsTabPanelOpen()
        {
            return viewController.hudPanelViewController.tabViewController.IsOpen;
        }
    }
}
