/*
 * Wraps one audio asset for the sound system: Load pulls the clip from Resources and reports it to
 * the SoundManager, Initialize then attaches an AudioSource to the manager's shared container and
 * creates a state machine, and Unload tears both down. Nearly every operation is gated on Ready,
 * which needs both the clip and the source, so calls made between Load and Initialize are silently
 * ignored. The effective volume is the base volume times a per-clip modifier, reapplied to the
 * source whenever either changes. One-shot playback is tracked by start time so isPlaying can
 * report it until the clip's length has elapsed.
 */
using WELRENIX.StateMachine;
using UnityEngine;

namespace WELRENIX.Sound
{
    internal class SoundClip : ISoundClip
    {
        private string m_id;
        private string m_assetName;
        private string m_tag;
        private AudioClip m_clip;
        private AudioSource m_audioSource;
        private StateMachine<ISoundClip> m_stateMachine;
        private float m_volumeModifier = 1.0f;//The volume modifier that can be used by each individual clip.
        private float m_volume = 1.0f;//The original volume of the clip, will use this and the Modifier to determine a new volume setting.
        private bool m_loop = false;

        /// <summary>
        /// Lets isPlaying report a one-shot as playing; Update clears it once the time since
        /// m_oneShotStart exceeds the clip length.
        /// </summary>
        private bool m_oneShotPlaying = false;
        private float m_oneShotStart = 0.0f;

        public SoundClip()
        {
        }

        public SoundClip(string id, string assetName)
        {
            ID = id;
            AssetName = assetName;
        }

        private float CalculateModifiedVolume()
        {
            // Example: Volume 0.8 and VolumeModifier 0.5 give an effective volume of 0.4.
            return m_volume * m_volumeModifier;
        }

        private void UpdateVolume()
        {
            float volume = CalculateModifiedVolume();

            // Before Initialize the value is only computed and dropped; Play recomputes and
            // applies it, so settings made earlier still take effect.
            if (Ready)
            {
                m_audioSource.volume = volume;
            }
        }

        //
        // Public Methods
        //
        public void Initialize()
        {
            // Needs a successful Load first, and a second call is skipped because the source
            // already exists. After Unload clears both fields, Load followed by Initialize builds
            // a fresh source and state machine.
            if(m_audioSource == null && m_clip != null)
            {
                m_stateMachine = new StateMachine<ISoundClip>(this);
                m_audioSource = SoundManager.Instance.AudioSourceContainer.AddComponent<AudioSource>();                
                m_audioSource.clip = m_clip;
                m_audioSource.playOnAwake = false;
                m_audioSource.loop = m_loop;
            }
        }

        public void Update()
        {
            if (Ready)
            {
                // Example: a one-shot started at time 10.0 with a 2.5 s clip clears on the first
                // Update after time 12.5; if Update stops being called the flag stays set.
                if (m_oneShotPlaying && UnityEngine.Time.time > m_oneShotStart + Clip.length)
                    m_oneShotPlaying = false;

                m_stateMachine.Update();
            }
        }        

        public void Play()
        {            
            if (Ready)
            {
                // Volume changed while not Ready was only stored, so it is applied here before
                // playback starts.
                UpdateVolume();
                m_audioSource.Play();
                isPaused = false;
            }
        }

        public void PlayOneShot()
        {
            if (Ready)
            {
                m_oneShotPlaying = true;
                m_oneShotStart = UnityEngine.Time.time;
                // Volume is passed per call, so the one-shot uses the current base times modifier
                // rather than whatever the source holds.
                m_audioSource.PlayOneShot(Clip, CalculateModifiedVolume());
            }
        }

        public void Pause()
        {
            if (Ready && isPlaying)
            {
                m_audioSource.Pause();
                isPaused = true;
            }
        }

