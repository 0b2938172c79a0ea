// Stand-in for the Unity engine: the stand-in's own calls for the host (not Unity API). The host drives frames, input, scenes and prefabs through them.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// The stand-in's own calls for the host: the frame loop, pressed keys, clicks, scene and prefab
	/// builders, and paths.
	/// </summary>
	public static class Engine
	{
		private static string s_ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		private static string s_DataPath = AppContext.BaseDirectory;
		private static string s_PersistentDataPath = Path.Combine(Path.GetTempPath(), "UnityEngine.PersistentData");

		/// <summary>Game time per frame: 1/30 s.</summary>
		public static float FrameTime { get { return 1f / 30f; } }

		/// <summary>
		/// One frame: Start for scripts not yet started, Update, Invokes and coroutines whose time
		/// came, OnGUI (with a key event for each key pressed for this frame), the scene switch if
		/// due, end-of-frame destroys; then game time advances by FrameTime.
		/// </summary>
		public static void RunFrame()
		{
			Scheduler.Frame++;
			Time.s_DeltaTime = FrameTime;
			Input.s_Down.UnionWith(Input.s_Next);
			Input.s_Next.Clear();
			Lifecycle.CallStarts();
			Lifecycle.Broadcast("Update");
			Scheduler.RunInvokes();
			Scheduler.RunCoroutines();
			foreach (KeyCode key in Input.s_Down)
			{
				if (key < KeyCode.Mouse0) OnGUI(new Event(key, true));
			}
			OnGUI(new Event(KeyCode.None, false));
			Application.Tick();
			Lifecycle.ProcessDestroys();
			Input.s_Down.Clear();
			Time.s_Time += FrameTime;
		}

		private static void OnGUI(Event e)
		{
			Event.s_Current = e;
			Lifecycle.Broadcast("OnGUI");
			Event.s_Current = null;
		}

		/// <summary>No timed or loading coroutine, no Invoke, scene load, Start, destroy or key pending.</summary>
		public static bool IsIdle
		{
			get
			{
				return !Scheduler.Busy && Application.s_Loads.Count == 0 && !Lifecycle.DestroyPending
					&& Input.s_Next.Count == 0 && !Lifecycle.StartPending;
			}
		}

		/// <summary>The key is down for the next frame only (GetKeyDown, anyKeyDown, Event.current).</summary>
		public static void PressKey(KeyCode key)
		{
			Input.s_Next.Add(key);
		}

		/// <summary>The GUI toolkit's OnClick message to every script on the object, then Unity's OnMouseUp if it has a Collider.</summary>
		public static void SendClick(GameObject go)
		{
			Lifecycle.SendMessage(go, "OnClick");
			if (go.GetComponent<Collider>() != null) Lifecycle.SendMessage(go, "OnMouseUp");
		}

		/// <summary>The GUI toolkit's OnDoubleClick message to every script on the object.</summary>
		public static void SendDoubleClick(GameObject go)
		{
			Lifecycle.SendMessage(go, "OnDoubleClick");
		}

		/// <summary>A scene by name; its index is the order of registration. Objects built in it wake after it returns.</summary>
		public static void RegisterScene(string name, Action build)
		{
			Application.s_Scenes.Add(new KeyValuePair<string, Action>(name, build));
		}

		/// <summary>Resources.Load(path) builds the prefab once, as an asset.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build)
		{
			Resources.s_Prefabs[path.Replace('\\', '/').Trim('/')] = build;
		}

		/// <summary>Objects created inside build are assets: not in the scene, no messages, kept across scene loads.</summary>
		public static T BuildAsset<T>(Func<T> build)
		{
			Lifecycle.AssetDepth++;
			try
			{
				return build();
			}
			finally
			{
				Lifecycle.AssetDepth--;
			}
		}

		/// <summary>The folder Resources.Load reads: by default "Resources" beside the program.</summary>
		public static string ResourcesRoot
		{
			get { return s_ResourcesRoot; }
			set { s_ResourcesRoot = value; }
		}

		/// <summary>Application.dataPath.</summary>
		public static string DataPath
		{
			get { return s_DataPath; }
			set { s_DataPath = value; }
		}

		/// <summary>Application.persistentDataPath; PlayerPrefs are read again from the new folder.</summary>
		public static string PersistentDataPath
		{
			get { return s_PersistentDataPath; }
			set
			{
				s_PersistentDataPath = value;
				PlayerPrefs.Reset();
			}
		}

		/// <summary>Set by Application.Quit.</summary>
		public static bool QuitRequested { get { return Application.s_Quit; } }

		/// <summary>Live root objects (scene and DontDestroyOnLoad), in creation order.</summary>
		public static IEnumerable<GameObject> SceneRoots
		{
			get { return Lifecycle.Roots; }
		}
	}
}
