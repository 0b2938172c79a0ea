/*
 * Root object of the achievements XML; implementing IContainer lets GameDataLoader's load methods
 * accept it.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
    [XmlRoot]
    public class AchievementDataContainer : IContainer
    {
        [XmlArray]
        public List<AchievementData> Achievements = new List<AchievementData>();
    }
}
