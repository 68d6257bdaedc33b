namespace Velvomex.Ohsheep.Views
{
    using UnityEngine;

    /// <summary>
    /// A view the ViewController opens and closes.
    /// </summary>
    public abstract class BaseView : MonoBehaviour
    {
        public abstract void OnOpen(object initObject);

        public abstract void OnClose();
    }
}
