// Stand-in for the Unity engine: the console log and the math helpers the game calls.
using System;

namespace UnityEngine
{
	/// <summary>Prints one line per message to standard output.</summary>
	public static class Debug
	{
		public static bool isDebugBuild { get { return false; } }

		public static void Log(object message)
		{
			Write(string.Empty, message);
		}

		public static void Log(object message, Object context)
		{
			Write(string.Empty, message);
		}

		public static void LogWarning(object message, Object context)
		{
			Write("[warning] ", message);
		}

		public static void LogError(object message)
		{
			Write("[error] ", message);
		}

		public static void LogError(object message, Object context)
		{
			Write("[error] ", message);
		}

		private static void Write(string prefix, object message)
		{
			Console.WriteLine(prefix + (message == null ? "Null" : message.ToString()));
		}
	}

	/// <summary>Unity's float helpers; Lerp clamps t to [0, 1].</summary>
	public static class Mathf
	{
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * Clamp01(t);
		}

		private static float Clamp01(float value)
		{
			return value < 0f ? 0f : (value > 1f ? 1f : value);
		}

		public static float Max(float a, float b)
		{
			return a > b ? a : b;
		}
	}

	/// <summary>Random numbers; Range(int, int) excludes max.</summary>
	public static class Random
	{
		private static readonly System.Random s_Random = new System.Random();

		public static int Range(int min, int max)
		{
			return max > min ? s_Random.Next(min, max) : min;
		}
	}
}
