using WELRENIX.EventSystem;
using WELRENIX.GUI;
using WELRENIX.GUI.Events;
using WELRENIX.Main;
using WELRENIX.TransitionSystem;
using WELRENIX.Utility;

namespace WELRENIX.Scene.Handlers
{
	/// <summary>
	/// Covers the screen with a transition, loads the scene through SceneManager, activates it
	/// once loaded, applies the UI option, and uncovers the screen when the new scene has started.
	/// </summary>
	public class LoadSceneHandler : SceneTransitionHandler
	{
		public LoadSceneHandler(string sceneName, bool skipEnterActions, bool skipExitActions, UILoadOption uiOption, string transition = null, string exitState = null)
		{
			m_sceneName = sceneName;
			m_skipEnterActions = skipEnterActions;
			m_skipExitActions = skipExitActions;
			m_uiOption = uiOption;
			m_transition = transition;
			m_exitState = exitState;
		}

		public override void Start()
		{
			// Subscribed first, because a running transition may already be covering the screen.
			EventManager.Instance.Subscribe<TransitionReadyEvent>(OnTransitionReady);
			TransitionManager.Instance.StartTransition(m_transition, m_exitState);
		}

		private void OnTransitionReady(TransitionReadyEvent theEvent)
		{
			EventManager.Instance.Unsubscribe<TransitionReadyEvent>(OnTransitionReady);

			EventManager.Instance.Subscribe<SceneChangeReadyEvent>(OnSceneChangeReady);
			EventManager.Instance.Subscribe<SceneChangeCompleteEvent>(OnSceneChangeComplete);
			m_previousScene = SceneManager.Instance.CurrentScene != null ? SceneManager.Instance.CurrentScene.ID : string.Empty;
			SceneManager.Instance.ChangeScene(m_sceneName, m_skipEnterActions, m_skipExitActions);
		}

		private void OnSceneChangeReady(SceneChangeReadyEvent theEvent)
		{
			EventManager.Instance.Unsubscribe<SceneChangeReadyEvent>(OnSceneChangeReady);
			theEvent.Loader.Activate();
		}

		/// <summary>
		/// The new scene shows its UI unless the option hides it; an unloaded UI stays gone.
		/// </summary>
		private void OnSceneChangeComplete(SceneChangeCompleteEvent theEvent)
		{
			EventManager.Instance.Unsubscribe<SceneChangeCompleteEvent>(OnSceneChangeComplete);

			if (m_uiOption == UILoadOption.Show || m_uiOption == UILoadOption.Default)
				EventManager.Instance.PostImmediately(new SetUiVisibilityEvent(true));
			else if (m_uiOption == UILoadOption.Hide)
				EventManager.Instance.PostImmediately(new SetUiVisibilityEvent(false));

			// The map marks the new room once every object of the scene has started.
			GuiManager.Instance.Post<string, string>(GuiMessages.RoomChange, theEvent.SceneID, m_previousScene);
			TransitionManager.Instance.EndTransition();
		}

		private string m_sceneName;
		private bool m_skipEnterActions;
		private bool m_skipExitActions;
		private UILoadOption m_uiOption;
		private string m_transition;
		private string m_exitState;
		private string m_previousScene;
	}
}
