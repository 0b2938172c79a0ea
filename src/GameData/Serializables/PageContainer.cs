using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// One page of a text block window, one text per label.
	/// </summary>
	public class Page
	{
		[XmlElement("Text")]
		public List<string> Text = new List<string>();
	}

	/// <summary>
	/// Root of a text block file, read by TextBlockWindow.
	/// </summary>
	[XmlRoot]
	public class PageContainer : IContainer
	{
		[XmlArray]
		public List<Page> Pages = new List<Page>();
	}
}
