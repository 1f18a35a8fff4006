// The typed commands of the start, shared with the tests.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
	public static class Commands
	{
		/// <summary>
		/// Splits into at most four parts, so the last argument of "call" keeps its spaces: "call
		/// Shop Show a b" gives ARG "a b". An empty line has no p[0] and throws, as does a command
		/// missing its arguments.
		/// </summary>
		public static string Run(string line)
		{
			var p = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
			switch (p[0])
			{
				case "tap": return Tap(p[1]);
				case "call": return Call(p[1], p[2], p.Length > 3 ? p[3] : null);
				case "back": return Back();
				// Invariant culture, so "0.5" parses as half a second whatever the machine's
				// locale.
				case "wait": Engine.Run(float.Parse(p[1], CultureInfo.InvariantCulture)); return "waited " + p[1] + " s";
				case "show": return Show();
				case "prefs": return Prefs();
				default: return "unknown command: " + p[0];
			}
		}

		/// <summary>Finds an active object by name, or by path "Parent/Child"; "Name#N/Child" takes the
		/// N-th active object of that name (rows cloned from one prefab).</summary>
		public static GameObject Find(string name)
		{
			var parts = name.Split('/');
			// "Row#2/Label" gives hash 3, nth 2 and parts[0] "Row". A name that starts with '#'
			// (hash 0) or has no number after it is searched whole, with nth 1.
			int nth, hash = parts[0].LastIndexOf('#');
			if (hash > 0 && int.TryParse(parts[0].Substring(hash + 1), out nth)) parts[0] = parts[0].Substring(0, hash); else nth = 1;
			// Iterates over a copy of the object list.
			foreach (var go in Engine.AllObjects.ToList())
			{
				if (!go.activeInHierarchy || go.name != parts[0]) continue;
				if (parts.Length == 1) { if (--nth == 0) return go; continue; }
				var t = go.transform.Find(string.Join("/", parts.Skip(1)));
				// Only candidates whose child path exists and is active count toward nth.
				if (t != null && t.gameObject.activeInHierarchy && --nth == 0) return t.gameObject;
			}
			throw new ArgumentException("no active object named " + name);
		}

		/// <summary>Pointer down on the object for one frame, then up: OnMouseDown/OnMouseUp, and the Clicker's raycast hits it.</summary>
		public static string Tap(string name)
		{
			var go = Find(name);
			// Adds a BoxCollider when the object has no collider, so the pointer has something to
			// hit.
			if (go.GetComponent<Collider>() == null) go.AddComponent<BoxCollider>();
			Input.Point(go);
			Input.PointerDown();
			// Down and up fall in separate frames, so each is seen in its own frame.
			Engine.Step();
			Input.PointerUp();
			Engine.Step();
			Input.Point(null);
			// Runs 0.6 s of frames so the tap's effects play out before the next command.
			Engine.Run(0.6f);
			return "tapped " + name;
		}

		/// <summary>What a scene's button event does: SendMessage to the object.</summary>
		public static string Call(string name, string method, string arg)
		{
			var go = Find(name);
			if (arg == null) go.SendMessage(method);
			else
			{
				int i;
				// An argument that parses as an int is sent as an int, so "3" reaches an int
				// parameter; anything else is sent as a string.
				if (int.TryParse(arg, out i)) go.SendMessage(method, i); else go.SendMessage(method, arg);
			}
			Engine.Run(0.6f);
			return "called " + name + "." + method + (arg == null ? "" : "(" + arg + ")");
		}

		public static string Back()
		{
			Input.PressKey(KeyCode.Escape);
			Engine.Step();
			Engine.Run(0.6f);
			return "back";
		}

		public static string Show()
		{
			var sb = new StringBuilder("scene " + SceneManager.GetActiveScene().name);
			foreach (var go in Engine.AllObjects.ToList())
			{
				if (!go.activeInHierarchy) continue;
				var tm = go.GetComponent<TextMesh>();
				if (tm != null && !string.IsNullOrEmpty(tm.text)) sb.Append("\n  " + Path(go) + ": " + tm.text.Replace("\n", " / "));
			}
			return sb.ToString();
		}

		static string Path(GameObject go)
		{
			// Walks up to the root, e.g. "Menu/Shop/Price".
			return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
		}

		public static string Prefs()
		{
			return string.Join("\n", PlayerPrefs.All.Select(kv => "  " + kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture)));
		}
	}
}
