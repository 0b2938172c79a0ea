/*
 * A single map panel. It collects the MapLocation components under its first child and marks at
 * most one of them as the current location. Its focus, zoom and immediate show/hide hooks are
 * empty here, for subclasses to fill.
 */
using WELRENIX.Sound;
using WELRENIX.Utility;
using UnityEngine;
namespace WELRENIX.GUI
{
	public class MapWindow : GuiWindow
	{
		public string PanelID;
		public MapLocation StartingLocation;
		protected MapLocation m_CurrentLocation = null;
		protected MapLocation[] m_objects;

		protected override void DoAwake()
		{
			base.DoAwake();
			// PanelID is replaced by its localized text at awake, so every comparison and selector
			// entry elsewhere uses the translated string.
			PanelID = WelrenixLocalization.Instance.GetUnkeyed(PanelID);
			Transform child = transform.GetChild(0);
			// Requires at least one child, and locations are gathered only from that child's
			// hierarchy.
			m_objects = child.GetComponentsInChildren<MapLocation>();
		}

		protected override void DoStart()
		{
			base.DoStart();
		}

		public bool IsCurrentLocation()
		{
			// Reset clears the location's flag but keeps this reference, so this stays true after
			// Reset until a MakeLocationCurrent call fails.
			return m_CurrentLocation != null;
		}

		public bool IsLocationInThisWindow(string LocationID)
		{
			foreach(MapLocation location in m_objects)
			{
				if(location.UniqueID == LocationID)
				{
					return true;
				}
			}
			return false;
		}
		public bool MakeLocationCurrent(string LocationID)
		{
			MapLocation locationToMakeCurrent = null;
			foreach(MapLocation location in m_objects)
			{
				// If UniqueIDs repeat, the first match wins.
				if(location.UniqueID == LocationID)
				{
					locationToMakeCurrent = location;
					break;
				}
			}
			if(locationToMakeCurrent != null)
			{
				// The old marker is cleared before the new is set, so making the same location
				// current again leaves it marked.
				if(m_CurrentLocation != null)
					m_CurrentLocation.CurrentLocation = false;
				locationToMakeCurrent.CurrentLocation = true;
				m_CurrentLocation = locationToMakeCurrent;
				return true;
			}
			else
			{
				// When the location is not on this panel, any marker here is cleared and the
				// reference dropped, so only the panel that accepts keeps a marker.
				if(m_CurrentLocation != null)
				{
					m_CurrentLocation.CurrentLocation = false;
					m_CurrentLocation = null;
				}
				return false;
			}
		}
		public virtual void Reset()
		{
			if(m_CurrentLocation != null)
			{
				m_CurrentLocation.CurrentLocation = false;
			}
		}
		/// <summary>
		/// The base implementation does nothing, and the hooks below are likewise left for
		/// subclasses to override.
		/// </summary>
		public virtual void SetZoomLevel(int zoomValue)
		{

		}
		
		public virtual void FocusOnLocation(string ID)
		{
			
		}
		public virtual void FocusOnLocation(MapLocation loc)
		{

		}
		public virtual void FocusOnCurrentLocation()
		{

		}
		public virtual void ShowImmediate()
		{

		}
		public virtual void HideImmediate()
		{
			
		}
	}
}
