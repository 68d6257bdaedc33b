/*
 * Maps one-based forklift numbers to the Inspector array, so number 1 gives forkLifters[0]. A
 * number of 0, or one above Length, throws IndexOutOfRangeException.
 */
namespace Velvomex.Ohsheep.Iso
{
    using UnityEngine;

    public class ForkLiftersController : MonoBehaviour
    {
        public ForkLifter[] forkLifters;

        /// <summary>
        /// Forklifts are numbered from 1.
        /// </summary>
        public ForkLifter GetForklifterObjectForIndex(int index)
        {
            return forkLifters[index - 1];
        }
    }
}
