using WELRENIX.EventSystem;

namespace WELRENIX.Animation
{
	/// <summary>
	/// Posted when a WelrenixAnimation finishes, or cannot find, the animation it was asked to play.
	/// </summary>
	public class AnimationCompletedEvent : EventBase
	{
		public string WelrenixAnimationID { get; private set; }
		public string AnimationPlayed { get; private set; }

		public AnimationCompletedEvent(string id, string animationPlayed)
		{
			WelrenixAnimationID = id;
			AnimationPlayed = animationPlayed;
		}
	}
}
