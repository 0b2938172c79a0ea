using System;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
    [Serializable]
    public class TransitionDefinition
    {
        private string id;
        private TransitionInfo retro;
        private TransitionInfo normal;

        /// <summary>
        /// XmlSerializer writes this as an "id" attribute rather than a child element.
        /// </summary>
        [XmlAttribute("id")]
        public string ID { get => id; set => id = value; }
        /// <summary>
        /// Retro and Normal have no XML attributes, so they serialize as child elements named after
        /// the properties.
        /// </summary>
        public TransitionInfo Retro { get => retro; set => retro = value; }
        public TransitionInfo Normal { get => normal; set => normal = value; }
    }
}
