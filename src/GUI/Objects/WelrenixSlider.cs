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

		/// <summary>
		/// Click message of the interface: each click lowers the value by a quarter, from 0 back
		/// to 1, as a drag would move the thumb.
		/// </summary>
		void OnClick()
		{
			if (!Enabled)
				return;

			SliderValue = m_value <= 0f ? 1f : m_value - 0.25f;
		}
	}
}
