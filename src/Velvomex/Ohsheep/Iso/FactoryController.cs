/*
 * Shows or hides the factory building and keeps every conveyor belt's shouldMove flag equal to
 * whether the building is shown. Start matches the belts to the building's own active flag. The
 * two toggles then change the building and the belts together. The fill bar can only be set to
 * full here.
 */
namespace Velvomex.Ohsheep.Iso
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// The factory building; its conveyor belts move while it is shown.
    /// </summary>
    public class FactoryController : MonoBehaviour
    {
        public Transform buildingObject;
        public ConveyerBeltMovement[] conveyerBelts;
        public Image factoryBar;

        private void Start()
        {
            MoveBelts(buildingObject.gameObject.activeSelf);
        }

        public void HideBuilding()
        {
            buildingObject.gameObject.SetActive(false);
            MoveBelts(false);
        }

        public void ShowBuilding()
        {
            buildingObject.gameObject.SetActive(true);
            MoveBelts(true);
        }

        public void FillUpFactoryBar()
        {
            factoryBar.fillAmount = 1f;
        }

        private void MoveBelts(bool shouldMove)
        {
            foreach (ConveyerBeltMovement belt in conveyerBelts)
            {
                belt.shouldMove = shouldMove;
            }
        }
    }
}
