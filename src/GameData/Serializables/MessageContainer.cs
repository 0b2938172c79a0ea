using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// The interchangeable texts of one default message case, e.g. "def_openal".
	/// </summary>
	public class Message
	{
		[XmlAttribute("case")]
		public string Case = string.Empty;
		[XmlElement("Text")]
		public List<string> text = new List<string>();
	}

	/// <summary>
	/// Root of the default messages file, read by DefaultStringGenerator.
	/// </summary>
	[XmlRoot]
	public class MessageContainer : IContainer
	{
		[XmlArray]
		public List<Message> Messages = new List<Message>();
	}
}
