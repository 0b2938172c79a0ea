/*
 * Base for input handlers that add themselves to InputManager on awake and remove themselves on
 * destroy, carrying a settable InputBlocked flag.
 */
using WELRENIX.GUI;
using WELRENIX.Settings;
using UnityEngine;

namespace WELRENIX.Input
{
    public abstract class BaseInputHandler : Main.WelrenixBase, IInputHandler
    {

        protected override void DoAwake()
        {
            InputManager.Instance.AddInputHandler(this);
        }

        protected override void DoDestroy()
        {
            InputManager.Instance.RemoveInputHandler(this);
        }

        #region accessors
        public bool InputBlocked { get; set; }
        #endregion accessors

    }
}
