/*
 * Event asking the command handler to run a command on a primary item and, optionally, a secondary
 * one. The CommandType constructor builds the command through GameCommand's factory, so an
 * unmapped type leaves Command null. The GameCommand constructor uses the given object and
 * defaults the secondary ID to null. AwaitingInput rejects requests that have no command or an
 * empty primary ID.
 */
using WELRENIX.EventSystem;
using WELRENIX.GameData.Serializables;
using WELRENIX.Input.Commands;

namespace WELRENIX.Input
{
	public class RequestExecuteCommandEvent : EventBase
	{
		private GameCommand m_command;
		private string m_primaryID;
        private string m_secondaryID;

        public GameCommand Command
        {
            get { return m_command; }
            set { m_command = value; }
        }

        public string PrimaryID
        {
            get { return m_primaryID; }
            set { m_primaryID = value; }
        }

        public string SecondaryID
        {
            get { return m_secondaryID; }
            set { m_secondaryID = value; }
        }

		public RequestExecuteCommandEvent(CommandType command, string primaryID, string secondaryID)
		{
			Command = GameCommand.FromCommandTypeFactory(command);
			PrimaryID = primaryID;
			SecondaryID = secondaryID;
		}

		public RequestExecuteCommandEvent(GameCommand command, string primaryID, string secondaryID = null)
		{
			Command = command;
			PrimaryID = primaryID;
			SecondaryID = secondaryID;
		}
	}
}
