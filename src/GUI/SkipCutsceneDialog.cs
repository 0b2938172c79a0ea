/*
 * A skip button shown during a cutscene. Pressing it hides the dialog and posts SkipCutscene,
 * while a finished cutscene hides it without posting.
 */
using System;
using UnityEngine;
using WELRENIX.Input;
using WELRENIX.Input.Keyboard;
using WELRENIX.GUI.Objects;
using WELRENIX.Main;
using WELRENIX.EventSystem;
using WELRENIX.GUI.Windows.Events;

namespace WELRENIX.GUI 
{
	public class SkipCutsceneDialog : DialogBase 
	{
        public WelrenixButton SkipButton = null;

        protected override void DoAwake()
        {
            base.DoAwake ();

            SkipButton.OnClickHandler = OnSkip;

            EventManager.Instance.Subscribe<CutsceneCompletedEvent>(OnCutsceneComplete);
        }

        protected override void DoDestroy()
        {
            base.DoDestroy ();

            // Posted on destroy, which DialogBase reaches after any hide, so listeners hear it
            // whether the dialog closed by skip, by Esc or by the cutscene ending.
            EventManager.Instance.Post(new SkipCutsceneButtonHidden());
            EventManager.Instance.Unsubscribe<CutsceneCompletedEvent>(OnCutsceneComplete);
        }

        private void OnSkip(WelrenixButton btn)
        {
            Hide ();
            EventManager.Instance.Post(new SkipCutscene());
        }

        private void OnCutsceneComplete(CutsceneCompletedEvent theEvent)
        {
            Hide ();
        }
	}
}
