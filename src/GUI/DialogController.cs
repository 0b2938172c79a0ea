/*
 * Acts as the central window that opens the shared dialogs. GUI manager messages are bound to
 * methods that instantiate a prefab as a child of this object and configure it, and other windows
 * can also call those methods through the lazily found Instance. Cutscene and transition events
 * update two flags. While InGame, the controller registers for Escape and posts the Esc menu
 * message only when neither flag is set. Message handlers and event subscriptions are added and
 * removed in matching pairs. On destroy it drops its prefab references and releases its Escape
 * registration.
 */
using UnityEngine;
using System.Collections.Generic;

using WELRENIX.EventSystem;
using WELRENIX.Input;
using WELRENIX.Input.Keyboard;
using WELRENIX.Main;
using WELRENIX.Save;
using WELRENIX.TransitionSystem;

namespace WELRENIX.GUI
{
	public class DialogController : GuiWindow
	{
		private static DialogController m_instance = null;

		public static DialogController Instance
		{
			get
			{
				// The controller is fetched from the game controller on first access and then
				// cached. If the lookup returns null, nothing is cached and the next access tries
				// again.
				if(m_instance == null)
				{
					m_instance = GameController.Instance.GetObject<DialogController>();
				}
				return m_instance;
			}
		}

		/// <summary>
		/// When false, no Escape registration is made, so this controller never opens the Esc menu.
		/// </summary>
		public bool InGame = false;
		
		//DialogBoxes
		public GameObject LoadSavePrefab = null;
		
		//Message BoX
		public GameObject GenericMessageBoxPrefab = null;
		public GameObject GenericSmallMessageBoxPrefab = null;
		public GameObject GenericMicroMessageBoxPrefab = null;
				
		//Options Page
		public GameObject OptionsPrefab = null;
		public GameObject NewGamePrefab = null;
		public GameObject PressKeyPrefab = null;
		public GameObject GameShutDownPrefab = null;
		
		//Generic Windows
		public GameObject EscDialogPrefab = null;
		public GameObject GameOverPrefab = null;
		public GameObject SkipCutscenePrefab = null;
		
		//Action states
		private bool m_inCutscene = false;
		private bool m_inTransition = false;

        protected override void DoAwake()
        {
            base.DoAwake();

            // The id "dialogController" must match the id checked in OnEscPressed and the one
            // passed to PopIfLastId in DoDestroy.
            if (InGame)
                InputManager.Instance.GetInputHandler<EscHandler>().AddEscHandler("dialogController", OnEscPressed);
        }

		private void OnCutSceneStarted(CutsceneStartedEvent theEvent)
		{
			m_inCutscene = true;
		}

		private void OnCutSceneCompleted(CutsceneCompletedEvent theEvent)
		{
			m_inCutscene = false;
		}

		private void OnTransitionStarted(TransitionStartedEvent theEvent)
		{
			m_inTransition = true;
		}

		private void OnTransitionCompleted(TransitionCompleteEvent theEvent)
		{
			m_inTransition = false;
		}

		protected override void DoDestroy()
		{
			base.DoDestroy();

			//Now clear the prefabs. All UI controllers should be destroyed buy now.
			LoadSavePrefab = null;
			
			//MessageBox
			GenericMessageBoxPrefab = null;
			GenericSmallMessageBoxPrefab = null;
			GenericMicroMessageBoxPrefab = null;
					
			//Options Page
			OptionsPrefab = null;
			NewGamePrefab = null;
			PressKeyPrefab = null;
			GameShutDownPrefab = null;
			
			//Generic Windows
			EscDialogPrefab = null;
			GameOverPrefab = null;
			SkipCutscenePrefab = null;
			
			// This releases the Escape registration made in DoAwake. The null check lets teardown
			// continue when no EscHandler is returned.
			EscHandler esc = InputManager.Instance.GetInputHandler<EscHandler>();
			if (esc != null)
				esc.PopIfLastId("dialogController");
		}

