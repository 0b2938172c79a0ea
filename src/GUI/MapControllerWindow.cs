/*
 * Coordinates a set of map panels inside one fading window. A pop list picks which panel is shown,
 * and GUI messages and the "map" hotkey open, close, zoom and re-home the map. Room changes move
 * the current-location marker to whichever panel contains the new room. m_currentMapPanel is the
 * one panel that zoom, focus and show/hide calls go to, and DoStart must set it before any message
 * arrives. m_ignoreChange is a one-shot flag: code that assigns PanelSelector.Selection itself
 * raises it first, so OnChangePanel swallows the next selection notification instead of swapping
 * panels again.
 */
using WELRENIX.EventSystem;
using WELRENIX.GUI.Objects;
using WELRENIX.Input;
using WELRENIX.Input.Keyboard;
using WELRENIX.Main;
using WELRENIX.Sound;
using WELRENIX.Utility;
using UnityEngine;
using WELRENIX.GUI.Windows.Events;
using System.Collections.Generic;
namespace WELRENIX.GUI
{
	public class MapControllerWindow : FadingWindow
	{
		/// <summary>
		/// Must hold at least one panel, because DoStart makes the first entry current.
		/// </summary>
		public List<MapWindow> MapPanels = new List<MapWindow>();
		public int ZoomRange = 3;
		public WelrenixPopList PanelSelector;
		public string PanelSelectionChangedSound = string.Empty;
		protected int m_currentZoomLevel = 0;
		protected MapWindow m_currentMapPanel { get; set; }
		protected bool m_ignoreChange = false;
		protected override void DoStart()
		{
			base.DoStart();
			m_currentMapPanel = MapPanels[0];
			OnResetMapPanels();
			// Raises the one-shot flag so that OnChangePanel swallows the first selection-change
			// notification after start instead of hiding and showing panels.
			m_ignoreChange = true;
			PanelSelector.OnSelectionChanged = OnChangePanel;
		}

		protected override void AddMessageHandlers()
		{
			base.AddMessageHandlers();
			GuiManager.Instance.AddHandler<string,string>(GuiMessages.RoomChange, OnRoomChanged);
			GuiManager.Instance.AddHandler(GuiMessages.ShowMap, OnShowMap);
			GuiManager.Instance.AddHandler(GuiMessages.HideMap, OnHideMap);
			GuiManager.Instance.AddHandler(GuiMessages.ToggleMap, OnToggleMap);
			GuiManager.Instance.AddHandler(GuiMessages.MapZoomIn, OnZoomIn);
			GuiManager.Instance.AddHandler(GuiMessages.MapZoomOut, OnZoomOut);
			GuiManager.Instance.AddHandler(GuiMessages.MapHome, OnHome);
			GuiManager.Instance.AddHandler<string>(GuiMessages.MapChangePanel, OnChangePanel);
			GuiManager.Instance.AddHandler(GuiMessages.ResetMapPanels,OnResetMapPanels);
			// The "map" key toggles the window, and RemoveMessageHandlers drops it by the same
			// action name.
			KeyConfig.Instance.AddHandler("map", (action, key) => OnToggleMap());
		}

		protected override void RemoveMessageHandlers()
		{
			base.RemoveMessageHandlers();
			GuiManager.Instance.RemoveHandler<string,string>(GuiMessages.RoomChange, OnRoomChanged);
			GuiManager.Instance.RemoveHandler(GuiMessages.ShowMap, OnShowMap);
			GuiManager.Instance.RemoveHandler(GuiMessages.HideMap, OnHideMap);
			GuiManager.Instance.RemoveHandler(GuiMessages.ToggleMap, OnToggleMap);
			GuiManager.Instance.RemoveHandler(GuiMessages.MapZoomIn, OnZoomIn);
			GuiManager.Instance.RemoveHandler(GuiMessages.MapZoomOut, OnZoomOut);
			GuiManager.Instance.RemoveHandler(GuiMessages.MapHome, OnHome);
			GuiManager.Instance.RemoveHandler<string>(GuiMessages.MapChangePanel, OnChangePanel);
			GuiManager.Instance.RemoveHandler(GuiMessages.ResetMapPanels, OnResetMapPanels);
			KeyConfig.Instance.RemoveHandler("map");
		}
		private void OnResetMapPanels()
		{
			// The callback is detached while the list is rebuilt, so Reset and AddItem cannot
			// trigger panel switches, and it is reattached at the end. Only panels that MapManager
			// reports as visible are listed.
			PanelSelector.OnSelectionChanged = null;
			PanelSelector.Reset();
			 foreach (var panel in MapPanels)
            {
                if(MapManager.Instance.MapPanelVisible(panel.PanelID))
                    PanelSelector.AddItem(panel.PanelID);
            }
			PanelSelector.OnSelectionChanged = OnChangePanel;
		}

		protected void OnZoomOut()
		{
			// Zoom is passed to the current panel as a step of -1 or +1. The base MapWindow
			// ignores it, so a subclass decides what a step means.
			m_currentMapPanel.SetZoomLevel(-1);
		}

		protected void OnZoomIn()
		{
			m_currentMapPanel.SetZoomLevel(1);
		}

