using System.Collections.Generic;
using System.Xml.Serialization;
using WELRENIX.GameData.Serializables;

namespace WELRENIX.Sound
{
    /// <summary>
    /// The sounds of the game (Data/Sounds.xml), each a "Sound" element.
    /// </summary>
    [XmlRoot]
    public class SoundContainer : IContainer
    {
        [XmlElement("Sound")]
        public List<SoundData> Sounds = new List<SoundData>();
    }

    /// <summary>
    /// One sound: its id, the Resources path of its audio clip and its tag ("music", "sfx" or
    /// "cinematic"), which picks the volume setting it follows.
    /// </summary>
    public class SoundData
    {
        [XmlAttribute("id")]
        public string ID;
        [XmlAttribute("asset")]
        public string AssetName;
        [XmlAttribute("tag")]
        public string Tag;
    }
}
