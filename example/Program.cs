// Starts the game in the host and reads typed commands from the standard input, one a line.
using System;
using System.IO;

namespace Example
{
	public static class Program
	{
		public static void Main(string[] args)
		{
			// The data folder comes from the first argument; without one, ".wordgame" in the user
			// profile is used.
			string dataFolder = args.Length > 0 ? args[0] : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".wordgame");
			Console.WriteLine("Word game, data in " + dataFolder);
			// With WORDGAME_LOG set, each log message is echoed as its first line only, or up to
			// four lines when it mentions an Exception.
			if (Environment.GetEnvironmentVariable("WORDGAME_LOG") != null)
				UnityEngine.UnityHost.Log = text => Console.WriteLine("  log: " + string.Join("\n  ", text.Split('\n'), 0, text.Contains("Exception") ? Math.Min(4, text.Split('\n').Length) : 1));
			ExampleHost.Boot(dataFolder);
			// The first show prints the whole screen and sets the baseline that later answers
			// compare against.
			Console.WriteLine(ExampleHost.Execute("show"));
			Console.WriteLine(ExampleHost.Help);

			string line;
			// The loop stops at end of input, on quit, or once the game has called
			// Application.Quit.
			while ((line = Console.ReadLine()) != null)
			{
				Console.WriteLine("> " + line);
				Console.WriteLine(ExampleHost.Execute(line));
				if (line.Trim().ToLowerInvariant() == "quit" || UnityEngine.UnityHost.QuitCalled)
					break;
			}
			Services.ServicesStandIn.Stop();
		}
	}
}
