using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// A tip shown once per tip group and save, in one of four sizes, with or without an image.
	/// </summary>
	public class TipData
	{
		public enum Size
		{
			SMALL,
			MEDIUM,
			LARGE,
			XLARGE
		}

		[XmlAttribute("id")]
		public string ID = string.Empty;
		/// <summary>
		/// Tips of one group show only once between them; empty makes the tip its own group.
		/// </summary>
		[XmlAttribute("group")]
		public string Group = string.Empty;
		[XmlElement("Size")]
		public Size size = Size.MEDIUM;
		[XmlElement("Image")]
		public string imageName = string.Empty;
		[XmlElement("Title")]
		public string title = string.Empty;
		[XmlElement("Message")]
		public string message = string.Empty;
	}

	/// <summary>
	/// Root of the tips file.
	/// </summary>
	[XmlRoot]
	public class TipContainer : IContainer
	{
		[XmlArray]
		public List<TipData> Tips = new List<TipData>();
	}
}
