using System;
using System.IO;

namespace WELRENIX.Host
{
	/// <summary>
	/// Reads the player's commands, one a line, from standard input or from the file given
	/// as the first argument, and hands them to a session.
	/// </summary>
	public static class Program
	{
		public static int Main(string[] args)
		{
			TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
			Session session = new Session(Environment.GetEnvironmentVariable("WELRENIX_SAVE_DIR"));
			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (!session.Execute(line))
				{
					break;
				}
			}
			return 0;
		}
	}
}
