using UnityEngine;
using WELRENIX.Main;

namespace WELRENIX.GUI.Objects
{
	/// <summary>
	/// Widget that shows a whole texture, such as a save thumbnail.
	/// </summary>
	public class WelrenixTexture : WelrenixBase
	{
		private Texture m_texture = null;

		public Texture Texture
		{
			get { return m_texture; }
			set { m_texture = value; }
		}
	}
}