        public void Stop()
        {
            // A clip that never loaded or was never initialized has no states to leave.
            if (m_stateMachine != null)
                m_stateMachine.Exit();
            
            if (Ready && isPlaying)
            {
                m_audioSource.Stop();
            }
        }

        public void Load()
        {
            // Locate the audio clip
            if (m_clip == null)
            {
                // Loads only once; a clip already in memory is left alone. On failure the error is
                // logged and isLoaded stays false, so a later Load tries again.
                m_clip = Resources.Load(AssetName, typeof(AudioClip)) as AudioClip;

                if (m_clip == null)
                {
                    Debugger.LogFormat(Debugger.Severity.Error, "Failed to load asset named {0} for sound with id {1}", AssetName, ID);
                }
                else
                {
                    // isLoaded and the volume are set before the manager is notified, so the
                    // manager sees a loaded clip.
                    isLoaded = true;
                    UpdateVolume();
                    SoundManager.Instance.OnClipLoaded(this);
                }
            }
        }        

        public void Unload()
        {
            if (m_clip != null)
            {
                // A clip loaded but never initialized has no states to leave.
                if (m_stateMachine != null)
                    m_stateMachine.Exit();
                // Removes only the AudioSource component from the shared container, not the
                // container object.
                GameObject.Destroy(m_audioSource);
                Resources.UnloadAsset(m_clip);
                m_clip = null;
                m_audioSource = null;
                isLoaded = false;
                SoundManager.Instance.OnClipUnloaded(this);
            }
        }

        public void AddState(IState<ISoundClip> state)
        {
            if (Ready)
            {
                // Forwards to the state machine's ChangeState; ignored until Initialize has run.
                m_stateMachine.ChangeState(state);
            }
        }

        //
        // Properties
        //
        public string ID
        {
            get
            {
                return m_id;
            }
            set
            {
                m_id = value;
            }
        }

        public string AssetName
        {
            get
            {
                return m_assetName;
            }
            set
            {
                m_assetName = value;
            }
        }

        public string Tag
        {
            get
            {
                return m_tag;
            }
            set
            {
                m_tag = value;
            }
        }

        public bool isPlaying
        {
            get
            {
                if(Ready)
                {
                    // A one-shot counts as playing until Update clears its flag.
                    return m_audioSource.isPlaying || m_oneShotPlaying;
                }

                return false;
            }
        }

        /// <summary>
        /// Set only by Play and Pause; Stop leaves it unchanged.
        /// </summary>
        public bool isPaused { get; private set; }

        /// <summary>
        /// True between a successful Load and the next Unload.
        /// </summary>
        public bool isLoaded { get; private set; }

        public AudioClip Clip
        {
            get
            {
                return m_clip;
            }
        }

        public AudioSource Source
        {
            get
            {
                return m_audioSource;
            }
        }

        public float Volume
        {
            get
            {
                return m_volume;
            }
            set
            {
                m_volume = value;
                UpdateVolume();
            }
        }

        public float VolumeModifier
        {
            get
            {
                return m_volumeModifier;
            }
            set
            {
                m_volumeModifier = value;
                UpdateVolume();
            }
        }

        public bool Mute
        {
            get
            {
                if (Ready)
                {
                    return m_audioSource.mute;
                }

                // Reports muted while there is no source to play through.
                return true;
            }
            set
            {
                if (Ready)
                {
                    // Unlike Loop, the value is not stored, so setting Mute before Initialize has
                    // no lasting effect.
                    m_audioSource.mute = value;
                }
            }
        }

        public bool Loop
        {
            get
            {
                return m_loop;
            }
            set
            {
                // Kept even when not Ready; Initialize copies it onto the new source.
                m_loop = value;
                if(Ready)
                {
                    m_audioSource.loop = m_loop;
                }
            }
        }
        
        private bool Ready
        {
            get
            {
                // Load supplies the clip and Initialize the source; both must have run.
                return m_clip != null && m_audioSource != null;
            }
        }        
    }
}