		//Register all GUI messages.
		protected override void AddMessageHandlers()
		{
			base.AddMessageHandlers();

			// Each message is bound to the method of matching purpose. ShowMessageBox carries
			// title, message and type strings to the three-argument ShowMessageDialog, and
			// ShowTutorial starts a game rather than opening a window. Every AddHandler here needs
			// a removal with the same method in RemoveMessageHandlers.
			GuiManager.Instance.AddHandler(GuiMessages.ShowNewGameDialog, ShowNewGameDialog);
			GuiManager.Instance.AddHandler(GuiMessages.ShowLoadDialog, ShowLoadDialog);
			GuiManager.Instance.AddHandler(GuiMessages.ShowSaveDialog, ShowSaveDialog);
			GuiManager.Instance.AddHandler(GuiMessages.ShowSaveLoadDialog, ShowSaveAndLoadDialog);
			GuiManager.Instance.AddHandler(GuiMessages.ShowOptionsDialog, ShowOptionsDialog);
			GuiManager.Instance.AddHandler<string, string, string>(GuiMessages.ShowMessageBox, ShowMessageDialog);
			GuiManager.Instance.AddHandler(GuiMessages.ShowShutDownDialog, ShowShutDownDialog);
			GuiManager.Instance.AddHandler(GuiMessages.ShowEscMenu, ShowEscDialog);
			GuiManager.Instance.AddHandler(GuiMessages.ShowTutorial, OnShowTutorial);
			GuiManager.Instance.AddHandler(GuiMessages.ShowGameOverDialog, OnShowGameOver);
			GuiManager.Instance.AddHandler(GuiMessages.ShowSkipCutsceneDialog, OnShowSkipDialog);

			EventManager.Instance.Subscribe<CutsceneStartedEvent>(OnCutSceneStarted);
			EventManager.Instance.Subscribe<CutsceneCompletedEvent>(OnCutSceneCompleted);
			EventManager.Instance.Subscribe<TransitionStartedEvent>(OnTransitionStarted);
			EventManager.Instance.Subscribe<TransitionCompleteEvent>(OnTransitionCompleted);
		}

		protected override void RemoveMessageHandlers()
		{
			base.RemoveMessageHandlers();

			// These removals mirror AddMessageHandlers one for one, using the same message ids and
			// method groups.
			GuiManager.Instance.RemoveHandler(GuiMessages.ShowNewGameDialog, ShowNewGameDialog);
			GuiManager.Instance.RemoveHandler(GuiMessages.ShowLoadDialog, ShowLoadDialog);
			GuiManager.Instance.RemoveHandler(GuiMessages.ShowSaveDialog, ShowSaveDialog);
			GuiManager.Instance.RemoveHandler(GuiMessages.ShowSaveLoadDialog, ShowSaveAndLoadDialog);
			GuiManager.Instance.RemoveHandler(GuiMessages.ShowOptionsDialog, ShowOptionsDialog);
			GuiManager.Instance.RemoveHandler<string, string, string>(GuiMessages.ShowMessageBox, ShowMessageDialog);
			GuiManager.Instance.RemoveHandler(GuiMessages.ShowShutDownDialog, ShowShutDownDialog);
			GuiManager.Instance.RemoveHandler(GuiMessages.ShowEscMenu, ShowEscDialog);
			GuiManager.Instance.RemoveHandler(GuiMessages.ShowTutorial, OnShowTutorial);
			GuiManager.Instance.RemoveHandler(GuiMessages.ShowGameOverDialog, OnShowGameOver);
			GuiManager.Instance.RemoveHandler(GuiMessages.ShowSkipCutsceneDialog, OnShowSkipDialog);
			
			EventManager.Instance.Unsubscribe<CutsceneStartedEvent>(OnCutSceneStarted);
			EventManager.Instance.Unsubscribe<CutsceneCompletedEvent>(OnCutSceneCompleted);
			EventManager.Instance.Unsubscribe<TransitionStartedEvent>(OnTransitionStarted);
			EventManager.Instance.Unsubscribe<TransitionCompleteEvent>(OnTransitionCompleted);
		}

		#region GameDialog Methods

		public void ShowMessageDialog(string title, string message, string type)
		{
			// The short form passes no callbacks and empty captions, so the prefab's own button
			// texts stay. It also shows the background and close button, and does not pause
			// actions.
			ShowMessageDialog(title, message, type, null, null, string.Empty, string.Empty, true, true, false);
		}

