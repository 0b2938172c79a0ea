/*
 * Actions that load a scene and hold action processing until it finishes. Execute posts an
 * ActionDelayRequest of -1 at once, subscribes a one-shot handler and starts a LoadSceneHandler.
 * When the awaited event arrives, the handler unsubscribes and posts ActionCompletedEvent to
 * release the wait. LoadScene waits for TransitionCompleteEvent with the UI shown by default;
 * PlayCutScene waits for CutsceneCompletedEvent with the UI hidden by default.
 */
using WELRENIX.EventSystem;
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Scene.Handlers;
using WELRENIX.TransitionSystem;
using WELRENIX.Utility;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	public class LoadScene : Action
	{
		public string Name;
		public string Transition = string.Empty;
		public string Target = string.Empty;
		public UILoadOption UIOption = UILoadOption.Default;
        public bool SkipEnterActions = false;
        public bool SkipExitActions = false;

		public LoadScene() { }
		/// <summary>
		/// The parameterless constructor leaves Transition empty and UIOption at Default. This one
		/// instead defaults Transition to null and UIOption to Show.
		/// </summary>
		public LoadScene(string name, string transition = null, UILoadOption uiOption = UILoadOption.Show, bool skipEnterActions = false, bool skipExitActions = false)
		{
			Name = name;
			Transition = transition;
			UIOption = uiOption;
            SkipEnterActions = skipEnterActions;
            SkipExitActions = skipExitActions;
		}

		public override void Execute(InteractionData interactionData)
		{
			// Wait for scene load to complete
			EventManager.Instance.PostImmediately(new ActionDelayRequest(-1));
			// Subscribing before Start means a completion raised while the handler starts is still
			// received.
			EventManager.Instance.Subscribe<TransitionCompleteEvent>(OnTransitionComplete);

			string exitState = null;
			// With no interaction data, exitState stays null.
			if (interactionData != null)
				exitState = GetTargetID(interactionData, Target);

			if (UIOption == UILoadOption.Default)
			{
				// This rewrite stays on the instance, so later runs see Show rather than Default.
				UIOption = UILoadOption.Show;
			}

			SceneTransitionHandler sceneHandler = new LoadSceneHandler(Name, SkipEnterActions, SkipExitActions, UIOption, Transition, exitState);
			sceneHandler.Start();
		}

		private void OnTransitionComplete(TransitionCompleteEvent theEvent)
		{
			// Unsubscribing first keeps later transitions from posting further completions for
			// this run.
			EventManager.Instance.Unsubscribe<TransitionCompleteEvent>(OnTransitionComplete);
			EventManager.Instance.PostImmediately(new ActionCompletedEvent());
		}
	}

	public class PlayCutScene : LoadScene
	{
		public PlayCutScene()
			: base()
		{ }

		public PlayCutScene(string name, string transition = null, UILoadOption uiOption = UILoadOption.Hide, bool skipEnterActions = false, bool skipExitActions = false)
			: base(name, transition, uiOption, skipEnterActions, skipExitActions)
		{ }

		public override void Execute(InteractionData interactionData)
		{
			// Wait for cutscene to complete
			EventManager.Instance.PostImmediately(new ActionDelayRequest(-1));
			EventManager.Instance.Subscribe<CutsceneCompletedEvent>(OnCutsceneCompleted);

			string exitState = null;
			if (interactionData != null)
				exitState = GetTargetID(interactionData, Target);

			if (UIOption == UILoadOption.Default)
			{
				// The same rewrite as LoadScene, but to Hide, so a cutscene hides the UI unless
				// the XML says otherwise.
				UIOption = UILoadOption.Hide;
			}

			SceneTransitionHandler sceneHandler = new LoadSceneHandler(Name, SkipEnterActions, SkipExitActions, UIOption, Transition, exitState);
			sceneHandler.Start();
		}

		private void OnCutsceneCompleted(CutsceneCompletedEvent e)
		{
			EventManager.Instance.Unsubscribe<CutsceneCompletedEvent>(OnCutsceneCompleted);
			EventManager.Instance.PostImmediately(new ActionCompletedEvent());
		}
	}
}
