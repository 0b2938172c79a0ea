/*
 * Holds a label's text as a plain string; setting Text only stores the value.
 */
using WELRENIX.Main;

namespace WELRENIX.GUI.Objects
{
	/// <summary>
	/// Text label.
	/// </summary>
	public class WelrenixLabel : WelrenixBase
	{
		private string m_text = string.Empty;

		public string Text
		{
			get { return m_text; }
			set { m_text = value; }
		}
	}
}
