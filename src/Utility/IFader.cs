using WELRENIX.GUI;

namespace WELRENIX.Utility
{
	/// <summary>
	/// An object whose alpha can be faded over time. FadeEnded is called with the fader when a
	/// fade reaches its target.
	/// </summary>
	public interface IFader
	{
		float Alpha { get; set; }
		Callback<IFader> FadeEnded { get; set; }

		void FadeIn(float duration);
		void FadeOut(float duration);
		void FadeTo(float alpha, float duration);
	}
}
