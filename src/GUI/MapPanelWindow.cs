using System;
using UnityEngine;
using WELRENIX.GUI.Objects;

namespace WELRENIX.GUI
{
	/// <summary>
	/// A map panel that shows and hides at once, and holds a zoom level and the location it is
	/// centred on: the map (the first child) is moved so that location sits at the panel's centre.
	/// ViewLabel tells both.
	/// </summary>
	public class MapPanelWindow : MapWindow
	{
		/// <summary>
		/// Number of zoom levels; each level above the first doubles the scale.
		/// </summary>
		public int ZoomRange = 3;
		public WelrenixLabel ViewLabel = null;

		private int m_zoomLevel = 0;
		private MapLocation m_focus = null;

		/// <summary>
		/// Panels start hidden; the map controller shows the current one.
		/// </summary>
		protected override void DoStart()
		{
			base.DoStart();
			HideImmediate();
		}

		public override void Show()
		{
			ShowImmediate();
		}

		public override void Hide()
		{
			HideImmediate();
		}

		/// <summary>
		/// A panel shown for the first time is centred on its StartingLocation.
		/// </summary>
		public override void ShowImmediate()
		{
			m_state = WindowState.Showing;
			gameObject.SetActive(true);
			if (m_focus == null)
				FocusOnLocation(StartingLocation);
		}

		public override void HideImmediate()
		{
			m_state = WindowState.Hidden;
			gameObject.SetActive(false);
		}

		/// <summary>
		/// Steps the zoom level by zoomValue (1 in, -1 out) within ZoomRange, keeping the centre.
		/// </summary>
		public override void SetZoomLevel(int zoomValue)
		{
			m_zoomLevel = Math.Max(0, Math.Min(ZoomRange - 1, m_zoomLevel + zoomValue));
			FocusOnLocation(m_focus);
		}

		public override void FocusOnLocation(string ID)
		{
			foreach (MapLocation location in m_objects)
			{
				if (location.UniqueID == ID)
				{
					FocusOnLocation(location);
					break;
				}
			}
		}

		public override void FocusOnLocation(MapLocation loc)
		{
			m_focus = loc;
			float scale = 1 << m_zoomLevel;
			Vector3 centre = loc != null ? loc.transform.localPosition : new Vector3(0, 0, 0);
			transform.GetChild(0).localPosition = new Vector3(-centre.x * scale, -centre.y * scale, 0);
			ViewLabel.Text = "Zoom " + (m_zoomLevel + 1) + "/" + ZoomRange + (loc != null ? ", " + loc.Name : "");
		}

		public override void FocusOnCurrentLocation()
		{
			FocusOnLocation(m_CurrentLocation);
		}
	}
}
