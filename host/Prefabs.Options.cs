/*
 * Builds the options window prefab, with its Settings and Controls mode windows and the notifier
 * as children, and the press-key dialog prefab. BuildOptions makes the ModeWindows list and the
 * Modes selector first and adds its own two modes. It then hands both to WindowsOptionModes, which
 * appends the achievements and help modes, so the mode windows sit in the list in the same order
 * as their boxes under Modes. Every read of Options or PressKey calls Build.Prefab with the
 * builder.
 */
using System.Collections.Generic;
using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.GUI.Objects;

namespace WELRENIX.Host
{
	/// <summary>
	/// The prefabs of the options window, its mode windows, and the press-key dialog.
	/// </summary>
	public static partial class Prefabs
	{
		public static GameObject Options { get { return Build.Prefab(BuildOptions); } }
		public static GameObject PressKey { get { return Build.Prefab(BuildPressKey); } }

		/// <summary>
		/// The options window: a radio box per mode under "Modes", named as its mode window; the mode
		/// windows wait inactive until their box is checked.
		/// </summary>
		private static GameObject BuildOptions()
		{
			OptionsWindow options = Build.Window<OptionsWindow>("OptionsWindow");
			GameObject go = options.gameObject;
			// Matches the Settings box, the only mode box built checked.
			options.StartingMode = "Settings";
			// Must exist before any Add below and before WindowsOptionModes, which appends to it.
			options.ModeWindows = new List<FadingWindow>();
			options.ModeSelector = Build.Component<RadioButtonCollection>("Modes", go);
			GameObject modes = options.ModeSelector.gameObject;
			// Passing modes.transform as radio root puts every mode box, including those
			// WindowsOptionModes adds, under one radio root.
			Build.Checkbox(modes, "Settings", true, modes.transform, "Settings");
			Build.Checkbox(modes, "Controls", false, modes.transform, "Controls");
			options.ModeWindows.Add(BuildSettings(go));
			options.ModeWindows.Add(BuildControls(go));
			WindowsOptionModes(options, modes);
			Build.MessageButton(go, "Close", "Close", GuiMessages.CloseDialog);
			return go;
		}

		private static SettingsWindow BuildSettings(GameObject parent)
		{
			SettingsWindow settings = Build.Window<SettingsWindow>("Settings", parent);
			GameObject go = settings.gameObject;
			// Each RetroPair call fills two settings fields through its out parameters and returns
			// the collection that holds them; all four pairs start on Normal.
			settings.CommandRBC = RetroPair(go, "Commands", out settings.RetroCommands, out settings.NormalCommands);
			settings.AudioRBC = RetroPair(go, "Audio", out settings.RetroAudio, out settings.NormalAudio);
			settings.TextRBC = RetroPair(go, "Text", out settings.RetroText, out settings.NormalText);
			settings.TransitionsRBC = RetroPair(go, "Transitions", out settings.RetroTransitions, out settings.NormalTransitions);
			settings.TipsCheck = Build.Checkbox(go, "Tips", false);
			settings.ResetTipsButton = Build.Button(go, "ResetTips", "Reset Tips");
			settings.MusicVolume = Build.Component<WelrenixSlider>("MusicVolume", go);
			settings.SoundEffectsVolume = Build.Component<WelrenixSlider>("EffectsVolume", go);
			settings.CinematicsVolume = Build.Component<WelrenixSlider>("CinematicVolume", go);
			settings.Resolution = Build.Component<WelrenixPopList>("Resolution", go);
			settings.Resolution.AddItem("1920x1080");
			settings.Resolution.AddItem("1280x720");
			settings.SaveButton = Build.Button(go, "Save", "Save");
			settings.DefaultButton = Build.Button(go, "Defaults", "Defaults");
			// The notifier is a child of the settings window, so deactivating that window below
			// also deactivates it.
			settings.NotifyDialog = BuildNotifier(go);
			// Done last, after every child exists; an inactive parent makes each child inactive in
			// the hierarchy too.
			settings.gameObject.SetActive(false);
			return settings;
		}

		/// <summary>
		/// A radio collection with its "Retro" and "Normal" boxes.
		/// </summary>
		private static RadioButtonCollection RetroPair(GameObject parent, string name, out WelrenixCheckbox retro, out WelrenixCheckbox normal)
		{
			RadioButtonCollection pair = Build.Component<RadioButtonCollection>(name, parent);
			// Using the pair's own transform as radio root keeps the Retro and Normal boxes of one
			// setting apart from those of the other three, even though every pair reuses the same
			// two IDs.
			retro = Build.Checkbox(pair.gameObject, "Retro", false, pair.transform, "Retro");
			normal = Build.Checkbox(pair.gameObject, "Normal", true, pair.transform, "Normal");
			return pair;
		}

		private static NotifierDialog BuildNotifier(GameObject parent)
		{
			NotifierDialog notifier = Build.Window<NotifierDialog>("Notifier", parent);
			GameObject go = notifier.gameObject;
			notifier.FadeTime = 0.25f;
			notifier.Title = Build.Label(go, "Title");
			notifier.Message = Build.Label(go, "Message");
			notifier.OkButton = Build.Button(go, "OK", "OK");
			notifier.BackgroundTransparency = Build.Object("Background", go);
			return notifier;
		}

		private static ControlsWindow BuildControls(GameObject parent)
		{
			ControlsWindow controls = Build.Window<ControlsWindow>("Controls", parent);
			// The binding button is its own asset, built with no parent and empty text, apart from
			// the options window.
			controls.BindingPrefab = Build.Prefab(() => Build.Button(null, "Binding", "").gameObject);
			controls.gameObject.SetActive(false);
			return controls;
		}

		private static GameObject BuildPressKey()
		{
			PressKeyDialog dialog = Build.Window<PressKeyDialog>("PressKeyDialog");
			GameObject go = dialog.gameObject;
			dialog.FadeTime = 0.25f;
			// Fixed text kept in no field; the Command label below starts empty and is the one the
			// dialog holds.
			Build.Label(go, "Prompt", "Press a key for");
			dialog.Command = Build.Label(go, "Command");
			dialog.OnClickSound = "key_click";
			return go;
		}
	}
}
