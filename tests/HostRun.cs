using System;
using System.Diagnostics;
using System.IO;

namespace WELRENIX.Tests
{
	/// <summary>
	/// Runs the host program as a player would: typed commands in, the screen and the log out.
	/// Each run gets the save folder given, so saves and settings can outlive a run.
	/// </summary>
	public static class HostRun
	{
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
