/*
 * Drives the options window through the host process and checks what each step printed. HostRun's
 * After takes the output from the last run of a command, and Between takes the part between two
 * commands. Tests that run the host twice in one save folder check that settings and key bindings
 * written in the first run are read back in the second. Sound lines are checked with the volume
 * printed, which shows how a track's own volume and the volume settings combine.
 */
using Xunit;
using static WELRENIX.Tests.HostRun;

namespace WELRENIX.Tests
{
	/// <summary>
	/// The options window as a player uses it: its modes, the settings page, key bindings and sound.
	/// </summary>
	public class OptionsTests
	{
		[Fact]
		public void OptionsOpenInTheSettingsModeSwitchAndClose()
		{
			// Opened from the main menu, the window shows Save disabled. Controls lists map on M,
			// and Close removes the window.
			string output = HostRun.Run(HostRun.NewSaveDir(), "click Options", "look", "click Controls", "look", "click Close", "look");
			Assert.Contains("Save: [Save] (disabled)", After(output, "click Options"));
			Assert.Contains("map: [M]", After(output, "click Controls"));
			Assert.DoesNotContain("OptionsWindow", After(output, "click Close"));
		}

		[Fact]
		public void SavedSettingsAreKeptThroughARestartAndDefaultsRestoreThem()
		{
			string dir = HostRun.NewSaveDir();
			// The first run switches one audio pair to Retro, clicks the music slider, turns tips
			// off and saves, then confirms the saved message.
			string first = HostRun.Run(dir, "click Options", "click Audio/Retro", "click MusicVolume", "click Tips", "click Settings/Save", "look", "click OK");
			Assert.Contains("Message: \"Your settings have been saved.\"", After(first, "look"));

			string second = HostRun.Run(dir, "click Options", "look", "click Defaults", "click OK", "look");
			// kept is the screen as it was loaded in the second run, before Defaults changed
			// anything.
			string kept = second.Substring(0, second.IndexOf("> click Defaults"));
			// One click on the slider moved music from the default 0.80 to 0.55, and that value
			// survived the restart.
			Assert.Contains("MusicVolume: slider 0.55", kept);
			Assert.Contains("Tips: ( )", kept);
			// Each retro/normal pair is a radio group: checking Retro unchecked its Normal only.
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(kept, "Retro: \\(x\\)"));
			Assert.Equal(3, System.Text.RegularExpressions.Regex.Matches(kept, "Normal: \\(x\\)").Count);
			// After Defaults and OK, the default values are back: 0.80, tips on and no Retro.
			string defaults = After(second, "click OK");
			Assert.Contains("MusicVolume: slider 0.80", defaults);
			Assert.Contains("Tips: (x)", defaults);
			Assert.DoesNotContain("Retro: (x)", defaults);
		}

		[Fact]
		public void ARemappedKeyIsStoredAndUsedAndRefusedKeysAreRefused()
		{
			string dir = HostRun.NewSaveDir();
			// Clicking map opens the key prompt. Alpha1 and Return leave it open with map still on
			// M, and K is taken and closes the prompt.
			string output = HostRun.Run(dir, "click Options", "click Controls", "click map", "key Alpha1", "key Return", "look", "key K", "look");
			Assert.Contains("Command: \"map\"", After(output, "key Return"));
			Assert.Contains("map: [M]", After(output, "key Return"));
			Assert.Contains("map: [K]", After(output, "key K"));
			Assert.DoesNotContain("PressKeyDialog", After(output, "key K"));

			// The new key now reaches the key handler, the old one no longer does, until Defaults.
			string next = HostRun.Run(dir, "key K", "key M", "click Options", "click Controls", "look", "click Modes/Settings", "click Defaults", "click OK", "click Close", "key M");
			next = next.Replace("\r", "");
			// A line holding only the key name, between this key command and the next, is what the
			// test counts as the key reaching the handler. K gets one in the second run, while M
			// does not until Defaults restores it.
			Assert.Contains("\nK\n", next.Substring(next.IndexOf("> key K"), next.IndexOf("> key M") - next.IndexOf("> key K")));
			Assert.DoesNotContain("\nM\n", next.Substring(next.IndexOf("> key M"), next.IndexOf("> click Options") - next.IndexOf("> key M")));
			Assert.Contains("map: [K]", After(next, "look"));
			Assert.Contains("\nM\n", After(next, "key M"));
		}

