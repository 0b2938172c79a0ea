using WELRENIX.EventSystem;
using WELRENIX.GameData.Serializables;
using WELRENIX.Input.Commands;

namespace WELRENIX.Input
{
	/// <summary>
	/// Asks AwaitingInput to run a command on a primary object ID and an optional secondary ID.
	/// </summary>
	public class RequestExecuteCommandEvent : EventBase
	{
		private GameCommand m_command;
		private string m_pri;
        private string m_snd;

        public GameCommand Command
        {
            get { return m_command; }
            set { m_command = value; }
        }

        public string PrimaryID
        {
            get { return m_pri; }
            set { m_pri = value; }
        }

        public string SecondaryID
        {
            get { return m_snd; }
            set { m_snd = value; }
        }

		/// <summary>
		/// Command is null for unmapped types, and the handler then logs and drops the request.
		/// </summary>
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
