namespace Velvomex.Ohsheep.Iso
{
    using Tutorial;
    using UnityEngine;

    /// <summary>
    /// The world's parts, set in the Inspector.
    /// </summary>
    public class IsoController : MonoBehaviour
    {
        public HouseIsoController houseIsoController;
        public FactoryController factoryController;
        public ForkLiftersController forkLiftersController;
        public TutorialIsoRefs isoRef;
    }
}
