namespace Velvomex.Ohsheep.Views
{
    using UnityEngine;

    /// <summary>
    /// The Build tab's view; it opens on the page that BuildViews names.
    /// </summary>
    public class BuildViewController : BaseView
    {
        public GameObject[] pages;

        public override void OnOpen(object initObject)
        {
            for (int i = 0; i < pages.Length; i++)
            {
                pages[i].SetActive(i == (int)initObject);
            }
        }

        public override void OnClose()
        {
        }
    }
}
