/*
 * Empty command-handler state: built with no super state, it overrides neither DoEnter nor DoExit.
 */
using WELRENIX.EventSystem;
using WELRENIX.GameData;
using WELRENIX.GameData.Serializables;
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Save;
using WELRENIX.Utility;
using UnityEngine;

namespace WELRENIX.Commander.States
{
	class ActionsExecuting : CommandHandlerState
	{
		public ActionsExecuting()
		{
		}
	}
}
