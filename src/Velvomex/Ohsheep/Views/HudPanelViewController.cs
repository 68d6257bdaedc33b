namespace Velvomex.Ohsheep.Views
{
    using Events;
    using Game;
    using System;
    using System.Collections;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The HUD: tabs, mission bar and the starter pack button, which counts the offer down each
    /// second while it runs and opens the offer's screen when tapped.
    /// </summary>
    public class HudPanelViewController : MonoBehaviour
    {
        public TabViewController tabViewController;
        public MissionBar missionBar;
        public GameObject starterPackButton;
        public Text starterPackTimerText;
        public StarterPackViewController starterPackViewController;

        private Coroutine starterPackCounter;

        private void OnEnable()
        {
            EventManager.UpdateStarterPack += UpdateStarterPack;
        }

        private void OnDisable()
        {
            EventManager.UpdateStarterPack -= UpdateStarterPack;
        }

        private void UpdateStarterPack(StarterPackEvent starterPackEvent)
        {
            if (starterPackCounter != null) StopCoroutine(starterPackCounter);
            starterPackButton.SetActive(starterPackEvent == StarterPackEvent.StartCounter);
            if (starterPackEvent == StarterPackEvent.StartCounter)
            {
                starterPackCounter = StartCoroutine(StarterPackCounter());
            }
        }

        /// <summary>
        /// starterPackTimer ends the offer once its time has passed, which hides the button.
        /// </summary>
        private IEnumerator StarterPackCounter()
        {
            double seconds = GameController.SharedInstance.starterPack.starterPackTimer();
            while (seconds > 0)
            {
                TimeSpan time = TimeSpan.FromSeconds(seconds);
                starterPackTimerText.text = string.Format("{0:00}:{1:00}:{2:00}", time.Hours, time.Minutes, time.Seconds);
                yield return new WaitForSeconds(1f);
                seconds = GameController.SharedInstance.starterPack.starterPackTimer();
            }
        }

        public void OpenStarterPack()
        {
            GameController.SharedInstance.viewController.OpenView(starterPackViewController);
        }

        public void MoveStarterPackUp()
        {
            starterPackButton.transform.localPosition += new Vector3(0f, 100f, 0f);
        }
    }
}
