namespace Velvomex.Ohsheep.Iso
{
    using UnityEngine;

    /// <summary>
    /// The flock that roams the world during the tutorial.
    /// </summary>
    public class TutorialFlockingController : MonoBehaviour
    {
        public void StopRoaming()
        {
            gameObject.SetActive(false);
        }
    }
}
