using WELRENIX.Main;

namespace WELRENIX.GUI.Objects
{
	/// <summary>
	/// Clickable button with a text. A click runs OnClickHandler while the button is enabled.
	/// </summary>
	public class WelrenixButton : WelrenixBase
	{
		public enum ButtonMode
		{
			Enabled,
			Disabled
		}

		public Callback<WelrenixButton> OnClickHandler = null;

		private string m_text = string.Empty;
		private ButtonMode m_mode = ButtonMode.Enabled;

		public string Text
		{
			get { return m_text; }
			set { m_text = value; }
		}

		/// <summary>
		/// A disabled button ignores clicks.
		/// </summary>
		public ButtonMode Mode
		{
			get { return m_mode; }
			set { m_mode = value; }
		}

		/// <summary>
		/// Click message of the interface.
		/// </summary>
		void OnClick()
		{
			if (Enabled && m_mode == ButtonMode.Enabled && OnClickHandler != null)
				OnClickHandler(this);
		}
	}
}
