/*
 * Maps each key code to one callback. On frames where a key goes down, it calls the callback of
 * the first registered key found pressed. While input is blocked, only callbacks registered with
 * the bypass flag run. SimulateKeyPress calls a callback directly, skipping both the key check and
 * the block.
 */
using UnityEngine;

using System.Collections.Generic;
using System.Linq;

namespace WELRENIX.Input
{
	public class KeyboardInputHandler : BaseInputHandler
	{
		public delegate void KeyHandler( KeyCode keyPressed );

		private class KeyHandlerData
		{
			public KeyHandler Handler { get; set; }
			public bool BypassBlock { get; set; }

			public KeyHandlerData( KeyHandler handler, bool bypass )
			{
				Handler = handler;
				BypassBlock = bypass;
			}
		}
		
		private Dictionary<KeyCode, KeyHandlerData> m_handlers = new Dictionary<KeyCode, KeyHandlerData>(); 

		private void HandleKeyPress( bool inputBlocked )
		{
			var keys = m_handlers.Keys.ToList();

			// Find returns default(KeyCode), which is KeyCode.None, when no registered key went
			// down; this is why None is refused at registration. Only one key is handled per
			// frame.
			KeyCode key = keys.Find(k => UnityEngine.Input.GetKeyDown( k ));

			if( key == KeyCode.None )
			{
				return;
			}
			else if( !inputBlocked || m_handlers[key].BypassBlock )
			{
				NotifyHandler( key );
			}
		}

		private void NotifyHandler( KeyCode key )
		{
			if( m_handlers.ContainsKey( key ) )
			{
				// Every dispatched key, simulated ones included, is also written to the log.
				Debugger.Log( key );

				m_handlers[key].Handler( key );
			}
		}

		protected override void DoUpdate()
		{
			if( UnityEngine.Input.anyKeyDown )
			{
				HandleKeyPress( InputBlocked );
			}
		}

		public void SimulateKeyPress( KeyCode key )
		{
			NotifyHandler( key );
		}

		public void RegisterKeyHandler( KeyCode key, KeyHandler handler, bool bypassInputBlock = false )
		{
			if( key == KeyCode.None )
			{
				Debugger.LogFormat( Debugger.Severity.Warning
					, "KeyHandler {0}::{1} attempted to register with KeyCode.None, ignoring request to register"
					, handler.Target, handler.Method );
			}
			else if( !m_handlers.ContainsKey( key ))
			{
				m_handlers.Add( key, new KeyHandlerData(handler, bypassInputBlock) );
			}
			else
			{
				Debugger.LogFormat( Debugger.Severity.Warning, "Unable to add {0} as a KeyHandler for key {1}. A KeyHandler for that key already exists.", handler, key );
			}
		}

		public void UnregisterKey( KeyCode key )
		{
			if( m_handlers.ContainsKey( key ) )
			{
				m_handlers.Remove( key );
			}
		}

		public void UnregisterKeyHandler( KeyHandler handler )
		{
			var keyHandlers = m_handlers.Where(kvp => kvp.Value.Handler == handler);
			// The keys are copied into a list first because removing entries while enumerating the
			// dictionary would throw InvalidOperationException.
			var keyCodes = keyHandlers.Select(kvp => kvp.Key).ToList();

			foreach ( KeyCode kc in keyCodes )
			{
				UnregisterKey( kc );
			}
		}
	} // End class KeyboardInputHandler
} // End namespace WELRENIX.Input
