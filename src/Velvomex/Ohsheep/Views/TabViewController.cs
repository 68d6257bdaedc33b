/*
 * Shows the HUD tab panel with one tab active. It opens HUD views inside a tab through the shared
 * ViewController, which stacks each view and calls its OnOpen.
 */
namespace Velvomex.Ohsheep.Views
{
    using Game;
    using UnityEngine;
    using Utils;

    /// <summary>
    /// The HUD's tab panel; tabs are indexed by HUDTabButtons and views by HudView.
    /// </summary>
    public class TabViewController : MonoBehaviour
    {
        public GameObject tabPanel;
        public GameObject[] tabs;
        public BaseView[] hudViews;

        public bool IsOpen
        {
            get { return tabPanel.activeSelf; }
        }

        public void OpenTab(int index)
        {
            tabPanel.SetActive(true);
            for (int i = 0; i < tabs.Length; i++)
            {
                tabs[i].SetActive(i == index);
            }
        }

        public void OpenSubTab(HudView view, HUDTabButtons tab, object initObject)
        {
            OpenTab((int)tab);
            // The HudView value indexes hudViews, so that array must follow HudView's order.
            // initObject is passed unchanged to the view's OnOpen.
            GameController.SharedInstance.viewController.OpenView(hudViews[(int)view], initObject);
        }
    }
}
