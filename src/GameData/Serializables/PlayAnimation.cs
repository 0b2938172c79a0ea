using System.Xml.Serialization;
using WELRENIX.Animation;
using WELRENIX.EventSystem;
using WELRENIX.Input;

namespace WELRENIX.GameData.Serializables
{
	public class PlayAnimation : Action
	{
		[XmlElement("ID")]
		public string AnimatedObjectID;
		public string AnimationName;
		public bool WaitForAnimation;

		public PlayAnimation() { }
		public PlayAnimation(string objectID, string animationName, bool waitForAnimation)
		{
			AnimatedObjectID = objectID;
			AnimationName = animationName;
			WaitForAnimation = waitForAnimation;
		}

		/// <summary>
		/// When no animation matches the ID, nothing is played and no delay is requested.
		/// </summary>
		public override void Execute(InteractionData interactionData)
		{
			IAnimation animation = AnimationManager.Instance.GetAnimation(AnimatedObjectID);
			if (animation != null)
			{
				// if this action should wait for the animation to complete before continuing on to the next then we
				//  need to hold action execution
				//
				if (WaitForAnimation || DelayUntilComplete)
				{
					// The delay is requested and the handler subscribed before Play, so a
					// completion event raised at once is not missed.
					EventManager.Instance.PostImmediately(new ActionDelayRequest(-1));
					EventManager.Instance.Subscribe<AnimationCompletedEvent>(OnAnimationCompleted);
				}

				animation.Play(AnimationName);
			}
		}

		// method subscribed to the event system for receiving animation complete events
		//  and sending the action complete event if this animation completed
		//
		private void OnAnimationCompleted(AnimationCompletedEvent e)
		{
			// Only the completion of this object's named animation releases the delay, and other
			// completions are ignored.
			if (e.WelrenixAnimationID == AnimatedObjectID && e.AnimationPlayed == AnimationName)
			{
				EventManager.Instance.Unsubscribe<AnimationCompletedEvent>(OnAnimationCompleted);
				EventManager.Instance.PostImmediately(new ActionCompletedEvent());
			}
		}
	}
}
