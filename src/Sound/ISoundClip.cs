using WELRENIX.StateMachine;

namespace WELRENIX.Sound
{
    /// <summary>
    /// One sound known to the SoundManager. The heard volume is Volume * VolumeModifier; states
    /// added with AddState run each frame while the clip is loaded.
    /// </summary>
    public interface ISoundClip
    {
        void Initialize();
        void Update();
        void Play();
        void Pause();
        void Stop();
        void Load();
        void Unload();
        void AddState(IState<ISoundClip> state);

        string ID { get; set; }
        string Tag { get; set; }
        bool isPlaying { get; }
        bool isLoaded { get; }
        float Volume { get; set; }
        float VolumeModifier { get; set; }
        bool Loop { get; set; }
    }
}
