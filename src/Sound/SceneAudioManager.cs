using System.Collections.Generic;
using UnityEngine;
using WELRENIX.EventSystem;
using WELRENIX.GameData.Serializables;
using WELRENIX.Main;
using WELRENIX.Save;
using WELRENIX.Settings;
using WELRENIX.Settings.Serializables;

namespace WELRENIX.Sound
{
    /// <summary>
    /// Lazily created singleton that plays the looping tracks of the current scene state. Menu
    /// audio replaces them while set, overrides from game data replace them until the scene audio
    /// changes. Of each list only the tracks matching the RetroAudio setting play. All tracks
    /// are scaled by a volume multiplier that can be faded.
    /// </summary>
    public class SceneAudioManager : WelrenixBase
    {
        private static SceneAudioManager m_instance;
        public static SceneAudioManager Instance
        {
            get
            {
                if (m_instance == null)
                {
                    m_instance = CreateInstance<SceneAudioManager>();
                    GameObject.DontDestroyOnLoad(m_instance.gameObject);
                }

                return m_instance;
            }
        }

        private List<SceneAudio> m_sceneAudio = new List<SceneAudio>();
        private List<SceneAudio> m_overrides = null;
        private List<SceneAudio> m_menuAudio = null;

        /// <summary>
        /// The playing clips with the volume their track asks for.
        /// </summary>
        private Dictionary<ISoundClip, float> m_playing = new Dictionary<ISoundClip, float>();

        private float m_multiplier = 1f;
        private float m_multiplierStart = 1f;
        private float m_multiplierTarget = 1f;
        private float m_fadeDuration = 0f;
        private float m_fadeElapsed = 0f;

        protected override void DoAwake()
        {
            base.DoAwake();
            EventManager.Instance.Subscribe<SettingsSavedEvent>(OnSettingsSaved);
            EventManager.Instance.Subscribe<GameUnloading>(OnGameUnloading);
        }

        protected override void DoDestroy()
        {
            base.DoDestroy();
            EventManager.Instance.Unsubscribe<SettingsSavedEvent>(OnSettingsSaved);
            EventManager.Instance.Unsubscribe<GameUnloading>(OnGameUnloading);
        }

        /// <summary>
        /// Plays the tracks of a scene state and drops any overrides.
        /// </summary>
        public void SetSceneAudio(List<SceneAudio> audio)
        {
            m_sceneAudio = audio ?? new List<SceneAudio>();
            m_overrides = null;
            UpdateTracks();
        }

        /// <summary>
        /// Plays these tracks instead of the scene's; an empty list or null goes back to the
        /// scene's.
        /// </summary>
        public void SetSceneAudioOverrides(List<SceneAudio> overrides)
        {
            m_overrides = (overrides != null && overrides.Count > 0) ? overrides : null;
            UpdateTracks();
        }

        /// <summary>
        /// Plays these tracks while a menu is open; null goes back to the scene audio.
        /// </summary>
        public void SetMenuAudio(List<SceneAudio> audio)
        {
            m_menuAudio = audio;
            UpdateTracks();
        }

        /// <summary>
        /// Fades the multiplier of every track to volume over fadeDuration seconds.
        /// </summary>
        public void SetVolumeMultiplier(float volume, float fadeDuration)
        {
            m_multiplierStart = m_multiplier;
            m_multiplierTarget = volume;
            m_fadeDuration = fadeDuration;
            m_fadeElapsed = 0f;

            if (fadeDuration <= 0f)
            {
                m_multiplier = volume;
                ApplyVolumes();
            }
        }

        protected override void DoUpdate()
        {
            if (m_multiplier != m_multiplierTarget && m_fadeDuration > 0f)
            {
                m_fadeElapsed += Time.deltaTime;
                if (m_fadeElapsed < m_fadeDuration)
                    m_multiplier = m_multiplierStart + (m_multiplierTarget - m_multiplierStart) * (m_fadeElapsed / m_fadeDuration);
                else
                    m_multiplier = m_multiplierTarget;

                ApplyVolumes();
            }
        }

        private void OnSettingsSaved(SettingsSavedEvent theEvent)
        {
            // The RetroAudio setting may have changed which tracks play.
            UpdateTracks();
        }

        private void OnGameUnloading(GameUnloading theEvent)
        {
            // The scene's tracks belong to the game that unloads.
            SetSceneAudio(null);
        }

        /// <summary>
        /// Stops the clips no longer wanted and starts the wanted ones that are not playing.
        /// </summary>
        private void UpdateTracks()
        {
            List<SceneAudio> tracks = m_menuAudio ?? m_overrides ?? m_sceneAudio;
            BooleanSetting retroAudio = SettingsManager.Instance.GetSetting<BooleanSetting>("Options.RetroAudio");
            bool retro = retroAudio != null && retroAudio.Value;

            Dictionary<ISoundClip, float> wanted = new Dictionary<ISoundClip, float>();
            foreach (SceneAudio track in tracks)
            {
                if (track.Retro != retro)
                    continue;

                ISoundClip clip = SoundManager.Instance.GetOrLoadClip(track.ID);
                if (clip != null)
                    wanted[clip] = track.Volume;
            }

            foreach (ISoundClip clip in m_playing.Keys)
            {
                if (!wanted.ContainsKey(clip))
                    clip.Stop();
            }

            m_playing = wanted;
            ApplyVolumes();

            foreach (ISoundClip clip in m_playing.Keys)
            {
                if (!clip.isPlaying)
                {
                    clip.Loop = true;
                    clip.Play();
                }
            }
        }

        private void ApplyVolumes()
        {
            foreach (KeyValuePair<ISoundClip, float> track in m_playing)
            {
                track.Key.Volume = track.Value * m_multiplier;
            }
        }
    }
}
