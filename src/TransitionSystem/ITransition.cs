namespace WELRENIX.TransitionSystem
{
	/// <summary>
	/// Called each time a transition finishes its intro or its outro.
	/// </summary>
	public delegate void TransitionStateHandler( ITransition transition );

	/// <summary>
	/// A screen transition: Intro covers the screen, Outro uncovers it.
	/// </summary>
	public interface ITransition
	{
		string Target { get; set; }

		void Intro();
		void Outro();
		void Destroy();

		void AddDelegate( TransitionStateHandler handler );
		void RemoveDelegate( TransitionStateHandler handler );
	}
} // End namespace WELRENIX.TransitionSystem
