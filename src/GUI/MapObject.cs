/*
 * A map element whose active state follows MapManager's record for its UniqueID. The record is
 * read at start and again on every ResetMapObjects message.
 */
using UnityEngine;

using WELRENIX.Main;

namespace WELRENIX.GUI
{
    public class MapObject : GuiWindow
    {
        public string UniqueID = "";

        protected bool m_visible;
        public bool Visible
        {
            get { return m_visible; }
            // The setter re-renders even when the value is unchanged, so overrides of UpdateRender
            // run on every assignment.
            set { m_visible = value; UpdateRender(); }
        }

        protected override void AddMessageHandlers()
        {
            base.AddMessageHandlers();

            GuiManager.Instance.AddHandler(GuiMessages.ResetMapObjects, ResetMapObject);
        }

        protected override void RemoveMessageHandlers()
        {
            base.RemoveMessageHandlers();

            GuiManager.Instance.RemoveHandler(GuiMessages.ResetMapObjects, ResetMapObject);
        }

        protected override void DoStart()
        {
            base.DoStart();

            ResetMapObject();
        }

        protected virtual void ResetMapObject()
        {
            if(WELRENIX.Main.MapManager.Instance.MapObjectVisible(UniqueID))
            {
                Visible = true;
            }
            else
            {
                Visible = false;
            }
        }

        protected virtual void UpdateRender()
        {
            // Visible maps straight onto the game object's active flag.
            this.gameObject.SetActive(Visible);
        }
    }

}
