/*
 * Execute does nothing; SanityCheck reports a fixed message, so any use of this action shows up
 * during checks.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WELRENIX.GameData.Serializables
{
	public class AddItem : Action
	{
		public string ID;

		public override void Execute(WELRENIX.Input.InteractionData interactionData)
		{
		}

		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string> ();
			errors.Add ("AddItem - This Action is deprecated or undefined");
			return errors;
		}
	}
}
