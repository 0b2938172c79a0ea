using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// A named string value: a game flag, or an achievement ("true"/"false").
	/// </summary>
	public class GlobalState
	{
		[XmlAttribute("id")]
		public string ID { get; set; }
		[XmlAttribute("value")]
		public string Value { get; set; }

		public GlobalState()
		{
			ID = string.Empty;
			Value = string.Empty;
		}

		public GlobalState(string id, string value)
		{
			ID = id;
			Value = value;
		}

		public GlobalState(GlobalState other)
		{
			ID = other.ID;
			Value = other.Value;
		}
	}

	/// <summary>
	/// Root of GlobalStates: every flag at the start of a game.
	/// </summary>
	[XmlRoot]
	public class GlobalStateContainer : IContainer
	{
		[XmlArray]
		public List<GlobalState> GlobalStates = new List<GlobalState>();
	}
}
