using System;
using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;
using WELRENIX.Utility;

namespace WELRENIX.Host
{
	/// <summary>
	/// Builds the objects a scene or prefab file would hold: named objects under a parent, with their
	/// components and public fields set as the inspector would.
	/// </summary>
	public static class Build
	{
		public static GameObject Object(string name, GameObject parent = null)
		{
			GameObject go = new GameObject(name);
			if (parent != null)
			{
				go.transform.parent = parent.transform;
			}
			return go;
		}

		public static T Component<T>(string name, GameObject parent = null) where T : Component
		{
			return Object(name, parent).AddComponent<T>();
		}

		public static WelrenixLabel Label(GameObject parent, string name, string text = "")
		{
			WelrenixLabel label = Component<WelrenixLabel>(name, parent);
			label.Text = text;
			return label;
		}

		public static WelrenixButton Button(GameObject parent, string name, string text, Callback<WelrenixButton> onClick = null)
		{
			WelrenixButton button = Component<WelrenixButton>(name, parent);
			button.gameObject.AddComponent<BoxCollider>();
			button.Text = text;
			button.OnClickHandler = onClick;
			return button;
		}

		/// <summary>
		/// A button that posts a GUI message when clicked, as a button message component would.
		/// </summary>
		public static WelrenixButton MessageButton(GameObject parent, string name, string text, string message)
		{
			return Button(parent, name, text, b => GuiManager.Instance.Post(message));
		}

		public static WelrenixCheckbox Checkbox(GameObject parent, string name, bool isChecked, Transform radioRoot = null, string id = "")
		{
			WelrenixCheckbox box = Component<WelrenixCheckbox>(name, parent);
			box.gameObject.AddComponent<BoxCollider>();
			box.ID = id;
			box.RadioButtonRoot = radioRoot;
			box.IsChecked = isChecked;
			return box;
		}

		/// <summary>
		/// A window of type T with one fading panel, as the window prefabs have.
		/// </summary>
		public static T Window<T>(string name, GameObject parent = null) where T : FadingWindow
		{
			T window = Component<T>(name, parent);
			window.FaderPanels.Add(Component<ObjectFader>("Panel", window.gameObject));
			return window;
		}

		/// <summary>
		/// A prefab asset: built once, not in the scene; Instantiate gives a live copy.
		/// </summary>
		public static GameObject Prefab(Func<GameObject> build)
		{
			return Engine.BuildAsset(build);
		}
	}
}
