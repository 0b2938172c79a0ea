/*
 * Base class for actions read from game data. By default, Execute does nothing,
 * ExecuteOrReturnSubActions executes and returns an empty list, ValidActions returns the action
 * itself, and SanityCheck reports nothing. Subclasses override these and find their targets
 * through the protected helpers.
 */
using System.Collections.Generic;
using UnityEngine;
using WELRENIX.Input;
using WELRENIX.Main;

using WELRENIX.Save;
using System.Xml.Serialization;
using System;
using WELRENIX.EventSystem;
using WELRENIX.GUI;

namespace WELRENIX.GameData.Serializables
{
	[GameDataSerializable]
	public class Action
	{
		public bool Primary = false;
		public float Delay = 0;
		public bool DelayUntilComplete = false;

		public bool RequireClickToContinue = false;

		public virtual void Execute(InteractionData interactionData)
		{
			//Does nothing
		}

		public virtual List<Action> ExecuteOrReturnSubActions(InteractionData interactionData)
		{
			Execute (interactionData);
			return new List<Action>();
		}

		public virtual List<Action> ValidActions(InteractionData interactionData)
		{
			List<Action> valid = new List<Action> ();
			valid.Add (this);
			return valid;
		}

		/// <summary>
		/// Zero or negative Delay counts as no delay.
		/// </summary>
		public virtual bool HasDelay()
		{
			return Delay > 0f;
		}


		/// <summary>
		/// An explicit id wins. Otherwise the secondary item is used, unless Primary is set or the
		/// secondary item is empty. With no id, Primary false, primary door and secondary key, the
		/// result is key.
		/// </summary>
		protected string GetTargetID(InteractionData interactionData, string id = null) 
		{
			string targetID = id;
			if (string.IsNullOrEmpty(targetID))
			{
				targetID = interactionData.PrimaryItem;
                if (!Primary && !string.IsNullOrEmpty(interactionData.SecondaryItem))
				    targetID = interactionData.SecondaryItem;
			}
			return targetID;
		}

		/// <summary>
		/// Linear search for the first object of type T whose UniqueID matches; returns default(T)
		/// when none does.
		/// </summary>
		protected T GetTargetWelrenixItem<T>(string uniqueID) where T : WelrenixItem
		{
			foreach (var item in GameController.Instance.GetObjects<T>())
			{
				if (item.UniqueID == uniqueID)
				{
					return item;
				}
			}

			return default(T);
		}

		protected WelrenixScene GetTargetWelrenixScene(string uniqueID) 
		{
			foreach (var scene in GameController.Instance.GetObjects<WelrenixScene>())
			{
				if (scene.ID == uniqueID) 
				{
					return scene;
				}
			}

			return null;
		}

		public virtual List<string> SanityCheck()
		{
			return new List<string> ();
		}
    }
}