        protected void OnToggleMap()
        {
            // Only these two settled states act, and a call in any other state does nothing.
            if (m_state == WindowState.Showing)
                Hide();
            else if (m_state == WindowState.Hidden)
                Show();
        }
        protected void OnHideMap()
        {
            Hide();
        }
        protected void OnShowMap()
        {
            Show();
        }
        public override void Hide()
		{
			base.Hide();
            // Undoes what Show registered: the Escape entry "map" is popped only if it is the last
            // one, and the hotkey block keyed "MapControllerWindow" is cleared.
            m_currentMapPanel.Hide();
            InputManager.Instance.GetInputHandler<EscHandler>().PopIfLastId("map");
			KeyConfig.Instance.ClearBlock("MapControllerWindow");
		}
		public override void Show()
		{
			base.Show();
			// If the current panel still holds a current location, it is simply focused. Otherwise
			// the first panel whose locations include the current scene ID becomes current, and
			// the old panel is hidden immediately.
			if(m_currentMapPanel.IsCurrentLocation())
			{
				m_currentMapPanel.FocusOnCurrentLocation();
			}
			else
			{
				foreach(MapWindow panel in MapPanels)
				{
					if(panel.IsLocationInThisWindow(SceneManager.Instance.CurrentScene.ID))
					{
						// Raised before Selection is assigned, so any change notification this
						// causes is consumed instead of swapping panels a second time.
						m_ignoreChange = true;
						PanelSelector.Selection = panel.PanelID;
						m_currentMapPanel.HideImmediate();
						m_currentMapPanel = panel;
						panel.FocusOnCurrentLocation();
						break;
					}
				}
			}
			// If no panel contains the scene, the previous current panel is shown unchanged.
			m_currentMapPanel.Show();
			// Registered under the same ids that Hide removes, so Show and Hide must stay paired.
			InputManager.Instance.GetInputHandler<EscHandler>().AddEscHandler("map", this.OnEscPressed);
			KeyConfig.Instance.BlockHotkeys("MapControllerWindow", "map");
			EventManager.Instance.Post(new MapOpenedEvent());
		}

		protected void OnRoomChanged(string NewLocationName, string OldLocationName)
		{
			// The marker on the current panel is cleared first. Then each panel in turn tries
			// MakeLocationCurrent until one accepts; a panel that does not hold the room also
			// drops its own stale marker.
			ResetCurrentRoom();
			foreach(MapWindow panel in MapPanels)
			{
				if(panel.MakeLocationCurrent(NewLocationName))
				{
					if(PanelSelector.Selection != panel.PanelID)
					{
						// An existing item is selected below, so the flag is raised to swallow
						// that notification. A panel not yet listed is added and registered with
						// MapManager without changing the selection, so the flag stays down.
						m_ignoreChange = PanelSelector.DoesItemExist(panel.PanelID);
						if(!PanelSelector.DoesItemExist(panel.PanelID)){
							PanelSelector.AddItem(panel.PanelID);
							MapManager.Instance.AddMapPanel(panel.PanelID);
						}
						else
							PanelSelector.Selection = panel.PanelID;
					}
					// The current panel is swapped without calling Show or Hide; only the
					// reference and the marker change here.
					m_currentMapPanel = panel;
					break;
				}
			}
		}

		public void ResetCurrentRoom()
		{
			m_currentMapPanel.Reset();
		}

		protected void OnChangePanel(string PanelID)
		{
			// Each raise of the flag skips exactly one notification.
			if(m_ignoreChange)
			{
				m_ignoreChange = false;
			}
			else
			{
				if(!string.IsNullOrEmpty(PanelSelectionChangedSound))
					SoundManager.Instance.Play(PanelSelectionChangedSound);
					
				MapWindow oldWindow = m_currentMapPanel;
				// Panels are matched on their localized PanelID. An unknown ID still plays the
				// sound but leaves the panel unchanged.
				MapWindow newWindow = MapPanels.Find(panel => panel.PanelID == PanelID);
				if(newWindow != null)
				{
					oldWindow.Hide();
					newWindow.Show();
					m_currentMapPanel = newWindow;
				}
			}
		}

		protected void OnHome()
		{
			// Uses the same search as Show but does not raise m_ignoreChange or hide the old panel
			// directly. Any change notification from setting Selection is therefore handled by
			// OnChangePanel as a normal switch.
			if(m_currentMapPanel.IsCurrentLocation())
			{
				m_currentMapPanel.FocusOnCurrentLocation();
			}
			else
			{
				foreach(MapWindow panel in MapPanels)
				{
					if(panel.IsLocationInThisWindow(SceneManager.Instance.CurrentScene.ID))
					{
						PanelSelector.Selection = panel.PanelID;
						m_currentMapPanel = panel;
						panel.FocusOnCurrentLocation();
						break;
					}
				}
			}
		}

		private void OnEscPressed(string id)
		{
			// Routed through the HideMap message rather than a direct Hide call, so it reaches the
			// same handler as other close requests.
			if (id == "map") {
				GuiManager.Instance.Post(GuiMessages.HideMap);
			}
		}
	}
}
