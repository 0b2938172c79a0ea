/*
 * Action that switches an item instance or a scene to the state Name. Execute resolves the target
 * and records its current state name. It then tries the item path and, if that fails, the scene
 * path, and shows an error dialog through Debugger.ShowDialog when neither accepts the change.
 * Only the item path posts EventObjectStateChanged; a scene change is left to the live scene or
 * written to saved scene data.
 */
using WELRENIX.Input;
using System.Collections.Generic;
using UnityEngine;
using WELRENIX.Main;
using WELRENIX.EventSystem;
using System.Xml.Serialization;
using System.Linq;

namespace WELRENIX.GameData.Serializables
{
	public class ChangeState : Action 
	{
		[XmlElement("ID")]
		public string ObjectID = string.Empty;  //Either an instance ID or static ID is ok			

		// name of future state
		public string Name;
		public float FadeDuration = 0.5f;

		public ChangeState()
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="WELRENIX.GameData.Serializables.ChangeState"/> class.
		/// </summary>
		/// <param name="objectID">Either an instance ID or static ID is ok.</param>
		/// <param name="stateName">State name.</param>
		/// <param name="fadeDuration">Fade duration.</param>
		public ChangeState(string objectID, string stateName, float fadeDuration = 0.5f)
		{
			ObjectID = objectID;
			Name = stateName;
			FadeDuration = fadeDuration;
		}

		public override void Execute (WELRENIX.Input.InteractionData interactionData)
		{
			string targetID = GetTargetID(interactionData, ObjectID);
			// Read before the change so the dialog shows the previous state; it is {null} when
			// neither an item instance nor saved scene data matches.
			string from = GetCurrentStateName(targetID);

			bool changed = ChangeTargetState(targetID, Name);

			if (!changed)
			{
				Debugger.ShowDialog ("ChangeState Error", "targetID = {0}\nstateName = {1} -> {2}\nprimaryID = {3}\nsecondaryID = {4}", 
                    targetID, from, Name, interactionData.PrimaryItem, interactionData.SecondaryItem);
			}
		}

		private string GetCurrentStateName(string targetID)
		{
			string stateName = "{null}";
			//Try to get the instance first
			ItemInstance iInst = ItemManager.Instance.GetInstanceData (targetID);
			if (iInst != null)
				stateName = iInst.StateID;
			else
			{   //try to get the scene data next
				SceneData sData = SceneManager.Instance.GetSavedSceneData (targetID);
				if (sData != null)
					stateName = sData.StateID;
			}
			return stateName;
		}

		private bool ChangeTargetState(string targetID, string stateName)
		{
			bool changed = ChangeItemState (targetID, stateName);

			if (!changed)
				changed = ChangeSceneState (targetID, stateName);

			return changed;
		}

		private bool ChangeItemState(string targetID, string stateName)
		{
			bool changed = false;

			ItemInstance item = ItemManager.Instance.GetInstanceData (targetID);
			if (item != null)
			{
				string old = item.StateID;

				Item iData = ItemManager.Instance.GetItem (item.StaticID);
				if (iData != null)
				{
					// The state must exist on the static item definition; otherwise the instance
					// keeps its state and the scene path is tried with the same ID.
					ItemState iState = iData.GetState (stateName);
					if (iState != null) 
					{
						item.StateID = stateName;
						changed = true;

						// Negative durations are clamped: FadeDuration -1 gives 0, and 0.5 stays
						// 0.5.
						float fadeTime = Mathf.Max(0f,FadeDuration);

						EventManager.Instance.PostImmediately (new EventObjectStateChanged (targetID, old, stateName, fadeTime));
					}
				}
			}

			return changed;
		}

		private bool ChangeSceneState(string targetID, string stateName)
		{
			bool changed = false;

			var scene = GetTargetWelrenixScene(targetID);
			// A live scene among GameController's objects takes precedence and decides success
			// itself; saved data is touched only when no such scene exists.
			if (scene != null)
			{
				changed = scene.ChangeState(stateName);
			}
			else
			{
				SceneData sData = SceneManager.Instance.GetSavedSceneData (targetID);
				if (sData != null)
				{
					Scene sceneData = SceneManager.Instance.GetScene(targetID);
					if (sceneData != null)
					{
						// The state must exist on the scene definition; the saved StateID is then
						// updated and no event is posted.
						SceneState sState = sceneData.GetState(stateName);
						if (sState != null)
						{
							sData.StateID = stateName;
							changed = true;
                        }
                    }
				}
			}
			return changed;
		}


		public override List<string> SanityCheck()
		{
			List<string> errors = new List<string> ();
			// Accepts an ID that names an item instance or a scene definition. An empty ObjectID
			// is skipped because the target then comes from the interaction.
			string[] checkIDs = new string[] { ObjectID };
			foreach(string id in checkIDs)
				if (!string.IsNullOrEmpty (id) && ItemManager.Instance.GetInstanceData (id) == null && SceneManager.Instance.GetScene(id) == null)
				errors.Add("ChangeState - Item or Scene " + id + " not found.");
			return errors;
		}
		
	}
}
