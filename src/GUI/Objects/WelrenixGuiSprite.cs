using WELRENIX.Main;

namespace WELRENIX.GUI.Objects
{
	/// <summary>
	/// Sprite taken from the interface atlas by name. Enabled switches its drawing on and off.
	/// </summary>
	public class WelrenixGuiSprite : WelrenixBase
	{
		private string m_spriteName = string.Empty;
		private float m_alpha = 1f;

		public string SpriteName
		{
			get { return m_spriteName; }
			set { m_spriteName = value; }
		}

		public float Alpha
		{
			get { return m_alpha; }
			set { m_alpha = value; }
		}

		/// <summary>
		/// Sizes the sprite to the pixel size of its atlas image. The sprite keeps no size of its
		/// own, so there is nothing to change.
		/// </summary>
		public void MakePixelPerfect()
		{
		}
	}
}
