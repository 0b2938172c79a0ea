/*
 * Describes one player command: its CommandType, the key of its fallback message, and its turn
 * cost, which defaults to one. The factory maps each CommandType to a plain GameCommand or a
 * specialised subclass, and returns null for any other type. Virtual hooks let subclasses decide
 * whether a second item is needed, which Interaction to run and which default message to show. The
 * base versions never require a second item, and they look up the interaction for this command on
 * the primary's current state.
 */
using WELRENIX.GameData.Serializables;
using WELRENIX.Utility;

namespace WELRENIX.Input.Commands
{
	public class GameCommand
	{
		public CommandType Command { get; protected set; }
		public string DefaultStringKey { get; protected set; }
		public int TurnCost { get; protected set; }

        public static GameCommand FromCommandTypeFactory(CommandType command)
        {
            switch(command)
            {
                case CommandType.Close:
                    return new GameCommand(CommandType.Close, DefaultStringGenerator.CLOSE_CANT);
                case CommandType.Eat:
                    return new GameCommand(CommandType.Eat, DefaultStringGenerator.EAT_CANT);
                case CommandType.Examine:
                    return new GameCommandExamine();
                case CommandType.Go:
                    return new GameCommand(CommandType.Go, DefaultStringGenerator.GO_CANT);
                case CommandType.Hit:
                    return new GameCommandHit();
                case CommandType.Open:
                    return new GameCommand(CommandType.Open, DefaultStringGenerator.OPEN_CANT);
                case CommandType.Speak:
                    return new GameCommand(CommandType.Speak, DefaultStringGenerator.SPEAK_CANT);
                case CommandType.Take:
                    return new GameCommandTake();
                case CommandType.Use:
                    return new GameCommandUse();
				case CommandType.Equip:
					return new GameCommandEquip();
				case CommandType.Unequip:
					return new GameCommandUnequip();

                default:
                    // Callers such as RequestExecuteCommandEvent then carry a null command, which
                    // AwaitingInput rejects with an error.
                    return null;
            }
        }

		/// <summary>
		/// Leaves Command, DefaultStringKey and TurnCost at their type defaults, so TurnCost is
		/// zero, and logs an error.
		/// </summary>
		public GameCommand()
		{
			Debugger.LogFormat(Debugger.Severity.Error, "GameCommand created with no command type or default string key.");
		}

		public GameCommand(CommandType command, string defaultStringKey, int turnCost = 1)
		{
			Command = command;
			DefaultStringKey = defaultStringKey;
			TurnCost = turnCost;
		}

		public virtual bool RequiresTwoItems(InteractionData interactionData)
		{
			return false;
		}

		public virtual Interaction GetInteraction(InteractionData interactionData)
		{
			return interactionData.PrimaryCurrentState.GetInteractionByType(Command);
		}

		public virtual string GetDefaultMessage(InteractionData interactionData)
		{
			return DefaultStringGenerator.Instance.GetMessage(DefaultStringKey, interactionData.PrimaryCurrentState.Name);
		}

		public virtual void ExecutionComplete()
		{
		}
	}
}
