using UnityEngine;

namespace WELRENIX.PostProcess
{
    /// <summary>
    /// Fades a full-screen overlay from StartAlpha to TargetAlpha over FadeDuration seconds of game
    /// time.
    /// </summary>
    public class FadeToColor : IEffect
    {
        public float FadeDuration { get; set; }
        public float StartAlpha { get; set; }
        public float TargetAlpha { get; set; }
        public Color FadeColor { get; set; }

        /// <param name="startAlpha">
        /// 1 signifies 100% alpha and opaque while 0 signifies 0% alpha and invisible. 
        /// If you intend to fade from invisible to visible specify a 0 value for starting alpha.
        /// </param>
        /// <param name="targetAlpha">
        /// 1 signifies 100% alpha and opaque while 0 signifies 0% alpha and invisible. 
        /// If you intend to fade from visible to invisible specify a 0 value for the targeted alpha.
        /// </param>
        public FadeToColor(Color color, float startAlpha, float targetAlpha, float duration = 1f)
        {
            FadeDuration = duration;
            FadeColor = color;
            StartAlpha = startAlpha;
            TargetAlpha = targetAlpha;
        }

        public bool isDone { get; private set; }

        /// <summary>
        /// If a texture already exists its colour and alpha are kept, so a fade following
        /// FadeToBlack continues over the same black overlay.
        /// </summary>
        public virtual void Activate()
        {
            m_fadeStartTime = Time.time;
            if (!ScreenTexture.Instance.isReady)
            {
                ScreenTexture.Instance.CreateTexture(FadeColor);
                ScreenTexture.Instance.CurrentColor = new Color(
                    UnityEngine.GUI.color.r, UnityEngine.GUI.color.g, UnityEngine.GUI.color.b, StartAlpha);
                ScreenTexture.Instance.Draw = true;
            }
        }

        public void Update()
        {
            // Lerp clamps t to 0..1, so alpha lands exactly on TargetAlpha once time passes the
            // duration; e.g. 1s fade 0 to 1 at 0.5s gives 0.5. A zero duration gives t infinite,
            // finishing at once.
            var t = (Time.time - m_fadeStartTime) / FadeDuration;
            var alpha = Mathf.Lerp(StartAlpha, TargetAlpha, t);

            ScreenTexture.Instance.CurrentColor = new Color(
                UnityEngine.GUI.color.r, UnityEngine.GUI.color.g, UnityEngine.GUI.color.b, alpha);

            if (alpha == TargetAlpha)
            {
                isDone = true;
            }
        }

        /// <summary>
        /// Removes the overlay so the scene shows again.
        /// </summary>
        public virtual void Deactivate()
        {
            if (ScreenTexture.Instance.isReady)
            {
                ScreenTexture.Instance.Draw = false;
                ScreenTexture.Instance.DestroyTexture();
            }
        }

        private float m_fadeStartTime;
    }
}
