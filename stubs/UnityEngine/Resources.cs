// Stand-in for the Unity engine: assets loaded by path from files under Engine.ResourcesRoot and from the host's prefab builders.
// Every audio clip gets a length of one second, because the placeholder sounds are empty files.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>A text file loaded as an asset.</summary>
	public class TextAsset : Object
	{
		private readonly string m_Text;

		internal TextAsset(string name, string text)
		{
			this.name = name;
			m_Text = text;
		}

		public string text { get { return m_Text; } }
	}

	/// <summary>
	/// Loads assets by path (without extension): prefabs from Engine.RegisterPrefab, text assets
	/// from &lt;root&gt;/&lt;path&gt;.xml, .txt or any extension, audio clips from any file of that name.
	/// Returns null when nothing fits.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Func<GameObject>> s_Prefabs = new Dictionary<string, Func<GameObject>>(StringComparer.OrdinalIgnoreCase);
		internal static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			path = path.Replace('\\', '/').Trim('/');
			Object found;
			if (s_Loaded.TryGetValue(path, out found) && Object.IsAlive(found) && systemTypeInstance.IsInstanceOfType(found)) return found;
			found = null;
			Func<GameObject> build;
			if (systemTypeInstance.IsAssignableFrom(typeof(GameObject)) && s_Prefabs.TryGetValue(path, out build))
			{
				found = Engine.BuildAsset(build);
			}
			string file = found == null ? FindFile(path) : null;
			if (file != null)
			{
				if (systemTypeInstance == typeof(AudioClip))
				{
					found = new AudioClip(Path.GetFileNameWithoutExtension(file), 1f);
				}
				else if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
				{
					found = new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file));
				}
			}
			if (found == null || !systemTypeInstance.IsInstanceOfType(found)) return null;
			if (!(found is TextAsset)) s_Loaded[path] = found;
			return found;
		}

		public static void UnloadAsset(Object assetToUnload)
		{
			foreach (KeyValuePair<string, Object> pair in new List<KeyValuePair<string, Object>>(s_Loaded))
			{
				if (ReferenceEquals(pair.Value, assetToUnload)) s_Loaded.Remove(pair.Key);
			}
		}

		/// <summary>The file whose name without extension is the path's last part (case ignored; .xml, then .txt first).</summary>
		private static string FindFile(string path)
		{
			string dir = Engine.ResourcesRoot;
			string[] parts = path.Split('/');
			for (int i = 0; i < parts.Length - 1 && dir != null; i++)
			{
				dir = Match(Directory.Exists(dir) ? Directory.GetDirectories(dir) : new string[0], parts[i], p => Path.GetFileName(p));
			}
			if (dir == null || !Directory.Exists(dir)) return null;
			string[] files = Directory.GetFiles(dir);
			Array.Sort(files, (a, b) => Rank(a).CompareTo(Rank(b)));
			return Match(files, parts[parts.Length - 1], f => Path.GetFileNameWithoutExtension(f));
		}

		private static int Rank(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			return ext == ".xml" ? 0 : (ext == ".txt" ? 1 : 2);
		}

		private static string Match(string[] candidates, string name, Func<string, string> key)
		{
			string loose = null;
			foreach (string c in candidates)
			{
				if (key(c) == name) return c;
				if (loose == null && string.Equals(key(c), name, StringComparison.OrdinalIgnoreCase)) loose = c;
			}
			return loose;
		}
	}
}
