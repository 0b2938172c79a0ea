namespace WELRENIX.Input
{
	/// <summary>
	/// An event that happens when a command is selected.
	/// </summary>
	public class CommandSelectedEvent : WELRENIX.EventSystem.EventBase
	{
		#region Auto Properties
		/// <summary>
		/// Gets or sets the command that was selected.
		/// </summary>
		public CommandType Command { get; set; }

		/// <summary>
		/// Gets or sets command selection state.
		/// </summary>
		public bool SelectionState { get; set; }
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the CommandSelectedEvent class.
		/// </summary>
		/// <param name="command">Command selected.</param>
		/// <param name="state">State of the selected command true for selected false for deselected.</param>
		public CommandSelectedEvent(CommandType command, bool state)
		{
			// The state is true when the command is selected and false when deselected.
			Command = command;
			SelectionState = state;
		}
		#endregion
	}
}
