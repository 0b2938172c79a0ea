namespace WELRENIX.Main
{
	/// <summary>
	/// Keeps the light level of the room. Scenes add and remove their states' light values, so
	/// the level is the sum of what is added.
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
		/// The light level of the room.
		/// </summary>
		public float RoomLight { get; private set; }

		private LightingManager()
		{
		}

		/// <summary>
		/// Adds delta to the room light. Duration is how long a view of the light takes to follow
		/// (-1 the default, 0 at once); nothing draws the light, so the level changes at once.
		/// </summary>
		public void UpdateRoomLighting(float delta, float duration)
		{
			RoomLight += delta;
		}

		private static readonly LightingManager m_instance = new LightingManager();
	}
}
