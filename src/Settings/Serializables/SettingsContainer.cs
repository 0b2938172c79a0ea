/*
 * XML root holding the list of Setting definitions, each written as a Setting element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

using WELRENIX.GameData.Serializables;

namespace WELRENIX.Settings.Serializables
{
	[XmlRoot]
	public class SettingsContainer : IContainer
	{
		[XmlElement("Setting")]
		public List<Setting> Settings = new List<Setting>();
	}
}
