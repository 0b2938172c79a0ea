/*
 * Enables each child ItemGraphic whose StateID equals the requested state and disables every other
 * one, using the set gathered once at awake.
 */
using UnityEngine;
using System.Collections.Generic;

namespace WELRENIX.Main
{
	public class SceneGraphicHandler : WelrenixBase
	{
		protected override void DoAwake ()
		{
			// Gathered only once, so graphics added later are never switched.
			m_graphics.AddRange (GetComponentsInChildren<ItemGraphic> ());
		}

		public void UpdateState(string newState)
		{
			foreach(ItemGraphic current in m_graphics)
			{
				if(current.StateID == newState)
				{
					current.Enable(true, 0);
				}
				else
				{
					current.Enable(false, 0);
				}
			}
		}

		private List<ItemGraphic> m_graphics = new List<ItemGraphic>();
	}
}