		/// <summary>
		/// This form uses the same defaults as the three-argument form but supplies the two button
		/// callbacks.
		/// </summary>
		public void ShowMessageDialog(string title, string message, string type, Callback Button1Callback,
			Callback Button2Callback)
		{
			ShowMessageDialog(title, message, type, Button1Callback, Button2Callback, string.Empty,
				string.Empty, true, true, false);
		}

		//show the Generic Message Box. Callbacks only work for No and Yes buttons,
		public void ShowMessageDialog(string title, string message, string type, Callback OnButton1, Callback OnButton2, 
			string Button1Text, string Button2Text, bool ShowBG, bool ShowCloseButton, bool BlockActions)
		{
			// The box is created as a child of this controller's object and placed at its local
			// origin with a z of -5.
			GameObject msgDialog = GuiManager.Instance.GuiInterface.AddChild(gameObject, GenericMessageBoxPrefab);
			msgDialog.transform.localPosition = new Vector3(0, 0, -5);
			MessageDialog Msg = msgDialog.GetComponent<MessageDialog>();
			
			Msg.SetTitle(title);
			Msg.SetMessage(message);
			Msg.SetType(type);
			// Only buttons 1 and 2 receive callbacks. No handler is set for button 3 here.
			Msg.SetButton1Hander(OnButton1);
			Msg.SetButton2Hander(OnButton2);
			// An empty caption keeps the prefab's text. A null caption is not equal to
			// string.Empty, so it is still passed to the setter.
			if (Button1Text != string.Empty)
				Msg.SetButton1Text(Button1Text);
			
			// Button2Text is applied to both button 2 and button 3.
			if(Button2Text != string.Empty)
			{
				Msg.SetButton2Text(Button2Text);
				Msg.SetButton3Text(Button2Text);
			}
			
			Msg.SetBGTransparencyVisible(ShowBG);
			Msg.SetCloseButtonVisible(ShowCloseButton);
			
			// Pausing is requested only after the box is fully configured, and only when the
			// caller asks for it.
			if(BlockActions)
				Msg.PauseActions();
		}
		
		public void ShowSmallMessageDialog(string title, string message, string type)
		{
			// These overloads use the same defaults as the ShowMessageDialog overloads, but open
			// the smaller prefab.
			ShowSmallMessageDialog(title, message, type, null, null, string.Empty, string.Empty, true, true, false);
		}

		public void ShowSmallMessageDialog(string title, string message, string type, Callback Button1Callback,
			Callback Button2Callback)
		{
			ShowSmallMessageDialog(title, message, type, Button1Callback, Button2Callback, string.Empty,
				string.Empty, true, true, false);
		}

		//show a Compact Message Box. Callbacks only work for No and Yes buttons,
		//not for Other, and Custom, buttons
		public void ShowSmallMessageDialog(string title, string message, string type, Callback OnButton1, Callback OnButton2, 
			string Button1Text, string Button2Text, bool ShowBG, bool ShowCloseButton, bool BlockActions)
		{
			// The steps are identical to the full ShowMessageDialog except for the prefab, and the
			// same caption and callback rules apply.
			GameObject msgDialog = GuiManager.Instance.GuiInterface.AddChild(gameObject, GenericSmallMessageBoxPrefab);
			msgDialog.transform.localPosition = new Vector3(0, 0, -5);
			MessageDialog Msg = msgDialog.GetComponent<MessageDialog>();
			
			Msg.SetTitle(title);
			Msg.SetMessage(message);
			Msg.SetType(type);
			Msg.SetButton1Hander(OnButton1);
			Msg.SetButton2Hander(OnButton2);
			if (Button1Text != string.Empty)
				Msg.SetButton1Text(Button1Text);
			
			if(Button2Text != string.Empty)
			{
				Msg.SetButton2Text(Button2Text);
				Msg.SetButton3Text(Button2Text);
			}
			
			Msg.SetBGTransparencyVisible(ShowBG);
			Msg.SetCloseButtonVisible(ShowCloseButton);
			
			if(BlockActions)
				Msg.PauseActions();
		}
		
