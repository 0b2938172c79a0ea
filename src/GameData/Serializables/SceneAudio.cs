using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
	/// <summary>
	/// One music or ambience track of a scene: the sound clip id, its volume, and whether it is
	/// the track for the retro sound setting.
	/// </summary>
	public class SceneAudio
	{
		[XmlAttribute("id")]
		public string ID = string.Empty;
		[XmlAttribute("volume")]
		public float Volume = 1f;
		[XmlAttribute("retro")]
		public bool Retro = false;

		public SceneAudio()
		{
		}

		public SceneAudio(string id, float volume, bool retro)
		{
			ID = id;
			Volume = volume;
			Retro = retro;
		}
	}
}
