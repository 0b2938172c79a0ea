/*
 * XML shape of one achievement: ID and ImageID are attributes, Title and Description are child
 * elements.
 */
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
    public class AchievementData
    {
        [XmlAttribute("ID")]
        public string ID;

        [XmlAttribute("ImageID")]
        public string ImageID;

        [XmlElement("Title")]
        public string Title;

        [XmlElement("Description")]
        public string Description;
    }
}
