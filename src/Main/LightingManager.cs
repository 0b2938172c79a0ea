namespace WELRENIX.Main
{
	/// <summary>
	/// Keeps the light level of the room. Scenes add and remove their states' light values, so
	/// the level is the sum of what is added; the visible level follows it over the duration
	/// given.
	/// </summary>
	public sealed class LightingManager
	{
		public static LightingManager Instance
		{
			get
			{
				return m_instance;
			}
		}

		/// <summary>
		/// The light level the room is going to.
		/// </summary>
		public float RoomLight { get; private set; }

		/// <summary>
		/// The light level the room shows now.
		/// </summary>
		public float CurrentLight { get; private set; }

		/// <summary>
		/// The fade duration used when a change asks for the default (a negative duration).
		/// </summary>
		public float DefaultDuration = 1.0f;

		private LightingManager()
		{
		}

		/// <summary>
		/// Adds delta to the room light, fading to it over duration seconds; -1 uses the default
		/// duration and 0 changes at once.
		/// </summary>
		public void UpdateRoomLighting(float delta, float duration)
		{
			RoomLight += delta;

			float fadeDuration = duration < 0f ? DefaultDuration : duration;
			if (fadeDuration <= 0f)
			{
				CurrentLight = RoomLight;
				return;
			}

			m_speed = System.Math.Abs(RoomLight - CurrentLight) / fadeDuration;
			if (!m_fading)
			{
				m_fading = true;
				Updater.Instance.AddDelegate(Fade);
			}
		}

		private void Fade()
		{
			float step = m_speed * UnityEngine.Time.deltaTime;
			if (System.Math.Abs(RoomLight - CurrentLight) <= step)
				CurrentLight = RoomLight;
			else
				CurrentLight += RoomLight > CurrentLight ? step : -step;

			if (CurrentLight == RoomLight)
			{
				m_fading = false;
				Updater.Instance.RemoveDelegate(Fade);
			}
		}

		private float m_speed = 0f;
		private bool m_fading = false;

		private static readonly LightingManager m_instance = new LightingManager();
	}
}
