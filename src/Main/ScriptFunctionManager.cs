using System.Collections.Generic;
using WELRENIX.GameData.Serializables;

namespace WELRENIX.Main
{
	/// <summary>
	/// Holds the global script functions of FunctionCollection, keyed by id.
	/// </summary>
	public sealed class ScriptFunctionManager
	{
		public static ScriptFunctionManager Instance
		{
			get
			{
				return m_instance;
			}
		}

		private ScriptFunctionManager()
		{
		}

		/// <summary>
		/// Replaces the functions; the first function with a given id wins.
		/// </summary>
		public void Initialize(ScriptFunctionContainer functions)
		{
			m_functions.Clear();

			if (functions == null)
			{
				Debugger.Log(Debugger.Severity.Error, "Script function data was invalid.");
				return;
			}

			foreach (ScriptFunction function in functions.ScriptFunctions)
			{
				if (!m_functions.ContainsKey(function.ID))
					m_functions.Add(function.ID, function);
				else
					Debugger.LogFormat(Debugger.Severity.Error, "A ScriptFunction with id {0} already exists, Check FunctionCollection.xml for duplicates.", function.ID);
			}
		}

		/// <summary>
		/// The function with the given id, or null.
		/// </summary>
		public ScriptFunction GetFunction(string id)
		{
			ScriptFunction function = null;
			if (id != null)
				m_functions.TryGetValue(id, out function);
			return function;
		}

		private Dictionary<string, ScriptFunction> m_functions = new Dictionary<string, ScriptFunction>();

		private static readonly ScriptFunctionManager m_instance = new ScriptFunctionManager();
	}
}
