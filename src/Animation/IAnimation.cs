namespace WELRENIX.Animation
{
	/// <summary>
	/// A scene object that plays named animations, registered with the AnimationManager by ID.
	/// </summary>
	public interface IAnimation
	{
		string ID { get; }

		void Play(string animationName);
	}
}
