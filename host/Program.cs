// The start: plays Unity's part for the game's scripts. It registers a builder per scene, loads
// the first scene (argument, default the NewLoader boot scene), runs frames and reads one command
// a line from standard input: tap OBJECT | call OBJECT METHOD [ARG] | back | wait SECONDS | show |
// prefs | quit.
using System;
using UnityEngine;

namespace Host
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			Scenes.RegisterAll();
			var first = args.Length > 0 ? args[0] : Scenes.Boot;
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
