// Stand-in for the Unity engine: player preferences kept in a file under Engine.PersistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Values by key, read from the file on first use; Save writes the file. A value read as
	/// another type than it was set gives the default, as in Unity.
	/// </summary>
	public static class PlayerPrefs
	{
		private const string FileName = "PlayerPrefs.txt";
		private static Dictionary<string, object> s_Values;

		private static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values == null) s_Values = Read();
				return s_Values;
			}
		}

		private static string FilePath { get { return Path.Combine(Engine.PersistentDataPath, FileName); } }

		public static string GetString(string key, string defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is string ? (string)value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			Values[key] = value ?? string.Empty;
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetFloat(string key, float value)
		{
			Values[key] = value;
		}

		public static int GetInt(string key, int defaultValue)
		{
			object value;
			return Values.TryGetValue(key, out value) && value is int ? (int)value : defaultValue;
		}

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
		}

		public static void DeleteKey(string key)
		{
			Values.Remove(key);
		}

		/// <summary>Writes one line per key: type, key and value, tab separated and escaped.</summary>
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> pair in Values)
			{
				string type = pair.Value is int ? "int" : (pair.Value is float ? "float" : "string");
				string text = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				lines.Add(type + "\t" + Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(text));
			}
			Directory.CreateDirectory(Engine.PersistentDataPath);
			File.WriteAllLines(FilePath, lines);
		}

		private static Dictionary<string, object> Read()
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			if (!File.Exists(FilePath)) return values;
			foreach (string line in File.ReadAllLines(FilePath))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string text = Uri.UnescapeDataString(parts[2]);
				object value = text;
				if (parts[0] == "int") value = int.Parse(text, CultureInfo.InvariantCulture);
				if (parts[0] == "float") value = float.Parse(text, CultureInfo.InvariantCulture);
				values[Uri.UnescapeDataString(parts[1])] = value;
			}
			return values;
		}

		/// <summary>Forgets the values in memory; the next use reads the file again.</summary>
		internal static void Reset()
		{
			s_Values = null;
		}
	}
}
