/*
 * Action that asks the save system to prepare an autosave; it ignores the interaction data.
 */
using System;
using WELRENIX.Input;
using WELRENIX.Save;
using UnityEngine;

namespace WELRENIX.GameData.Serializables
{
	public class AutoSave : Action
	{
		public override void Execute (InteractionData interactionData)
		{
            SaveSystem.Instance.PrepareToAutosave();
		}
	}
}
