/*
 * Base for hierarchical states: each state may hold one sub state and knows its super state.
 * ChangeState exits the current sub state, deepest first, then installs and enters the new one,
 * outermost first. As a result DoExit runs from inner to outer and DoEnter from outer to inner.
 * CommandHandlerStateMachine is a root state with no super state.
 */
using WELRENIX.EventSystem;
using WELRENIX.GameData;
using WELRENIX.GUI;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Save;
using UnityEngine;

namespace WELRENIX.Commander.States
{
	abstract class CommandHandlerState
	{
		protected CommandHandlerState SuperState = null;
		protected CommandHandlerState SubState = null;

		public CommandHandlerState()
		{
		}

		public CommandHandlerState(CommandHandlerState superState)
		{
			SuperState = superState;
		}
                
	        public void ChangeState(CommandHandlerState newState)
		{
			if (SubState != null)
			        SubState.Exit();

			SubState = newState;

			if (SubState != null)
		        	SubState.Enter();
	       	}
                
	        protected void Enter()
		{
	        	DoEnter();
                
	        	if (SubState != null)
		        	SubState.Enter();
	       	}
                
	        protected void Exit()
		{
			if (SubState != null)
			        SubState.Exit();

			DoExit();
		}

        protected virtual void DoEnter()
		{
		}
        
        protected virtual void DoExit()
		{
		}
	}

	class CommandHandlerStateMachine : CommandHandlerState
	{
		public CommandHandlerStateMachine()
		{
		}
	}
}
