using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;
using WELRENIX.Main;
using WELRENIX.Utility;

namespace WELRENIX.Host
{
	/// <summary>
	/// Shows the screen as text: the active objects that show something, as an indented tree of names,
	/// and finds an object by name or path for a click.
	/// </summary>
	public static class Screen
	{
		public static string Show()
		{
			StringBuilder text = new StringBuilder();
			foreach (GameObject root in Engine.SceneRoots)
			{
				Show(root, 0, text);
			}
			return text.ToString();
		}

		public static GameObject Find(string path)
		{
			string[] names = path.Split('/');
			foreach (GameObject root in Engine.SceneRoots)
			{
				GameObject found = Find(root, names, 0);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		private static GameObject Find(GameObject go, string[] names, int index)
		{
			if (!go.activeSelf)
			{
				return null;
			}
			if (NameOf(go) == names[index])
			{
				if (index == names.Length - 1)
				{
					return go;
				}
				index++;
			}
			else if (index > 0)
			{
				return null;
			}
			foreach (GameObject child in Children(go))
			{
				GameObject found = Find(child, names, index);
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}

		/// <summary>
		/// Writes the object and those below it that show something; false when nothing shows.
		/// </summary>
		private static bool Show(GameObject go, int depth, StringBuilder text)
		{
			if (!go.activeSelf)
			{
				return false;
			}
			// A window whose panels have faded out, or an object faded out itself, shows nothing; a
			// sprite keeps an alpha of its own.
			FadingWindow window = go.GetComponent<FadingWindow>();
			ObjectFader fader = go.GetComponent<ObjectFader>();
			if ((window != null && window.FaderPanels.Count > 0 && window.FaderPanels.TrueForAll(p => p.Alpha <= 0f))
				|| (fader != null && fader.Alpha <= 0f && go.GetComponent<WelrenixGuiSprite>() == null))
			{
				return false;
			}
			StringBuilder below = new StringBuilder();
			bool shown = false;
			foreach (GameObject child in Children(go))
			{
				shown |= Show(child, depth + 1, below);
			}
			string what = Describe(go);
			if (what == null && !shown)
			{
				return false;
			}
			text.Append(new string(' ', depth * 2)).Append(NameOf(go));
			if (!string.IsNullOrEmpty(what))
			{
				text.Append(": ").Append(what);
			}
			text.AppendLine().Append(below);
			return true;
		}

		/// <summary>
		/// What the object shows, or null when it shows nothing itself.
		/// </summary>
		private static string Describe(GameObject go)
		{
			List<string> parts = new List<string>();
			foreach (Component c in go.GetComponents<Component>())
			{
				if (c is WelrenixLabel label) parts.Add("\"" + label.Text + "\"");
				else if (c is WelrenixButton button) parts.Add("[" + button.Text + "]" + (button.Mode == WelrenixButton.ButtonMode.Disabled || !button.Enabled ? " (disabled)" : ""));
				else if (c is WelrenixCheckbox box) parts.Add((box.IsChecked ? "(x)" : "( )") + (box.Enabled ? "" : " (disabled)"));
				else if (c is WelrenixSlider slider) parts.Add("slider " + slider.SliderValue.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture));
				else if (c is WelrenixPopList list) parts.Add("list <" + list.Selection + "> of " + string.Join(", ", list.Items));
				else if (c is WelrenixGuiSprite sprite && sprite.Enabled && sprite.Alpha > 0f) parts.Add("sprite " + sprite.SpriteName);
				else if (c is WelrenixTexture texture) parts.Add(texture.Texture != null ? "picture" : "no picture");
				else if (c is WelrenixItem item) parts.Add("item " + (item.CurrentState != null ? item.CurrentState.Name : "") + (item.isSelected ? " (selected)" : ""));
			}
			return parts.Count == 0 ? null : string.Join(" ", parts);
		}

		private static IEnumerable<GameObject> Children(GameObject go)
		{
			Transform t = go.transform;
			for (int i = 0; i < t.childCount; i++)
			{
				yield return t.GetChild(i).gameObject;
			}
		}

		private static string NameOf(GameObject go)
		{
			return go.name.Replace("(Clone)", "");
		}
	}
}
