using System.Collections.Generic;
using UnityEngine;
using WELRENIX.EventSystem;
using WELRENIX.GUI.Objects;
using WELRENIX.Input;
using WELRENIX.Settings;
using WELRENIX.Settings.Serializables;

namespace WELRENIX.GUI
{
	/// <summary>
	/// Lists the key bindings of Options.KeyMappings, one button per action showing its key. A click
	/// asks for a new key through the press-key dialog; the key is stored and applied at once.
	/// </summary>
	public class ControlsWindow : FadingWindow
	{
		/// <summary>
		/// A button, copied once per binding and named after its action.
		/// </summary>
		public GameObject BindingPrefab = null;

		private Dictionary<WelrenixButton, KeyMapping> m_bindings = new Dictionary<WelrenixButton, KeyMapping>();

		protected override void DoAwake()
		{
			base.DoAwake();

			KeyMappingSettings settings = SettingsManager.Instance.GetSetting<KeyMappingSettings>("Options.KeyMappings");
			foreach (KeyMapping mapping in settings.KeyMappings)
			{
				GameObject binding = GuiManager.Instance.GuiInterface.AddChild(gameObject, BindingPrefab);
				binding.name = mapping.Action;
				WelrenixButton button = binding.GetComponent<WelrenixButton>();
				button.OnClickHandler = OnBindingClicked;
				m_bindings.Add(button, mapping);
			}

			UpdateKeys();
			EventManager.Instance.Subscribe<SettingsSavedEvent>(OnSettingsSaved);
		}

		protected override void DoDestroy()
		{
			base.DoDestroy();
			EventManager.Instance.Unsubscribe<SettingsSavedEvent>(OnSettingsSaved);
		}

		/// <summary>
		/// Shows each binding's key on its button.
		/// </summary>
		private void UpdateKeys()
		{
			foreach (KeyValuePair<WelrenixButton, KeyMapping> binding in m_bindings)
			{
				binding.Key.Text = binding.Value.Key.ToString();
			}
		}

		private void OnSettingsSaved(SettingsSavedEvent theEvent)
		{
			// Defaults are saved too, so the buttons follow them.
			UpdateKeys();
		}

		private void OnBindingClicked(WelrenixButton btn)
		{
			KeyMapping mapping = m_bindings[btn];
			DialogController.Instance.ShowPressKeyDialog(mapping.Action, key => OnKeyPressed(mapping, key));
		}

		/// <summary>
		/// Binds the key to the action. An action that had this key takes the action's old key, as
		/// KeyConfig allows each key only once.
		/// </summary>
		private void OnKeyPressed(KeyMapping mapping, KeyCode key)
		{
			foreach (KeyMapping other in m_bindings.Values)
			{
				if (other != mapping && other.Key == key)
					other.Key = mapping.Key;
			}

			mapping.Key = key;
			SettingsManager.Instance.Save();
			KeyConfig.Instance.Initialize();
		}
	}
}
