namespace Velvomex.Ohsheep.Iso
{
    using DG.Tweening;
    using UnityEngine;

    /// <summary>
    /// A bottle on the conveyor belt.
    /// </summary>
    public class SheepController : MonoBehaviour
    {
        public float dropDistance = 1.5f;
        public bool isPickable;

        /// <summary>
        /// Moves the bottle off the belt to that side; a pickable one can then be tapped up.
        /// </summary>
        public void DropBottle(bool dropOnRight, bool isPickable)
        {
            this.isPickable = isPickable;
            transform.DOLocalMoveX(transform.localPosition.x + (dropOnRight ? dropDistance : -dropDistance), 0.3f);
        }
    }
}
