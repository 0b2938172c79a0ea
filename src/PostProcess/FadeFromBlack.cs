/*
 * Fades a black overlay from fully opaque to clear over the given duration.
 */
using UnityEngine;

namespace WELRENIX.PostProcess
{
    public class FadeFromBlack : FadeToColor
    {
        public FadeFromBlack(float duration = 1) : base(Color.black, 1f, 0, duration)
        {
        }
    }
}
