/*
 * Pulses the mission bar: it scales to 1.2 over 0.15 seconds, then back to 1 over 0.15 seconds.
 */
namespace Velvomex.Ohsheep.Views
{
    using DG.Tweening;
    using UnityEngine;

    public class MissionBar : MonoBehaviour
    {
        public void PlayCurrentGoalAnim()
        {
            DOTween.Sequence().Append(transform.DOScale(1.2f, 0.15f)).Append(transform.DOScale(1f, 0.15f));
        }
    }
}
