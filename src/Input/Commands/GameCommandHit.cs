/*
 * Hit command that uses the primary's own hit interaction when its current state defines one.
 * Otherwise it builds an interaction on the spot: a single hit sound at 0.8 volume, a Hit
 * animation on the Camera object, then the default hit message.
 */
using WELRENIX.GameData.Serializables;
using WELRENIX.Utility;

namespace WELRENIX.Input.Commands
{
	public class GameCommandHit : GameCommand
	{
		public GameCommandHit() : base(CommandType.Hit, DefaultStringGenerator.HIT_CANT)
		{
			
		}

		public override Interaction GetInteraction(InteractionData interactionData)
		{
			// If hit was specifically defined by the designer, use that.
			if (interactionData.PrimaryCurrentState.GetInteractionByType(Command) != null)
				return base.GetInteraction(interactionData);
			
			// A new interaction is made on each call, so the returned actions are not shared
			// between requests.
			Interaction inter = new Interaction ();

			UpdateAudio hit1 = new UpdateAudio ();
			hit1.Name = "hit_1";
			hit1.Loop = false;
			hit1.Option = UpdateAudio.TrackOption.Play;
			hit1.Volume = 0.8f;
			inter.Actions.Add (hit1);

			PlayAnimation hitAnimation = new PlayAnimation ();
			hitAnimation.AnimatedObjectID = "Camera";
			hitAnimation.AnimationName = "Hit";
			inter.Actions.Add (hitAnimation);

			ShowMessage message = new ShowMessage ();
			message.Messages.Add (GetDefaultMessage (interactionData));
			inter.Actions.Add (message);

			return inter;
		}
	}
}
