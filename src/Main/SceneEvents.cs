using WELRENIX.EventSystem;
using WELRENIX.Utility;

namespace WELRENIX.Main
{
	/// <summary>
	/// Posted when SceneManager starts loading a new scene.
	/// </summary>
	public class SceneChangeStartedEvent : EventBase { }

	/// <summary>
	/// Posted when the new scene is loaded and waits for activation; whoever handles it calls
	/// Loader.Activate once the screen is ready for the switch.
	/// </summary>
	public class SceneChangeReadyEvent : EventBase
	{
		public SceneLoader Loader { get; private set; }

		public SceneChangeReadyEvent(SceneLoader loader)
		{
			Loader = loader;
		}
	}

	/// <summary>
	/// Posted once the new scene has started and its enter actions are queued.
	/// </summary>
	public class SceneChangeCompleteEvent : EventBase
	{
		public string SceneID { get; private set; }

		public SceneChangeCompleteEvent(string sceneId)
		{
			SceneID = sceneId;
		}
	}

	/// <summary>
	/// Posted when a cutscene starts playing.
	/// </summary>
	public class CutsceneStartedEvent : EventBase { }

	/// <summary>
	/// Posted when a cutscene has finished or was skipped.
	/// </summary>
	public class CutsceneCompletedEvent : EventBase { }
}
