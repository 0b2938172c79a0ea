using System.Collections.Generic;

namespace WELRENIX.Animation
{
	/// <summary>
	/// A scene object that plays named animations, registered with the AnimationManager by ID.
	/// </summary>
	public interface IAnimation
	{
		string ID { get; }
		List<string> FunctionNames { get; }

		void Play(string animationName);
		void Stop();
	}
}
