using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// A named group of actions that others call by id, from FunctionCollection or local to an
	/// object state.
	/// </summary>
	public class ScriptFunction : ActionGroup
	{
		[XmlAttribute("id")]
		public string ID = string.Empty;
	}

	/// <summary>
	/// Root of FunctionCollection: every global script function.
	/// </summary>
	[XmlRoot]
	public class ScriptFunctionContainer : IContainer
	{
		[XmlArray]
		public List<ScriptFunction> ScriptFunctions = new List<ScriptFunction>();
	}
}
