using System;
using System.Collections.Generic;

namespace WELRENIX.GUI
{
	/// <summary>
	/// Message bus of the GUI. Handlers register under a message name (see GuiMessages) and are
	/// called by Post with the arguments of that message. A message carries one argument list:
	/// a handler or post with other argument types is refused and logged.
	/// </summary>
	public sealed class GuiManager
	{
		private static GuiManager m_instance = null;

		/// <summary>
		/// Handlers by message name. Each entry is a multicast delegate of one Callback type.
		/// </summary>
		private Dictionary<string, Delegate> m_handlers = new Dictionary<string, Delegate>();

		private GuiInterface m_guiInterface = new GuiInterface();

		public static GuiManager Instance
		{
			get
			{
				if (m_instance == null)
					m_instance = new GuiManager();

				return m_instance;
			}
		}

		/// <summary>
		/// Creates GUI objects from prefabs.
		/// </summary>
		public GuiInterface GuiInterface
		{
			get { return m_guiInterface; }
		}

		private GuiManager()
		{
		}

		#region Handlers

		public void AddHandler(string message, Callback handler)
		{
			Add(message, handler);
		}

		public void AddHandler<T>(string message, Callback<T> handler)
		{
			Add(message, handler);
		}

		public void AddHandler<T, U>(string message, Callback<T, U> handler)
		{
			Add(message, handler);
		}

		public void AddHandler<T, U, V>(string message, Callback<T, U, V> handler)
		{
			Add(message, handler);
		}

		/// <summary>
		/// Removing a handler that is not registered does nothing.
		/// </summary>
		public void RemoveHandler(string message, Callback handler)
		{
			Remove(message, handler);
		}

		public void RemoveHandler<T>(string message, Callback<T> handler)
		{
			Remove(message, handler);
		}

		public void RemoveHandler<T, U>(string message, Callback<T, U> handler)
		{
			Remove(message, handler);
		}

		public void RemoveHandler<T, U, V>(string message, Callback<T, U, V> handler)
		{
			Remove(message, handler);
		}

		private void Add(string message, Delegate handler)
		{
			Delegate existing;
			if (m_handlers.TryGetValue(message, out existing))
			{
				if (existing.GetType() != handler.GetType())
				{
					Debugger.LogFormat(Debugger.Severity.Error,
						"GUI message {0} takes handlers of type {1}, not {2}.", message, existing.GetType().Name, handler.GetType().Name);
					return;
				}

				m_handlers[message] = Delegate.Combine(existing, handler);
			}
			else
				m_handlers[message] = handler;
		}

		private void Remove(string message, Delegate handler)
		{
			Delegate existing;
			if (m_handlers.TryGetValue(message, out existing) && existing.GetType() == handler.GetType())
			{
				Delegate rest = Delegate.Remove(existing, handler);
				if (rest == null)
					m_handlers.Remove(message);
				else
					m_handlers[message] = rest;
			}
		}

		/// <summary>
		/// Returns the handlers of message as type D, or null when there are none or they take
		/// other arguments.
		/// </summary>
		private D GetHandlers<D>(string message) where D : class
		{
			Delegate existing;
			if (!m_handlers.TryGetValue(message, out existing))
				return null;

			D handlers = existing as D;
			if (handlers == null)
			{
				Debugger.LogFormat(Debugger.Severity.Error,
					"GUI message {0} was posted as {1} but its handlers are {2}.", message, typeof(D).Name, existing.GetType().Name);
			}

			return handlers;
		}

		#endregion

		#region Post

		/// <summary>
		/// Calls every handler of message at once. A message nobody handles is dropped.
		/// </summary>
		public void Post(string message)
		{
			Callback handlers = GetHandlers<Callback>(message);
			if (handlers != null)
				handlers();
		}

		public void Post<T>(string message, T arg1)
		{
			Callback<T> handlers = GetHandlers<Callback<T>>(message);
			if (handlers != null)
				handlers(arg1);
		}

		public void Post<T, U>(string message, T arg1, U arg2)
		{
			Callback<T, U> handlers = GetHandlers<Callback<T, U>>(message);
			if (handlers != null)
				handlers(arg1, arg2);
		}

		#endregion
	}
}
