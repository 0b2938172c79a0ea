/*
 * Serializable settings holding the chosen screen resolution and whether the game runs full
 * screen.
 */
using WELRENIX.GameData.Serializables;
using System.Xml.Serialization;

namespace WELRENIX.Settings.Serializables
{
    [XmlRoot]
    public class SavedSettingsContainer : IContainer
    {
        public GameResolution Resolution { get; set; }
        public bool FullScreen { get; set; }
    }
}
