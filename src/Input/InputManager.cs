/*
 * Keeps a single shared registry of input handlers and passes the global enabled and blocked flags
 * on to every registered handler. Handlers are added and removed by reference, and duplicate adds
 * or unknown removals are logged as warnings. Handlers can also be looked up by type.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

namespace WELRENIX.Input
{
	public class InputManager
	{
		private static readonly InputManager m_instance	= new InputManager();
		private List<IInputHandler> m_inputHandlers		= new List<IInputHandler>();
		private bool m_enabled							= true;
		private bool m_blocked							= false;

		private InputManager() {}

		public static InputManager Instance
		{
			get { return m_instance; }
		}

		public bool Enabled
		{
			get { return m_enabled; }
			// The flag reaches handlers only when it is set, so a handler added later keeps its
			// own value until the next set.
			set
			{
				m_enabled = value;

				m_inputHandlers.ForEach( i => i.Enabled = m_enabled );
			}
		}

		public bool InputBlocked
		{
			get { return m_blocked; }
			set
			{
				m_blocked = value;

				m_inputHandlers.ForEach( i => i.InputBlocked = m_blocked );
			}
		}


		public void AddInputHandler( IInputHandler handler)
		{
			if( !m_inputHandlers.Contains( handler ) )
			{
				m_inputHandlers.Add( handler );
			}
			else
			{
				Debugger.LogFormat( Debugger.Severity.Warning, "Input handler named {0} is already registered with the InputManager.", handler.Name );
			}
		}

		public void RemoveInputHandler( IInputHandler handler )
		{
			if( m_inputHandlers.Contains( handler ) )
			{
				m_inputHandlers.Remove( handler );
			}
			else
			{
				Debugger.LogFormat( Debugger.Severity.Warning, "No input handler named {0} registered with InputManager, ignoring remove call.", handler.Name );
			}
		}

		public T GetInputHandler<T> () 
			where T : class, IInputHandler
		{
			// Returns the first registered handler of type T, or null when there is none.
			return m_inputHandlers.Find(i => i is T ) as T;
		}

	} // End class InputManager
} // End namespace WELRENIX.Input
