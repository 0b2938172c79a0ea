namespace WELRENIX.PostProcess
{
    /// <summary>
    /// A full-screen effect that runs over several frames: activated once, updated every frame
    /// until done, then deactivated.
    /// </summary>
    public interface IEffect
    {
        bool isDone { get; }

        void Activate();
        void Update();
        void Deactivate();
    }
}