		[Fact]
		public void TheSettingsMusicPlaysWhileTheOptionsAreOpenAndFollowsRetroAudio()
		{
			// Opening the window starts the settings track; saving with Retro on swaps it for
			// retro_settings, and Close ends that one.
			string output = HostRun.Run(HostRun.NewSaveDir(), "click Options", "click Audio/Retro", "click Settings/Save", "click OK", "click Close");
			Assert.Contains("Sound settings plays at volume 0.80", After(output, "click Options"));
			string saved = After(output, "click Settings/Save");
			Assert.Contains("Sound settings ends", saved);
			Assert.Contains("Sound retro_settings plays at volume 0.80", saved);
			Assert.Contains("Sound retro_settings ends", After(output, "click Close"));
		}

		[Fact]
		public void ARoomsMusicFollowsItsStateAndGivesWayToTheOptionsMusic()
		{
			string output = HostRun.Run(HostRun.NewSaveDir(), "click NewGame", "click NewGameDialog/Tutorial", "click OK", "wait 1",
				"click Open", "click cell_door", "wait 1", "click Hit", "click cell_lamp", "wait 1", "key Escape", "click Settings", "click Close");
			// The track's volume times the music setting: 0.5 * 0.8.
			Assert.Contains("Sound cell_music plays at volume 0.40, looping", Between(output, "click NewGameDialog/Tutorial", "click Open"));
			// Opening the door plays its effect at the effects volume of 0.80, and putting out the
			// lamp switches the room to its dark track.
			Assert.Contains("Sound door_creak plays at volume 0.80", Between(output, "click cell_door", "click cell_lamp"));
			Assert.Contains("Sound cell_dark_music plays at volume 0.40", Between(output, "click cell_lamp", "click Settings"));
			string options = After(output, "click Settings");
			Assert.Contains("Sound cell_dark_music ends", options);
			Assert.Contains("Sound settings plays", options);
			// Closing the settings brings back the track of the room's current state,
			// cell_dark_music, not the first one.
			Assert.Contains("Sound cell_dark_music plays", After(output, "click Close"));
		}

		[Fact]
		public void TheRoomsMusicEndsWithTheGameAndPlaysAgainInTheNext()
		{
			string output = HostRun.Run(HostRun.NewSaveDir(), "click NewGame", "click NewGameDialog/Tutorial", "click OK", "wait 1",
				"key Escape", "click EscMenuDialog/MainMenu", "wait 3", "click NewGame", "click NewGameDialog/Tutorial", "click OK", "wait 1");
			// After takes the last "click OK", so the check below looks at the second game.
			Assert.Contains("Sound cell_music ends", Between(output, "key Escape", "click NewGame"));
			Assert.Contains("Sound cell_music plays", After(output, "click OK"));
		}

		[Fact]
		public void TipsTurnedOffShowNoneAndResetTipsEmptiesTheShownOnes()
		{
			// This run skips the Tutorial click, so the new game is started with that dialog as it
			// opens.
			string off = HostRun.Run(HostRun.NewSaveDir(), "click Options", "click Tips", "click Settings/Save", "click OK", "click Close",
				"click NewGame", "click OK", "wait 1", "look");
			Assert.DoesNotContain("DontShowTips", After(off, "look"));

			string on = HostRun.Run(HostRun.NewSaveDir(), "click NewGame", "click OK", "wait 1", "look", "click OK", "key Escape", "click Settings", "look", "click ResetTips", "look");
			Assert.Contains("DontShowTips", Between(on, "wait 1", "click OK"));
			// Removing "\r" lets the "\n" right after the button show that no "(disabled)" follows
			// it.
			Assert.Contains("ResetTips: [Reset Tips]\n", After(on, "click Settings").Replace("\r", ""));
			Assert.Contains("ResetTips: [Reset Tips] (disabled)", After(on, "click ResetTips"));
		}

		[Fact]
		public void TheEffectsPreviewPlaysAtTheSliderVolume()
		{
			// A click on either slider sets it to 0.55 and plays a preview at that volume.
			string output = HostRun.Run(HostRun.NewSaveDir(), "click Options", "click EffectsVolume", "click CinematicVolume");
			Assert.Contains("Sound settings_click plays at volume 0.55", After(output, "click EffectsVolume"));
			Assert.Contains("Sound dialogue_up plays at volume 0.55", After(output, "click CinematicVolume"));
		}
	}
}
