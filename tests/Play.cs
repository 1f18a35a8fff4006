// Test helper: a fresh game per test — new data folder, engine reset, scenes registered — and
// the start's own commands to drive it; the content server stand-in for the jobs that download.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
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

		/// <summary>The finger put down on an object at a height (a fraction of the screen), one frame.</summary>
		protected static void Press(GameObject go, float y) { Input.Point(go); Input.mousePosition = new Vector3(640f, y * Screen.height, 0f); Input.PointerDown(); Engine.Step(); }
		/// <summary>The finger lifted at a height, one frame.</summary>
		protected static void Release(float y) { Input.mousePosition = new Vector3(640f, y * Screen.height, 0f); Input.PointerUp(); Engine.Step(); Input.Point(null); }
		/// <summary>The largest change of a value over the next frames.</summary>
		protected static float MaxStep(Func<float> value, int frames) { float max = 0; for (int i = 0; i < frames; i++) { float v = value(); Engine.Step(); max = Math.Max(max, Math.Abs(value() - v)); } return max; }

		protected static string Served { get { var d = new DirectoryInfo(AppContext.BaseDirectory); while (!Directory.Exists(Path.Combine(d.FullName, "stubs", "server"))) d = d.Parent; return Path.Combine(d.FullName, "stubs", "server"); } }

		/// <summary>The content server stand-in on a free loopback port serving a folder, GAME_SERVER pointing at it.</summary>
		protected sealed class Server : IDisposable
		{
			readonly Process p;
			public Server(string dir)
			{
				var l = new TcpListener(IPAddress.Loopback, 0);
				l.Start();
				int port = ((IPEndPoint)l.LocalEndpoint).Port;
				l.Stop();
				p = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " --bind 127.0.0.1 --directory " + dir)
					{ RedirectStandardOutput = true, RedirectStandardError = true });
				for (int i = 0; i < 100; i++)
					try { using (new TcpClient("127.0.0.1", port)) break; } catch (SocketException) { Thread.Sleep(30); }
				Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
			}
			public void Dispose() { Environment.SetEnvironmentVariable("GAME_SERVER", null); p.Kill(); p.WaitForExit(); }
		}
	}
}
