using UnityEngine;

using WELRENIX.Main;

namespace WELRENIX.GUI
{
    /// <summary>
    /// A room on a map panel; UniqueID is the scene id. A room becomes visible, and is recorded
    /// with MapManager, the first time it is the current location.
    /// </summary>
    public class MapLocation : MapObject
    {
        /// <summary>
        /// The "you are here" marker, active while this is the current location.
        /// </summary>
        public GameObject CurrentMarker = null;

        private bool m_currentLocation = false;

        public bool CurrentLocation
        {
            get { return m_currentLocation; }
            set
            {
                m_currentLocation = value;

                if (value && !Visible)
                {
                    Visible = true;
                    MapManager.Instance.AddMapObject(UniqueID);
                }

                if (CurrentMarker != null)
                    CurrentMarker.SetActive(value);
            }
        }
    }
}
