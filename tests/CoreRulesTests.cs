using System.Collections.Generic;
using System.IO;
using UnityEngine;
using WELRENIX.EventSystem;
using WELRENIX.GameData;
using WELRENIX.GameData.Crypto;
using WELRENIX.GameData.Serializables;
using WELRENIX.Input;
using WELRENIX.Main;
using WELRENIX.Save;
using WELRENIX.Settings;
using WELRENIX.Settings.Serializables;
using WELRENIX.Sound;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WELRENIX.Tests
{
	/// <summary>
	/// The rules the game rests on, run in this process through the game's own classes on the
	/// engine stand-in.
	/// </summary>
	public class CoreRulesTests
	{
		/// <summary>
		/// An event type posted only by these tests; Name records the order of delivery.
		/// </summary>
		private class Probe : EventBase
		{
			public string Name;
		}

		/// <summary>
		/// Runs one frame per FrameTime step while the count stays within seconds, so the time is
		/// rounded up to whole frames and Frames(0) still runs one frame.
		/// </summary>
		private static void Frames(float seconds)
		{
			for (float t = 0; t <= seconds; t += Engine.FrameTime)
			{
				Engine.RunFrame();
			}
		}

		[Fact]
		public void EventBusDispatchesAcrossFramesInPostOrder()
		{
			List<string> seen = new List<string>();
			EventManager.EventDelegate<Probe> handler = e => seen.Add(e.Name);
			EventManager.Instance.Subscribe(handler);
			try
			{
				// A posted event waits for a frame, and "late" waits one second. PostImmediately
				// delivers at once, ahead of the queued a and b.
				EventManager.Instance.Post(new Probe { Name = "late" }, 1f);
				EventManager.Instance.Post(new Probe { Name = "a" });
				EventManager.Instance.Post(new Probe { Name = "b" });
				Assert.Empty(seen);
				EventManager.Instance.PostImmediately(new Probe { Name = "now" });
				Assert.Equal(new[] { "now" }, seen);
				Frames(0.2f);
				Assert.Equal(new[] { "now", "a", "b" }, seen);
				// 0.2 seconds delivers a and b in the order posted but not late; one more second
				// delivers it.
				Frames(1f);
				Assert.Equal(new[] { "now", "a", "b", "late" }, seen);
			}
			finally
			{
				// Unsubscribing in finally keeps the handler off the shared bus even when an
				// assertion fails.
				EventManager.Instance.Unsubscribe(handler);
			}
		}

		[Fact]
		public void GameDataLoaderReadsPlainAndEncryptedFiles()
		{
			string dir = HostRun.NewSaveDir();
			string plain = Path.Combine(dir, "plain.xml");
			File.WriteAllText(plain, "<GlobalStateContainer><GlobalStates><GlobalState id=\"SG_door\" value=\"open\" /></GlobalStates></GlobalStateContainer>");
			// Encrypter.Encrypt is given the path of the plain file, and its result is written as
			// the encrypted copy.
			File.WriteAllText(Path.Combine(dir, "secret.xml"), Encrypter.Encrypt(plain));

			foreach (string file in new[] { "plain.xml", "secret.xml" })
			{
				// The same loader call must give the same state from the plain file and from the
				// encrypted one.
				GlobalStateContainer data = GameDataLoader.LoadDataFromAbsolutePath<GlobalStateContainer>(dir, file);
				Assert.Equal("open", data.GlobalStates.Find(g => g.ID == "SG_door").Value);
			}
		}

		[Fact]
		public void SaveSystemCountsTurnsAndTurnsDirty()
		{
			PersistedData data = new PersistedData();
			data.Initialize(new List<ItemInstance>(), new List<GlobalState> { new GlobalState("SG_x", "1") }, new List<SceneData>(), false);
			data.NumTurns = 40;
			SaveSystem.Instance.Initialize(data);
			// Starting from data with 40 turns does not mark the save dirty; adding 3 gives 43 and
			// does, and Clear resets the mark.
			Assert.False(SaveSystem.Instance.IsSaveDirty);
			Assert.Equal("1", SaveSystem.Instance.GetGlobalState("SG_x").Value);

			SaveSystem.Instance.UpdateTurnCount(3);
			Assert.Equal(43, SaveSystem.Instance.NumTurns);
			Assert.True(SaveSystem.Instance.IsSaveDirty);
			SaveSystem.Instance.Clear();
			Assert.False(SaveSystem.Instance.IsSaveDirty);
		}

		[Fact]
		public void HotkeyBlocksLetThroughOnlyWhatEveryRequestorAllows()
		{
			Engine.PersistentDataPath = HostRun.NewSaveDir();
			KeyMappingSettings keys = new KeyMappingSettings { ID = "Options.KeyMappings" };
			keys.KeyMappings.Add(new KeyMapping { Action = "map", DefaultKey = KeyCode.M });
			keys.KeyMappings.Add(new KeyMapping { Action = "more", DefaultKey = KeyCode.N });
			SettingsContainer settings = new SettingsContainer();
			settings.Settings.Add(keys);
			SettingsManager.Instance.Initialize(settings);
			// The keyboard handler is created only when none is registered yet, because the input
			// manager outlives single tests.
			if (InputManager.Instance.GetInputHandler<KeyboardInputHandler>() == null)
			{
				WelrenixBase.CreateInstance<KeyboardInputHandler>();
			}
			KeyConfig.Instance.Initialize();

			List<string> fired = new List<string>();
			KeyConfig.Instance.AddHandler("map", (action, key) => fired.Add(action));
			KeyConfig.Instance.AddHandler("more", (action, key) => fired.Add(action));
			try
			{
				// Each requestor names the actions it lets through: "a" allows map, and "b" allows
				// map and more. M passes both, while N is stopped by "a", so only "map" fires.
				// Once both blocks are cleared, N fires too.
				KeyConfig.Instance.BlockHotkeys("a", "map");
				KeyConfig.Instance.BlockHotkeys("b", new[] { "map", "more" });
				foreach (KeyCode key in new[] { KeyCode.M, KeyCode.N })
				{
					Engine.PressKey(key);
					Frames(0.05f);
				}
				Assert.Equal(new[] { "map" }, fired);

				KeyConfig.Instance.ClearBlock("a");
				KeyConfig.Instance.ClearBlock("b");
				Engine.PressKey(KeyCode.N);
				Frames(0.05f);
				Assert.Equal(new[] { "map", "more" }, fired);
			}
			finally
			{
				KeyConfig.Instance.RemoveHandler("map");
				KeyConfig.Instance.RemoveHandler("more");
			}
		}

		[Fact]
		public void ASoundClipStopsBeforeItLoadsAndLoopsOnceItDoes()
		{
			string resources = Path.Combine(System.AppContext.BaseDirectory, "Resources");
			Engine.ResourcesRoot = resources;
			SoundManager sounds = SoundManager.Instance;
			// The manager is first obtained with the real Resources root. The root then points at
			// an empty folder, so map_page is loaded with no file behind it, and Loop and Stop are
			// set on that clip.
			Engine.ResourcesRoot = HostRun.NewSaveDir();
			ISoundClip clip = sounds.LoadClip("map_page");
			clip.Loop = true;
			clip.Stop();

			// With the real root back, Play on the same name must leave the earlier clip looping
			// after 1.5 seconds.
			Engine.ResourcesRoot = resources;
			sounds.Play("map_page");
			Frames(1.5f);
			Assert.True(clip.isPlaying);
			clip.Stop();
		}

		[Fact]
		public void PlayTimeRollsSecondsIntoMinutesAndHours()
		{
			// 1:59:59 plus half a second stays the same; another half second rolls over to 2:0:0,
			// and the text shows no zero padding.
			PlayTime time = new PlayTime(1, 59, 59);
			time.Update(0.5f);
			Assert.Equal("1.59.59", time.ToString());
			time.Update(0.5f);
			Assert.Equal("2.0.0", time.ToString());
		}
	}
}
