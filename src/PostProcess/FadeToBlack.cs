using UnityEngine;

namespace WELRENIX.PostProcess
{
    public class FadeToBlack : FadeToColor
    {
        /// <summary>
        /// Goes from transparent to fully opaque black.
        /// </summary>
        public FadeToBlack(float duration = 1) : base(Color.black, 0f, 1, duration)
        {

        }

        public override void Deactivate()
        {
            // Do not deactivate, we want to remain black
        }
    }
}
