/*
 * Runs the in-game Escape menu. On awake it binds buttons for resuming, saving, loading, settings,
 * going to the main menu and quitting. It destroys itself as soon as a cutscene or scene
 * transition starts. Leaving for the main menu or quitting asks for confirmation through
 * DialogController when the save has unsaved changes. Every action except quitting calls Hide
 * before it takes effect.
 */
using WELRENIX.EventSystem;
using WELRENIX.Input.Keyboard;
using WELRENIX.TransitionSystem;
using WELRENIX.Scene;
using WELRENIX.Scene.Handlers;
using WELRENIX.Utility;
using WELRENIX.Main;
using WELRENIX.Save;
using WELRENIX.GUI.Objects;
using WELRENIX.GUI.Windows.Events;

namespace WELRENIX.GUI
{
	public class EscMenuDialog : DialogBase
	{
		public WelrenixButton ExitButton = null;
		public WelrenixButton LoadButton = null;
		public WelrenixButton SaveButton = null;
		public WelrenixButton QuitButton = null;
		public WelrenixButton SettingsButton = null;
		public WelrenixButton MenuButton = null;

		protected override void DoAwake()
		{
			base.DoAwake();
			
			QuitButton.OnClickHandler = OnQuitClicked;
			ExitButton.OnClickHandler = OnReturnClicked;
			SettingsButton.OnClickHandler = OnSettingsClicked;
			MenuButton.OnClickHandler = OnMenuClicked;
			LoadButton.OnClickHandler = OnLoadClicked;

			// In iron-man mode the save button is disabled and never gets a click handler.
			if (SaveSystem.Instance.Data.IronManMode)
				SaveButton.Mode = WelrenixButton.ButtonMode.Disabled;
			else
				SaveButton.OnClickHandler = OnSaveClicked;
		}

		protected override void AddMessageHandlers()
		{
			base.AddMessageHandlers();

			GuiManager.Instance.RemoveHandler(GuiMessages.CloseDialog, OnCloseDialog);

			EventManager.Instance.Subscribe<CutsceneStartedEvent>(OnCutSceneStarted);
			EventManager.Instance.Subscribe<TransitionStartedEvent>(OnTransitionStarted);
		}

		protected override void RemoveMessageHandlers()
		{
			base.RemoveMessageHandlers();
			
			EventManager.Instance.Unsubscribe<CutsceneStartedEvent>(OnCutSceneStarted);
			EventManager.Instance.Unsubscribe<TransitionStartedEvent>(OnTransitionStarted);
		}

		#region Event Handlers

		private void OnCutSceneStarted(CutsceneStartedEvent theEvent)
		{
			Destroy(gameObject);
		}

		private void OnTransitionStarted(TransitionStartedEvent theEvent)
		{
			Destroy(gameObject);
		}

		#endregion

		#region callbacks
		private void OnMenuClicked(WelrenixButton btn)
		{
			// With unsaved changes, GoToMenu is attached as the second button's callback and the
			// first button gets none. Without them, the menu is left at once.
			if (SaveSystem.Instance.IsSaveDirty)
			{
				string txt = WelrenixLocalization.Instance.GetUnkeyed("MENU");
				string txtDesc = WelrenixLocalization.Instance.GetUnkeyed("Your game has not been saved and will be lost. Do you wish to continue?");
				DialogController.Instance.ShowMessageDialog(txt, txtDesc, "okcancel", null, GoToMenu);
			}
			else
			{
				GoToMenu();
			}
		}

		private void GoToMenu()
		{
			// The menu is hidden first and the save data cleared second. Only then does loading of
			// the MainMenu scene start, with the unload UI option.
			Hide();

			SaveSystem.Instance.Clear();

			SceneTransitionHandler handler = new LoadSceneHandler("MainMenu", true, true, UILoadOption.Unload);
			handler.Start();
		}

		private void OnSettingsClicked(WelrenixButton btn)
		{
			Hide();
			DialogController.Instance.ShowOptionsDialog();
		}

		private void OnReturnClicked(WelrenixButton btn)
		{
			// EscMenuClosing is posted only when the menu is closed this way. The other buttons
			// hide it without posting.
			EventManager.Instance.Post(new EscMenuClosing());
			Hide();
		}

		private void OnQuitClicked(WelrenixButton btn)
		{
            string txt = WelrenixLocalization.Instance.GetUnkeyed("QUIT");
		    string txtDesc = "";

            // An unsaved game gets the full-size box with a loss warning, and otherwise a small
            // box asks for confirmation. In both cases KillIt is the second button's callback, and
            // the menu is not hidden.
            if (SaveSystem.Instance.IsSaveDirty)
            {
                txtDesc = WelrenixLocalization.Instance.GetUnkeyed("Your game has not been saved and will be lost. Do you wish to continue?");
                DialogController.Instance.ShowMessageDialog(txt, txtDesc, "okcancel", null, KillIt);
            }
            else
            {
                txtDesc = WelrenixLocalization.Instance.GetUnkeyed("Are you sure you wish to quit the game?");
                DialogController.Instance.ShowSmallMessageDialog(txt, txtDesc, "okcancel", null, KillIt);
            }
		}

		private void KillIt()
		{
			UnityEngine.Application.Quit();
		}

		public override void Hide()
		{
			// All six buttons, including Save when it has no handler, are put in Disabled mode
			// before the base hide runs.
			QuitButton.Mode = WelrenixButton.ButtonMode.Disabled;
			ExitButton.Mode = WelrenixButton.ButtonMode.Disabled;
			SettingsButton.Mode = WelrenixButton.ButtonMode.Disabled;
			MenuButton.Mode = WelrenixButton.ButtonMode.Disabled;
			LoadButton.Mode = WelrenixButton.ButtonMode.Disabled;
			SaveButton.Mode = WelrenixButton.ButtonMode.Disabled;

			base.Hide();
		}

		private void OnSaveClicked(WelrenixButton btn)
		{
			Hide();
			DialogController.Instance.ShowLoadSaveDialog(LoadSaveWindow.DisplayMode.saveOnly);
		}

		private void OnLoadClicked(WelrenixButton btn)
		{
			Hide();
			DialogController.Instance.ShowLoadSaveDialog(LoadSaveWindow.DisplayMode.loadOnly);
		}

		#endregion
	}
}
