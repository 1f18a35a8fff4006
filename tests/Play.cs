// Test helper: a fresh game per test — new data folder, engine reset, scenes registered — and
// the start's own commands to drive it.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public abstract class Play
	{
		protected Play()
		{
			var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
			Environment.SetEnvironmentVariable("GAME_SERVER", null);
			Engine.Reset();
			Host.Scenes.RegisterAll();
			// The tables as a new process reads them (an earlier test may have downloaded others).
			foreach (var t in typeof(GunData).Assembly.GetTypes())
				t.GetMethod("ForcedInitialize", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null)?.Invoke(null, null);
			typeof(GunData).GetField("Init", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
		}

		protected static void Load(string scene, float seconds = 1f) { Engine.LoadSceneNow(scene); Engine.Run(seconds); }
		protected static string Run(string command) { return Host.Commands.Run(command); }
		protected static string Show() { return Host.Commands.Show(); }
	}
}