		//show the Compact Message Box. Callbacks only work for No and Yes buttons,
		//not for Other, and Custom, buttons
		public void ShowMicroMessageDialog(string title, string message, string type, Callback OnButton1, Callback OnButton2, 
			string Button1Text, string Button2Text, bool ShowBG, bool ShowCloseButton, bool BlockActions)
		{
			// The steps are the same again with GenericMicroMessageBoxPrefab. This size has no
			// shorter overloads, so callers must pass every argument.
			GameObject msgDialog = GuiManager.Instance.GuiInterface.AddChild(gameObject, GenericMicroMessageBoxPrefab);
			msgDialog.transform.localPosition = new Vector3(0, 0, -5);
			MessageDialog Msg = msgDialog.GetComponent<MessageDialog>();
			
			Msg.SetTitle(title);
			Msg.SetMessage(message);
			Msg.SetType(type);
			Msg.SetButton1Hander(OnButton1);
			Msg.SetButton2Hander(OnButton2);
			if (Button1Text != string.Empty)
				Msg.SetButton1Text(Button1Text);
			
			if(Button2Text != string.Empty)
			{
				Msg.SetButton2Text(Button2Text);
				Msg.SetButton3Text(Button2Text);
			}
			
			Msg.SetBGTransparencyVisible(ShowBG);
			Msg.SetCloseButtonVisible(ShowCloseButton);
			
			if(BlockActions)
				Msg.PauseActions();
		}
		
		public void ShowOptionsDialog()
		{
			// Nothing is configured here beyond adding the options prefab as a child.
			GuiManager.Instance.GuiInterface.AddChild(gameObject, OptionsPrefab);
		}

		//Show the Load-Save dialog in the given mode
		public void ShowLoadSaveDialog(LoadSaveWindow.DisplayMode mode)
		{
			// The prefab must carry a LoadSaveWindow component, because the result of GetComponent
			// is used without a null check.
			GameObject Dialog = GuiManager.Instance.GuiInterface.AddChild(gameObject, LoadSavePrefab);
			LoadSaveWindow dialog = Dialog.GetComponent<LoadSaveWindow>();
			dialog.SwitchMode(mode);
		}

		public void ShowPressKeyDialog(string Command, Callback<KeyCode> KeyPressedCallback)
		{
			// This list holds the keys that may not be bound: Escape, Return and keypad Enter,
			// both Control keys, both Command keys, the left and right arrows, and the ten digits
			// on both the number row and the keypad, 29 keys in all. The list is rebuilt on every
			// call and passed to the dialog along with the command name and the callback that
			// receives the chosen key.
			List<KeyCode> illegalKeys = new List<KeyCode>();
			illegalKeys.Add(KeyCode.Escape);
			illegalKeys.Add(KeyCode.Alpha0);
			illegalKeys.Add(KeyCode.Alpha1);
			illegalKeys.Add(KeyCode.Alpha2);
			illegalKeys.Add(KeyCode.Alpha3);
			illegalKeys.Add(KeyCode.Alpha4);
			illegalKeys.Add(KeyCode.Alpha5);
			illegalKeys.Add(KeyCode.Alpha6);
			illegalKeys.Add(KeyCode.Alpha7);
			illegalKeys.Add(KeyCode.Alpha8);
			illegalKeys.Add(KeyCode.Alpha9);
			illegalKeys.Add(KeyCode.Keypad1);
			illegalKeys.Add(KeyCode.Keypad0);
			illegalKeys.Add(KeyCode.Keypad2);
			illegalKeys.Add(KeyCode.Keypad3);
			illegalKeys.Add(KeyCode.Keypad4);
			illegalKeys.Add(KeyCode.Keypad5);
			illegalKeys.Add(KeyCode.Keypad6);
			illegalKeys.Add(KeyCode.Keypad7);
			illegalKeys.Add(KeyCode.Keypad8);
			illegalKeys.Add(KeyCode.Keypad9);
			illegalKeys.Add(KeyCode.LeftArrow);
			illegalKeys.Add(KeyCode.RightArrow);
			illegalKeys.Add(KeyCode.LeftControl);
			illegalKeys.Add(KeyCode.RightControl);
			illegalKeys.Add(KeyCode.LeftCommand);
			illegalKeys.Add(KeyCode.RightCommand);
			illegalKeys.Add(KeyCode.KeypadEnter);
			illegalKeys.Add(KeyCode.Return);
			
			GameObject PressKey = GuiManager.Instance.GuiInterface.AddChild(gameObject, PressKeyPrefab);
			PressKeyDialog Dialog = PressKey.GetComponent<PressKeyDialog>();
			Dialog.Setup(Command, KeyPressedCallback, illegalKeys);
		}
		#endregion

