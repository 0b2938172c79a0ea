/*
 * Turns clicks on the ground collider into BackgroundClickedEvent posts. OnClick and OnDoubleClick
 * only set flags, and DoUpdate resolves them once per update. If both flags are set, it posts a
 * double-click event; if only Clicked is set, it posts a single click. It then clears both flags,
 * so a double-click flag set without a click is dropped.
 */
using WELRENIX.Input;
using WELRENIX.EventSystem;
using UnityEngine;

namespace WELRENIX.Main
{
    [RequireComponent(typeof(BoxCollider))]
    public class WelrenixGround : WelrenixBase
    {
        bool Clicked { get; set; }
        bool DoubleClicked { get; set; }

        void OnClick()
        {
            Clicked = true;
        }

        void OnDoubleClick()
        {
            DoubleClicked = true;
        }

        protected override void DoUpdate()
        {
            if (Clicked)
            {
                if (DoubleClicked == false)
                    DoClick();
                else
                    DoDoubleClick();
            }
            Clicked = DoubleClicked = false;
        }

        protected virtual void DoClick()
        {
            EventManager.Instance.Post(new BackgroundClickedEvent(false));
        }

        protected virtual void DoDoubleClick()
        {
            EventManager.Instance.Post(new BackgroundClickedEvent(true));
        }
    }
}
