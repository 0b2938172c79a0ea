using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// The static definition of a room, from RoomCollection.
	/// </summary>
	public class Scene
	{
		[XmlAttribute("id")]
		public string ID = string.Empty;
		[XmlAttribute("name")]
		public string Name = string.Empty;
		[XmlAttribute("number")]
		public int Number = 0;
		[XmlElement("State")]
		public List<SceneState> States = new List<SceneState>();

		/// <summary>
		/// The state with the given id, or null.
		/// </summary>
		public SceneState GetState(string stateId)
		{
			return States.Find(s => s.ID == stateId);
		}
	}
}
