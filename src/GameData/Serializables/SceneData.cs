using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.Main;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// The saved state of one scene.
	/// </summary>
	public class SceneData
	{
		[XmlAttribute("id")]
		public string UniqueID { get; set; }
		[XmlAttribute("state")]
		public string StateID { get; set; }

		public SceneData()
		{
			UniqueID = string.Empty;
			StateID = "default";
		}

		/// <summary>
		/// Reports a scene or state that the room collection does not define.
		/// </summary>
		public List<string> SanityCheck()
		{
			List<string> errors = new List<string>();
			Scene scene = SceneManager.Instance.GetScene(UniqueID);
			if (scene == null)
				errors.Add("SceneData " + UniqueID + " - Scene not found.");
			else if (scene.GetState(StateID) == null)
				errors.Add("SceneData " + UniqueID + " - State " + StateID + " not found.");
			return errors;
		}
	}

	/// <summary>
	/// Root of SceneData: the starting state of every scene.
	/// </summary>
	[XmlRoot]
	public class SceneDataContainer : IContainer
	{
		[XmlArray]
		public List<SceneData> SavedSceneData = new List<SceneData>();
	}
}
