// One builder per scene the game loads: each creates the scene's objects with the project's
// components and wires the inspector fields the scripts read.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		public const string Boot = "NewLoader";

		public static void RegisterAll()
		{
			RegisterBoot();
			RegisterMenu();
			RegisterMission();
		}

		static partial void RegisterBoot();
		static partial void RegisterMenu();
		static partial void RegisterMission();

		/// <summary>What every scene has: the main camera and the tap dispatcher.</summary>
		static GameObject Camera()
		{
			var cam = Kit.Obj("Main Camera");
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			return cam;
		}
	}
}
