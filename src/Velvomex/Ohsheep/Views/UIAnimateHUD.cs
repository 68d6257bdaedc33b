/*
 * Toggles the HUD's parts, which are set in the Inspector, by making their GameObjects active or
 * inactive. The calls are independent, so they can run in any order, and repeating one has no
 * further effect.
 */
namespace Velvomex.Ohsheep.Views
{
    using UnityEngine;

    /// <summary>
    /// Shows and hides the parts of the HUD.
    /// </summary>
    public class UIAnimateHUD : MonoBehaviour
    {
        public GameObject upperHUD;
        public GameObject lowerHUD;
        public GameObject missionBar;
        public GameObject clicker;

        public void HideMissionBar()
        {
            missionBar.SetActive(false);
        }

        public void ShowMissionBar()
        {
            missionBar.SetActive(true);
        }

        public void HideHUD()
        {
            upperHUD.SetActive(false);
            lowerHUD.SetActive(false);
        }

        /// <summary>
        /// SlideHUD only activates both halves and does not move or tween them. It leaves
        /// missionBar and clicker as they are.
        /// </summary>
        public void SlideHUD()
        {
            upperHUD.SetActive(true);
            lowerHUD.SetActive(true);
        }

        public void HideUpperHUD()
        {
            upperHUD.SetActive(false);
        }

        public void ShowUpperHUD()
        {
            upperHUD.SetActive(true);
        }

        public void HideClicker()
        {
            clicker.SetActive(false);
        }

        public void ShowClicker()
        {
            clicker.SetActive(true);
        }
    }
}
