using System.Collections.Generic;
using UnityEngine;
using WELRENIX.Input;
using WELRENIX.Utility;


namespace WELRENIX.GUI
{
    /// <summary>
    /// Window that fades its FaderPanels in and out. Only panels that are active when a fade starts
    /// take part.
    /// </summary>
    public class FadingWindow : GuiWindow
    {
        /// <summary>
        /// Duration of fade time on showing or hiding.
        /// </summary>
        public float FadeTime = 1f;

        public List<ObjectFader> FaderPanels = new List<ObjectFader>();

        protected override void DoStart()
        {
            base.DoStart ();

            // set the current state
            if (m_state == WindowState.Hidden)
            {
                // When the window starts hidden, only active panels are made transparent. Inactive
                // panels keep their alpha.
                foreach (ObjectFader panel in FaderPanels)
                {
                    if (panel.gameObject.activeSelf)
                        panel.Alpha = 0f;
                }
            }
        }

        public override void Show()
        {
            // Show restarts the fade while animating in or out. Only a fully shown window ignores
            // it.
            if (m_state != WindowState.Showing)
                StartShow();
        }

        public override void Hide()
        {
            if (m_state != WindowState.Hidden)
                StartHide();
        }

        /// <summary>
        /// Call this to show the dialog.
        /// </summary>
        protected virtual void StartShow()
        {
            m_state = WindowState.AnimatingIn;

            // A list with no active panel completes at once. Otherwise the first active panel alone
            // carries the completion callback, so all panels are expected to share FadeTime.
            if (FaderPanels.Count > 0)
            {
                bool callbackSet = false;
                foreach (ObjectFader panel in FaderPanels)
                {
                    if (panel.gameObject.activeSelf)
                    {
                        panel.FadeIn(FadeTime);
                        
                        if (!callbackSet)
                        {
                            callbackSet = true;
                            panel.FadeEnded = OnFadeInComplete;
                        }
                    }
                }
                if (!callbackSet)
                    ShowComplete();
            }
            else
                ShowComplete();
        }

        private void OnFadeInComplete(IFader fader)
        {
            ((ObjectFader)fader).FadeEnded = null;
            m_state = WindowState.Showing;

            ShowComplete();
        }

        /// <summary>
        /// This callback is executed when showing is complete.
        /// </summary>
        protected virtual void ShowComplete()
        {
            m_state = WindowState.Showing;
        }

        /// <summary>
        /// Call this to hide the dialog.
        /// </summary>
        protected virtual void StartHide()
        {
            m_state = WindowState.AnimatingOut;

            if (FaderPanels.Count > 0)
            {
                bool callbackSet = false;
                foreach (ObjectFader panel in FaderPanels)
                {
                    if (panel.gameObject.activeSelf)
                    {
                        panel.FadeOut(FadeTime);

                        if (!callbackSet)
                        {
                            callbackSet = true;
                            panel.FadeEnded = OnFadeOutComplete;
                        }
                    }
                }
                if (!callbackSet)
                    HideComplete();
            }
            else
                HideComplete();
        }

        private void OnFadeOutComplete(IFader fader)
        {
            ((ObjectFader)fader).FadeEnded = null;
            HideComplete();
        }

        /// <summary>
        /// This callback is executed when hiding is complete.
        /// </summary>
        protected virtual void HideComplete()
        {
            m_state = WindowState.Hidden;
        }

        public virtual void SetAlpha(float val)
        {
            foreach (ObjectFader panel in FaderPanels)
            {
                // The fader's coroutines are stopped before the alpha is forced, so a running fade
                // does not carry on from the old value.
                panel.StopAllCoroutines();
                panel.Alpha = val;
            }
        }
    }
}
