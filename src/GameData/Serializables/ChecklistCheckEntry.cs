/*
 * Action that checks an entry off a StatManager checklist, replacing #instance in Entry with the
 * target ID. ExecuteOrReturnSubActions returns the list from CheckEntryOffList, which Execute
 * discards.
 */
using WELRENIX.Input;
using WELRENIX.Main;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	public class ChecklistCheckEntry : Action
	{
		[XmlElement("Checklist")] 
		public string ListID = string.Empty;
		[XmlElement("Entry")] 
		public string Entry = string.Empty;

		public override void Execute(InteractionData interactionData)
		{
			// No explicit ID is passed, so the target is always the interaction's item. For
			// example, Entry open_#instance with target door gives open_door.
			string targetID = GetTargetID (interactionData);
			string target = Entry.Replace("#instance", targetID);
			StatManager.Instance.CheckEntryOffList (ListID, target, interactionData);
		}

		public override List<Action> ExecuteOrReturnSubActions(InteractionData interactionData)
		{
			string targetID = GetTargetID (interactionData);
			string target = Entry.Replace("#instance", targetID);
			return StatManager.Instance.CheckEntryOffList (ListID, target, interactionData);
		}

		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string> ();
			if (!string.IsNullOrEmpty (ListID)){
				Checklist tCList = StatManager.Instance.GetChecklist(ListID);
				if (tCList == null)
					errors.Add("ChecklistCheckEntry - Checklist " + ListID + " not found.");
				else{
					// An Entry of exactly #instance is skipped because it resolves only at run
					// time; any other non-empty Entry must appear literally in the checklist.
					if (!string.IsNullOrEmpty (Entry) && Entry != "#instance" && !tCList.Entries.Contains(Entry))
                        errors.Add("ChecklistCheckEntry - Entry " + Entry + " not found.");
				}
			}
			return errors;
		}
	}
}
