using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.Input;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// A list of entries the player ticks off, by hand through ChecklistCheckEntry or by using
	/// Command on an entry; OnEntryChecked runs for each new entry.
	/// </summary>
	public class Checklist
	{
		[XmlAttribute("id")]
		public string ID = string.Empty;
		/// <summary>
		/// The command that ticks an entry off automatically; None for no command.
		/// </summary>
		[XmlAttribute("command")]
		public CommandType Command = CommandType.None;
		[XmlElement("Entry")]
		public List<string> Entries = new List<string>();
		public ActionGroup OnEntryChecked = new ActionGroup();
	}

	/// <summary>
	/// Root of the checklists file.
	/// </summary>
	[XmlRoot]
	public class ChecklistContainer : IContainer
	{
		[XmlArray]
		public List<Checklist> Checklists = new List<Checklist>();
	}

	/// <summary>
	/// The entries of one checklist the player has ticked off, kept in the stats.
	/// </summary>
	public class ChecklistProgress
	{
		public List<string> CheckedEntries { get; set; }

		public ChecklistProgress()
		{
			CheckedEntries = new List<string>();
		}
	}
}
