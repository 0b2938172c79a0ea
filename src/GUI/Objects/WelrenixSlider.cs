using WELRENIX.Main;

namespace WELRENIX.GUI.Objects
{
	/// <summary>
	/// Slider over the range 0 to 1.
	/// </summary>
	public class WelrenixSlider : WelrenixBase
	{
		/// <summary>
		/// Called with the new value whenever the value changes.
		/// </summary>
		public Callback<float> OnValueChanged = null;

		private float m_value = 1f;

		/// <summary>
		/// Values outside 0 to 1 are clamped.
		/// </summary>
		public float SliderValue
		{
			get { return m_value; }
			set
			{
				float clamped = value < 0f ? 0f : (value > 1f ? 1f : value);
				if (m_value != clamped)
				{
					m_value = clamped;
					if (OnValueChanged != null)
						OnValueChanged(m_value);
				}
			}
		}
	}
}
