using System;
using System.IO;
using System.Linq;
using UnityEngine;
using WELRENIX.GUI;
using WELRENIX.Main;
using WELRENIX.TransitionSystem;

namespace WELRENIX.Host
{
	/// <summary>
	/// Does Unity's part for a built game: sets the engine's folders, registers the scene and prefab
	/// builders, loads the menu scene, and turns typed commands into frames, key presses and clicks.
	/// </summary>
	public class Session
	{
		/// <summary>
		/// Frames run at most after a command before the host stops waiting for the game to settle.
		/// </summary>
		private const int MaxFrames = 3000;

		/// <summary>
		/// Frames in a row with nothing to do before the host takes the game as settled, so that
		/// events posted for the next frame are dispatched too.
		/// </summary>
		private const int QuietFrames = 10;

		public Session(string saveDir)
		{
			Engine.DataPath = Path.Combine(Engine.ResourcesRoot, "Data");
			Engine.PersistentDataPath = string.IsNullOrEmpty(saveDir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".welrenix") : saveDir;
			Directory.CreateDirectory(Engine.PersistentDataPath);
			Scenes.Register();
			Prefabs.Register();
			Application.LoadLevel(Scenes.Preload);
			Settle();
			Application.LoadLevel(Scenes.MainMenu);
			Settle();
		}

		/// <summary>
		/// Runs one command; false once the game has quit.
		/// </summary>
		public bool Execute(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				return true;
			}
			Console.WriteLine("> " + line.Trim());
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0])
			{
				case "look":
					Console.Write(Screen.Show());
					return true;
				case "click":
				case "dclick":
					GameObject target = Screen.Find(arg);
					if (target == null)
					{
						Console.WriteLine("nothing called " + arg);
						return true;
					}
					Engine.SendClick(target);
					if (words[0] == "dclick")
					{
						Engine.RunFrame();
						Engine.SendClick(target);
						Engine.SendDoubleClick(target);
					}
					break;
				case "key":
					KeyCode key;
					if (!Enum.TryParse(arg, true, out key))
					{
						Console.WriteLine("no key " + arg);
						return true;
					}
					Engine.PressKey(key);
					break;
				case "wait":
					float seconds;
					if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds))
					{
						Console.WriteLine("wait takes seconds");
						return true;
					}
					for (float t = 0; t < seconds && !Engine.QuitRequested; t += Engine.FrameTime)
					{
						Engine.RunFrame();
					}
					break;
				case "quit":
					return false;
				default:
					Console.WriteLine("commands: look, click NAME, dclick NAME, key KEYCODE, wait SECONDS, quit");
					return true;
			}
			Settle();
			return !Engine.QuitRequested;
		}

		/// <summary>
		/// Runs frames until nothing is left to do: no timer, timed coroutine or scene load is
		/// pending, no transition runs and no window is fading in or out.
		/// </summary>
		private void Settle()
		{
			int quiet = 0;
			for (int frame = 0; frame < MaxFrames && quiet < QuietFrames && !Engine.QuitRequested; frame++)
			{
				Engine.RunFrame();
				quiet = Busy() ? 0 : quiet + 1;
			}
		}

		private static bool Busy()
		{
			return !Engine.IsIdle || TransitionManager.Instance.CurrentTransition != null
				|| GameController.Instance.GetObjects<GuiWindow>().Any(w => w.State == GuiWindow.WindowState.AnimatingIn || w.State == GuiWindow.WindowState.AnimatingOut);
		}
	}
}
