/*
 * Moves the forklift along local X to tutorialTargetX over two seconds at a constant speed, for
 * the tutorial.
 */
namespace Velvomex.Ohsheep.Iso
{
    using DG.Tweening;
    using UnityEngine;

    public class ForkLifter : MonoBehaviour
    {
        public float tutorialTargetX;

        public void MoveForklifterForTutorial()
        {
            transform.DOLocalMoveX(tutorialTargetX, 2f).SetEase(Ease.Linear);
        }
    }
}
