using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// A counted statistic kept across games; Global marks the ones shown over all games.
	/// </summary>
	public class GameStat
	{
		[XmlAttribute("id")]
		public string ID { get; set; }
		[XmlAttribute("value")]
		public int Value { get; set; }
		[XmlAttribute("global")]
		public bool Global { get; set; }

		public GameStat()
		{
			ID = string.Empty;
		}
	}

	/// <summary>
	/// Root of the stats file: every statistic with its starting value.
	/// </summary>
	[XmlRoot]
	public class GameStatContainer : IContainer
	{
		[XmlArray]
		public List<GameStat> GameStats = new List<GameStat>();
	}
}
