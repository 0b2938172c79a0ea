using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// Root of RoomCollection: every scene, and the defaults merged into each scene state.
	/// </summary>
	[XmlRoot]
	public class SceneContainer : IContainer
	{
		public SceneState SceneDefaults = new SceneState();
		[XmlArray]
		public List<Scene> Scenes = new List<Scene>();
	}
}
