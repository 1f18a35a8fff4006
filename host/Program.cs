// The start: plays Unity's part for the game's scripts. It registers a builder per scene, loads
// the first scene (argument, default the NewLoader boot scene; --facebook beside it launches as
// from a Facebook post), runs frames and reads one command a line from standard input:
// tap OBJECT | call OBJECT METHOD [ARG] | back | wait SECONDS | show | prefs | quit.
using System;
using System.Linq;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.RegisterAll();
			var first = args.FirstOrDefault(a => a != "--facebook") ?? Scenes.Boot;
			// What a phone's launch from a Facebook post sets before the first scene loads.
			FacebookUnity.RunFromFaceBook = args.Contains("--facebook");
			Console.WriteLine("start: scene " + first);
			Engine.LoadSceneNow(first);
			Engine.Run(1f);
			string line;
			while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#")) continue;
				Console.WriteLine("> " + line);
				if (line == "quit") break;
				try { Console.WriteLine(Commands.Run(line)); }
				catch (Exception e) { Console.WriteLine("error: " + e.Message); }
			}
			PlayerPrefs.Save();
			return 0;
		}
	}
}
