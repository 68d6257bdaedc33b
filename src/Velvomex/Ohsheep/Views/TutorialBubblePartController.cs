namespace Velvomex.Ohsheep.Views
{
    using Tutorial;
    using UnityEngine;

    /// <summary>
    /// A part of the tutorial bubble with an object for each TutorialState; it shows the one for
    /// the state and hides the rest. A state may have no object.
    /// </summary>
    public class TutorialBubblePartController : MonoBehaviour
    {
        public GameObject[] stateObjects;

        protected void ShowState(TutorialState state)
        {
            for (int i = 0; i < stateObjects.Length; i++)
            {
                if (stateObjects[i] != null) stateObjects[i].SetActive(i == (int)state);
            }
        }

        public void Hide()
        {
            foreach (GameObject stateObject in stateObjects)
            {
                if (stateObject != null) stateObject.SetActive(false);
            }
        }
    }
}
