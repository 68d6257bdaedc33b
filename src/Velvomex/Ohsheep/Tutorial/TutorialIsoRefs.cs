/*
 * Holds the scene references that the tutorial controller fetches from the object tagged "World",
 * so the scripted steps can reach the factory, conveyors, first-house blockers and flock. It has
 * no logic of its own.
 */
namespace Velvomex.Ohsheep.Tutorial
{
    using Iso;
    using UnityEngine;

    public class TutorialIsoRefs : MonoBehaviour
    {
        #region references

        public Transform zombieFlockFocusPointObject;

        public FactoryController factoryController;

        public GameObject coveyersObject;

        public Transform house1TutorialFocusPoint;
        public GameObject house1BlockerContainer;
        public Transform houseBuildingLevel0;
        public GameObject house1Blocker;

        public TutorialFlockingController tutorialFlockingController;

        #endregion references
    }
}
