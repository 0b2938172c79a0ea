// Stand-in for the Unity engine: the application, its paths and scene loading by the host's scene builders.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Progress of a scene load: holds at 0.9 until allowSceneActivation, then the scene switches.</summary>
	public class AsyncOperation : YieldInstruction
	{
		internal int m_Index;
		internal bool m_Immediate;
		internal bool m_Loaded;
		internal bool m_Done;

		internal AsyncOperation()
		{
			allowSceneActivation = true;
		}

		public bool allowSceneActivation { get; set; }

		public bool isDone { get { return m_Done; } }

		public float progress { get { return m_Done ? 1f : (m_Loaded ? 0.9f : 0f); } }
	}

	/// <summary>
	/// Paths, quit and scene loading. A scene is the builder the host registered under its name
	/// (Engine.RegisterScene); loading destroys every object not kept by DontDestroyOnLoad.
	/// </summary>
	public static class Application
	{
		internal static readonly List<KeyValuePair<string, Action>> s_Scenes = new List<KeyValuePair<string, Action>>();
		internal static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();
		internal static string s_LoadedLevelName = string.Empty;
		internal static bool s_Quit;

		public static bool isEditor { get { return false; } }

		public static string dataPath { get { return Engine.DataPath; } }

		public static string persistentDataPath { get { return Engine.PersistentDataPath; } }

		public static string loadedLevelName { get { return s_LoadedLevelName; } }

		/// <summary>Asks the host to end (Engine.QuitRequested).</summary>
		public static void Quit()
		{
			s_Quit = true;
		}

		/// <summary>The scene switches at the end of the current (or next) frame.</summary>
		public static void LoadLevel(string name)
		{
			Queue(IndexOf(name), name, true);
		}

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			return Queue(IndexOf(levelName), levelName, false);
		}

		public static AsyncOperation LoadLevelAsync(int index)
		{
			return Queue(index, index.ToString(), false);
		}

		private static int IndexOf(string name)
		{
			return s_Scenes.FindIndex(s => s.Key == name);
		}

		private static AsyncOperation Queue(int index, string name, bool immediate)
		{
			if (index < 0 || index >= s_Scenes.Count)
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been registered.");
				return null;
			}
			AsyncOperation op = new AsyncOperation { m_Index = index, m_Immediate = immediate };
			s_Loads.Add(op);
			return op;
		}

		/// <summary>Once per frame: the first pending load is loaded, then switched in on a later frame once allowed.</summary>
		internal static void Tick()
		{
			if (s_Loads.Count == 0) return;
			AsyncOperation op = s_Loads[0];
			if (!op.m_Loaded)
			{
				op.m_Loaded = true;
				if (!op.m_Immediate) return;
			}
			if (!op.allowSceneActivation) return;
			s_Loads.RemoveAt(0);
			Switch(op.m_Index);
			op.m_Done = true;
		}

		/// <summary>Destroys the scene, builds the new one, then wakes its objects (fields are wired before Awake).</summary>
		private static void Switch(int index)
		{
			Lifecycle.DestroyNow(Lifecycle.Roots.FindAll(go => !go.m_DontDestroy).ConvertAll(go => (Object)go));
			s_LoadedLevelName = s_Scenes[index].Key;
			Lifecycle.DeferAwake++;
			try
			{
				s_Scenes[index].Value();
			}
			finally
			{
				Lifecycle.DeferAwake--;
			}
			Lifecycle.AwakenAll();
		}
	}
}
