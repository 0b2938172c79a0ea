using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// One look of a transition: the Resources path of the transition prefab to run.
	/// </summary>
	public class TransitionInfo
	{
		[XmlAttribute("prefab")]
		public string Prefab = string.Empty;
	}
}
