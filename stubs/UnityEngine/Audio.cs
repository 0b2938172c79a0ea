// Stand-in for the Unity engine: silent audio that keeps its state and plays for the clip's length.
namespace UnityEngine
{
	/// <summary>A sound asset; only its length is known.</summary>
	public sealed class AudioClip : Object
	{
		internal float m_Length;

		internal AudioClip(string name, float length)
		{
			this.name = name;
			m_Length = length;
		}

		public float length { get { return m_Length; } }
	}

	/// <summary>Plays clips silently: isPlaying stays true for the clip's length of game time (always while looping); as in Unity, a one-shot does not change it.</summary>
	public sealed class AudioSource : Behaviour
	{
		private bool m_Playing;
		private float m_EndTime;

		public float volume { get; set; } = 1f;

		public AudioClip clip { get; set; }

		public bool playOnAwake { get; set; } = true;

		public bool mute { get; set; }

		public bool loop { get; set; }

		public bool isPlaying
		{
			get { return m_Playing && (loop || Time.time < m_EndTime); }
		}

		public void Play()
		{
			if (clip == null) return;
			m_Playing = true;
			m_EndTime = Time.time + clip.length;
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
		}

		public void Pause()
		{
			Stop();
		}

		public void Stop()
		{
			m_Playing = false;
		}

		internal override void EngineAwake()
		{
			if (playOnAwake) Play();
		}
	}
}
