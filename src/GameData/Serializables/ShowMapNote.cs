/*
 * Posts a ShowMapNote GUI message with the note ID. An ID left at its empty default posts nothing.
 */
using WELRENIX.GUI;
using WELRENIX.Input;
using System.Xml.Serialization;

namespace WELRENIX.GameData.Serializables
{
    public class ShowMapNote : Action
	{
        [XmlElement("ID")]
        public string ID = string.Empty;

        public override void Execute(InteractionData interactionData)
        {
            if (ID != string.Empty)
                GuiManager.Instance.Post<string>(GuiMessages.ShowMapNote, ID);
        }
    }
}
