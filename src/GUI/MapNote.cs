/*
 * A map marker that reveals itself when a ShowMapNote message carries its UniqueID, records that
 * with MapManager, and shortly afterwards stops listening for the message.
 */
using UnityEngine;

using WELRENIX.Main;

namespace WELRENIX.GUI
{
    public class MapNote : MapObject
    {
        protected override void AddMessageHandlers()
        {
            base.AddMessageHandlers();

            GuiManager.Instance.AddHandler<string>(GuiMessages.ShowMapNote, OnShowMapNote);
        }

        protected override void RemoveMessageHandlers()
        {
            base.RemoveMessageHandlers();

            GuiManager.Instance.RemoveHandler<string>(GuiMessages.ShowMapNote, OnShowMapNote);
        }

        /// <summary>
        /// Every note receives each ShowMapNote message, and only the one whose UniqueID matches
        /// reacts.
        /// </summary>
        private void OnShowMapNote(string UID)
        {
            if (UID == UniqueID)
            {
                Visible = true;
                WELRENIX.Main.MapManager.Instance.AddMapObject(UniqueID);
            }
        }

        protected override void UpdateRender()
        {
            base.UpdateRender();
            // UpdateRender runs on every Visible change; half a second later the handler is
            // dropped, but only if the note is visible at that moment.
            Invoke("RemoveShowHandler", .5f);
        }

        private void RemoveShowHandler()
        {
            if (Visible)
                GuiManager.Instance.RemoveHandler<string>(GuiMessages.ShowMapNote, OnShowMapNote);
        }
    }

}
