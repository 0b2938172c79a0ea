// Stand-in for the Unity engine: game time, keys pressed by the host, and IMGUI key events.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Game time: constant within a frame, advanced by Engine.FrameTime after it.</summary>
	public static class Time
	{
		internal static float s_Time;
		internal static float s_DeltaTime;

		public static float time { get { return s_Time; } }

		public static float deltaTime { get { return s_DeltaTime; } }
	}

	/// <summary>Keys (mouse buttons included) are down for the one frame after Engine.PressKey.</summary>
	public static class Input
	{
		internal static readonly HashSet<KeyCode> s_Next = new HashSet<KeyCode>();
		internal static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();

		public static bool GetKeyDown(KeyCode key)
		{
			return s_Down.Contains(key);
		}

		public static bool anyKeyDown { get { return s_Down.Count > 0; } }
	}

	/// <summary>The IMGUI event being handled by OnGUI: a key event on the frame a key is pressed.</summary>
	public sealed class Event
	{
		internal static Event s_Current;
		private readonly KeyCode m_KeyCode;
		private readonly bool m_IsKey;

		internal Event(KeyCode key, bool isKey)
		{
			m_KeyCode = key;
			m_IsKey = isKey;
		}

		public static Event current { get { return s_Current; } }

		public bool isKey { get { return m_IsKey; } }

		public KeyCode keyCode { get { return m_KeyCode; } }
	}
}
