/*
 * Base window that keeps its visibility in a four-value state and registers Hide with GuiManager
 * for HideAllWindows from awake until destroy; Show and Hide are empty here, so subclasses supply
 * them.
 */
using UnityEngine;
using WELRENIX.Main;


namespace WELRENIX.GUI {
	public class GuiWindow : WelrenixBase {

		public enum WindowState {
			Showing,
			Hidden,
			AnimatingIn,
			AnimatingOut,
		}
		protected WindowState m_state = WindowState.Hidden;
		public WindowState State{ get{return m_state;} }

		protected override void DoAwake() {
			base.DoAwake();
			AddMessageHandlers();
		}


		protected override void DoDestroy() {
			base.DoDestroy();
			RemoveMessageHandlers();
		}


		protected virtual void AddMessageHandlers() {
			GuiManager.Instance.AddHandler(GuiMessages.HideAllWindows, Hide);
		}
		
		protected virtual void RemoveMessageHandlers() { 
			GuiManager.Instance.RemoveHandler(GuiMessages.HideAllWindows, Hide);
		}

		/// <summary>
		/// A toggle does nothing while the window is animating in or out.
		/// </summary>
		public void ToggleVisibility(){
			if(m_state == WindowState.Showing)
				Hide ();
			else if(m_state == WindowState.Hidden)
				Show();
		}


		public virtual void Show () {
		}
		
		public virtual void Hide () {
		}
	}
}