		//Show the Load-Save dialog in Save Mode
		public void ShowSaveDialog()
		{
			ShowLoadSaveDialog(LoadSaveWindow.DisplayMode.saveOnly);
		}

		//show the Load dialog in Load Mode
		public void ShowLoadDialog()
		{
			ShowLoadSaveDialog(LoadSaveWindow.DisplayMode.loadOnly);
		}

		//show the Load Dialog in Save-Load Mode
		public void ShowSaveAndLoadDialog()
		{
			// This uses DisplayMode.save, unlike the saveOnly and loadOnly modes used by the two
			// methods above.
			ShowLoadSaveDialog(LoadSaveWindow.DisplayMode.save);
		}

		public void ShowNewGameDialog()
		{
			GameObject Dialog = GuiManager.Instance.GuiInterface.AddChild(gameObject, NewGamePrefab);
			NewGameDialog dialog = Dialog.GetComponent<NewGameDialog>();
			// A prefab without NewGameDialog still opens, but no callback is attached to it, so
			// ProcessNewGame is never reached from that dialog.
			if (dialog != null)
				dialog.SetOnNewGameCallback(ProcessNewGame);
		}

		public void ShowShutDownDialog()
		{
			// Stats are written before the shutdown dialog is created, so they are saved whatever
			// the player does next in it.
			StatManager.Instance.SaveStats();
			GameObject Dialog = GuiManager.Instance.GuiInterface.AddChild(gameObject, GameShutDownPrefab);
			Dialog.SetActive(true);
		}

		public void ShowEscDialog()
		{
			GameObject Dialog = GuiManager.Instance.GuiInterface.AddChild(gameObject, EscDialogPrefab);
			Dialog.SetActive(true);
		}

		#region Event Handlers

		/// <summary>
		/// The new-game dialog calls this with the chosen difficulty and tutorial flag. Iron-man
		/// mode is always off. If the game controller returns no INewGameCreator, nothing happens.
		/// </summary>
		protected void ProcessNewGame(string difficulty, bool TutorialActive)
		{
			INewGameCreator creator = GameController.Instance.GetObject<INewGameCreator>();
			if (creator != null)
			{
				creator.CreateGame(new NewGameData(difficulty) {TutorialMode = TutorialActive, IronManMode = false});
			}
		}

		#endregion

		#region Esc Handlers

		private void OnEscPressed(string id)
		{
			if (id == "dialogController")
			{
				// While InGame, the handler is added again under the same id on every matching
				// press, before the menu decision is made.
				if (InGame)
					InputManager.Instance.GetInputHandler<EscHandler>().AddEscHandler("dialogController", OnEscPressed);

				// The menu is opened indirectly by posting ShowEscMenu, which the binding in
				// AddMessageHandlers routes to ShowEscDialog.
				if (!m_inCutscene && !m_inTransition)
				{
					GuiManager.Instance.Post(GuiMessages.ShowEscMenu);
				}
			}
		}

		#endregion

		#region Backup Callbacks

		private void OnShowTutorial()
		{
			// No window is shown here. A game is created at once with difficulty "Tutorial",
			// tutorial mode on and iron-man mode off.
			INewGameCreator creator = GameController.Instance.GetObject<INewGameCreator>();
			if (creator != null)
			{
				creator.CreateGame(new NewGameData("Tutorial") {TutorialMode = true, IronManMode = false});
			}
		}

		private void OnShowGameOver()
		{
			// As with the shutdown and Esc dialogs, the new instance is explicitly activated after
			// it is added.
			GameObject gameOver = GuiManager.Instance.GuiInterface.AddChild(gameObject, GameOverPrefab);
			gameOver.SetActive(true);
		}

		private void OnShowSkipDialog()
		{
			GameObject skipDialog = GuiManager.Instance.GuiInterface.AddChild(gameObject, SkipCutscenePrefab);
			skipDialog.SetActive(true);
		}

		#endregion
	}
}
