namespace Velvomex.Ohsheep.Views
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// Opens views on top of each other and closes the top one; holds the HUD, the reward view, the
    /// tutorial view and the blocker that dims the screen.
    /// </summary>
    public class ViewController : MonoBehaviour
    {
        public HudPanelViewController hudPanelViewController;
        public TutorialBubbleViewController tutorialViewController;
        public RewardViewController rewardViewController;
        public Image blockerView;

        private List<BaseView> openViews = new List<BaseView>();

        public void OpenView(BaseView view, object initObject = null)
        {
            view.gameObject.SetActive(true);
            openViews.Add(view);
            view.OnOpen(initObject);
        }

        public void RemoveView()
        {
            if (openViews.Count > 0)
            {
                BaseView view = openViews[openViews.Count - 1];
                openViews.RemoveAt(openViews.Count - 1);
                view.OnClose();
                view.gameObject.SetActive(false);
            }
        }

        public void ShowBlockerView(float opacity)
        {
            blockerView.color = new Color(0f, 0f, 0f, opacity);
            blockerView.gameObject.SetActive(true);
        }

        public void HideBlockerView()
        {
            blockerView.gameObject.SetActive(false);
        }
    }
}
