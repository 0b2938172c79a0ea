using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using WELRENIX.GameData;
using WELRENIX.Main;
using WELRENIX.Settings;
using WELRENIX.Settings.Serializables;

namespace WELRENIX.Sound
{
    /// <summary>
    /// Lazily created singleton that knows every sound of Data/Sounds.xml by id, loads and
    /// unloads them on request and updates the loaded ones every frame. It holds the audio
    /// sources of the clips and lives across scene loads.
    /// </summary>
    public class SoundManager : WelrenixBase
    {
        public enum SearchCriteria
        {
            All
        }

        private static SoundManager m_instance;
        public static SoundManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = CreateInstance<SoundManager>();
                    GameObject.DontDestroyOnLoad(m_instance.gameObject);
                }

                return m_instance;
            }
        }

        /// <summary>
        /// Every known clip by id.
        /// </summary>
        private Dictionary<string, ISoundClip> m_clips = new Dictionary<string, ISoundClip>();

        /// <summary>
        /// The loaded clips, in load order.
        /// </summary>
        private List<ISoundClip> m_loadedClips = new List<ISoundClip>();

        /// <summary>
        /// The loaded clips heard at the last update.
        /// </summary>
        private HashSet<ISoundClip> m_playingClips = new HashSet<ISoundClip>();

        /// <summary>
        /// The object the clips add their audio sources to.
        /// </summary>
        public GameObject AudioSourceContainer
        {
            get { return gameObject; }
        }

        protected override void DoAwake()
        {
            base.DoAwake();

            SoundContainer sounds = GameDataLoader.LoadData<SoundContainer>("Data", "", "Sounds", ".xml");
            if (sounds == null)
            {
                Debugger.Log(Debugger.Severity.Error, "SoundManager could not load the sound list, no sound will play.");
                return;
            }

            foreach (SoundData data in sounds.Sounds)
            {
                if (m_clips.ContainsKey(data.ID))
                {
                    Debugger.LogFormat(Debugger.Severity.Warning, "Duplicate sound id {0} ignored.", data.ID);
                    continue;
                }

                m_clips.Add(data.ID, new SoundClip(data.ID, data.AssetName) { Tag = data.Tag });
            }
        }

        protected override void DoUpdate()
        {
            // A copy, because a clip's states may unload clips.
            foreach (ISoundClip clip in m_loadedClips.ToArray())
            {
                clip.Update();

                // Nothing sounds in the log otherwise: each clip tells when it starts and ends.
                if (clip.isPlaying && m_playingClips.Add(clip))
                    Debugger.LogFormat(Debugger.Severity.Info, "Sound {0} plays at volume {1:0.00}{2}", clip.ID, clip.Volume * clip.VolumeModifier, clip.Loop ? ", looping" : "");
                else if (!clip.isPlaying && m_playingClips.Remove(clip))
                    Debugger.LogFormat(Debugger.Severity.Info, "Sound {0} ends", clip.ID);
            }
        }

        public bool isClipAlreadyLoaded(string id)
        {
            ISoundClip clip;
            return id != null && m_clips.TryGetValue(id, out clip) && clip.isLoaded;
        }

        /// <summary>
        /// Loads the clip and gives it its audio source. Returns null for an unknown id.
        /// </summary>
        public ISoundClip LoadClip(string id)
        {
            ISoundClip clip;
            if (id == null || !m_clips.TryGetValue(id, out clip))
            {
                Debugger.LogFormat(Debugger.Severity.Error, "There is no sound with id {0}.", id);
                return null;
            }

            clip.Load();
            clip.Initialize();
            return clip;
        }

        public void UnloadClip(string id)
        {
            ISoundClip clip;
            if (id != null && m_clips.TryGetValue(id, out clip))
                clip.Unload();
        }

        public ISoundClip GetOrLoadClip(string id)
        {
            ISoundClip clip;
            if (id != null && m_clips.TryGetValue(id, out clip) && clip.isLoaded)
                return clip;

            return LoadClip(id);
        }

        /// <summary>
        /// Plays the clip, loading it first if needed.
        /// </summary>
        public void Play(string id)
        {
            ISoundClip clip = GetOrLoadClip(id);
            if (clip != null)
                clip.Play();
        }

        /// <summary>
        /// The known clips with the tag (any tag for null).
        /// </summary>
        public IEnumerable<ISoundClip> GetAvailableClips(SearchCriteria criteria, string tag)
        {
            return m_clips.Values.Where(c => tag == null || c.Tag == tag).ToList();
        }

        /// <summary>
        /// Called by a clip once it has loaded. The clip takes the volume setting of its tag.
        /// </summary>
        public void OnClipLoaded(ISoundClip clip)
        {
            if (!m_loadedClips.Contains(clip))
                m_loadedClips.Add(clip);

            FloatSetting volume = null;
            switch (clip.Tag)
            {
                case "music":
                    volume = SettingsManager.Instance.GetSetting<FloatSetting>("Options.MusicVolume");
                    break;
                case "sfx":
                    volume = SettingsManager.Instance.GetSetting<FloatSetting>("Options.SfxVolume");
                    break;
                case "cinematic":
                    volume = SettingsManager.Instance.GetSetting<FloatSetting>("Options.CinematicVolume");
                    break;
            }

            if (volume != null)
                clip.VolumeModifier = volume.Value;
        }

        public void OnClipUnloaded(ISoundClip clip)
        {
            m_loadedClips.Remove(clip);
            if (m_playingClips.Remove(clip))
                Debugger.LogFormat(Debugger.Severity.Info, "Sound {0} ends", clip.ID);
        }
    }
}
