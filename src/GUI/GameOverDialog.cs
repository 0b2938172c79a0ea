/*
 * A dialog that, once its fade-out ends, clears the save data and starts a scene transition to the
 * main menu.
 */
using UnityEngine;
using WELRENIX.Save;
using WELRENIX.Main;
using WELRENIX.GUI.Objects;
using WELRENIX.Input.Keyboard;
using WELRENIX.Scene.Handlers;

namespace WELRENIX.GUI
{
	public class GameOverDialog : DialogBase
	{

		protected override void DoAwake()
		{
			base.DoAwake();
		}

		/// <summary>
		/// Base is not called here, so the object is not destroyed and the state is not set to
		/// Hidden by this override.
		/// </summary>
		protected override void HideComplete()
		{
			// clear the save data, and load main menu
            SaveSystem.Instance.Clear();
            SceneTransitionHandler handler = new LoadSceneHandler("MainMenu", true, true, Utility.UILoadOption.Unload);
			handler.Start();

		}

	}
}
