using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace WELRENIX.Tests
{
	/// <summary>
	/// Runs the host program as a player would: typed commands in, the screen and the log out.
	/// Each run gets the save folder given, so saves and settings can outlive a run.
	/// </summary>
	public static class HostRun
	{
		/// <summary>
		/// A new game on Medium without the tutorial, into the first room.
		/// </summary>
		public static readonly string[] NewGame = { "click NewGame", "click NewGameDialog/Tutorial", "click OK", "wait 3" };

		public static string[] NewGameThen(params string[] commands)
		{
			return NewGame.Concat(commands).ToArray();
		}

		/// <summary>
		/// What the last run of the command and everything after it printed.
		/// </summary>
		public static string After(string output, string command)
		{
			int at = output.LastIndexOf("> " + command);
			Assert.True(at >= 0, "no command " + command);
			return output.Substring(at);
		}

		/// <summary>
		/// What the first run of the command printed, up to the next run of the other.
		/// </summary>
		public static string Between(string output, string command, string next)
		{
			int from = output.IndexOf("> " + command);
			int to = from < 0 ? -1 : output.IndexOf("> " + next, from);
			Assert.True(from >= 0 && to > from, "no command " + command + " before " + next);
			return output.Substring(from, to - from);
		}

		/// <summary>
		/// The screens the "look" commands printed, in order.
		/// </summary>
		public static List<string> Looks(string output)
		{
			List<string> looks = new List<string>();
			foreach (string part in output.Replace("\r", "").Split("> look\n").Skip(1))
			{
				int end = part.IndexOf("\n> ");
				looks.Add(end < 0 ? part : part.Substring(0, end));
			}
			return looks;
		}

		/// <summary>
		/// The item text of a screen.
		/// </summary>
		public static string Text(string screen)
		{
			Match text = Regex.Match(screen, "ItemText\n    Text: \"([^\"]*)\"");
			Assert.True(text.Success, "no item text in " + screen);
			return text.Groups[1].Value;
		}

		public static string NewSaveDir()
		{
			string dir = Path.Combine(Path.GetTempPath(), "welrenix-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			return dir;
		}

		public static string Run(string saveDir, params string[] commands)
		{
			ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Welrenix.Host.dll") + "\"");
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.WorkingDirectory = AppContext.BaseDirectory;
			start.Environment["WELRENIX_SAVE_DIR"] = saveDir;
			using (Process host = Process.Start(start))
			{
				var error = host.StandardError.ReadToEndAsync();
				foreach (string command in commands)
				{
					host.StandardInput.WriteLine(command);
				}
				host.StandardInput.Close();
				string output = host.StandardOutput.ReadToEnd();
				host.WaitForExit();
				return output + error.Result;
			}
		}
	}
}
