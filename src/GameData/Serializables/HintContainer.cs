using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// One hint and the condition under which it fits the game.
	/// </summary>
	public class HintData
	{
		public ActionConditionAll Condition = new ActionConditionAll();
		[XmlElement("Hint")]
		public string Text = string.Empty;
	}

	/// <summary>
	/// Root of HintCollection: every hint, in the order they are offered.
	/// </summary>
	[XmlRoot]
	public class HintContainer : IContainer
	{
		[XmlArray]
		public List<HintData> Hints = new List<HintData>();
	}
}
