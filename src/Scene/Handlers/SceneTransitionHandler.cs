namespace WELRENIX.Scene.Handlers
{
	/// <summary>
	/// Carries out one change of scene from start to end; it keeps itself alive through the
	/// events it subscribes to until the change is done.
	/// </summary>
	public abstract class SceneTransitionHandler
	{
		public abstract void Start();
	}
}
