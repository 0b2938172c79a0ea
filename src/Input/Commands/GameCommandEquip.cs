using WELRENIX.GameData.Serializables;
using WELRENIX.Utility;
using System.Linq;

namespace WELRENIX.Input.Commands
{
	/// <summary>
	/// Without a designer-defined equip, reuses the first 'self' Use interaction if it holds an
	/// EquipItem action.
	/// </summary>
	public class GameCommandEquip : GameCommand
	{
		public GameCommandEquip() : base(CommandType.Equip, DefaultStringGenerator.EQUIP_CANT)
		{

		}

		public override Interaction GetInteraction(InteractionData interactionData)
		{
			// If equip was specifically defined by the designer, use that.
			if (interactionData.PrimaryCurrentState.GetInteractionByType(Command) != null)
				return base.GetInteraction(interactionData);
			
			Interaction interaction = null;

			// Grab any use interactions where the activator is 'self'.
			ObjectState primState = interactionData.PrimaryCurrentState;
			if (primState != null)
			{
				var interactions = primState.Interactions.Where(i => i.Command == CommandType.Use && i.Activator == "self");

				Interaction useInt = interactions.FirstOrDefault();
				if (useInt != null)
				{
					// Confirm that there is at least one equipItem action.
					var eActions = useInt.GetValidActions(new InteractionData("self", interactionData.PrimaryItem, CommandType.Use));
					if (eActions.Count > 0)
					{
						if (eActions.Where (act => act is EquipItem).Count () > 0) {
							interaction = useInt;
							// Secondary is set from PrimaryItem before primary is overwritten, or
							// the item would be lost. The caller's data is changed, so its later
							// default message sees 'self' as primary.
							interactionData.SetSecondaryObject (interactionData.PrimaryItem);
							interactionData.SetPrimaryObject ("self");
						}
					}
				}
			}

			return interaction;
		}
	}
}
