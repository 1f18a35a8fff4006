// What a scene file holds in Unity, done in code: objects, their components and the inspector
// fields the scripts read. Null inspector references of engine types get blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static class Kit
	{
		public static GameObject Obj(string name, GameObject parent = null, bool active = true)
		{
			var go = new GameObject(name);
			if (parent != null) go.transform.SetParent(parent.transform, false);
			if (!active) go.SetActive(false);
			return go;
		}

		/// <summary>An object with a component, its inspector fields filled with blanks.</summary>
		public static T Add<T>(string name, GameObject parent = null, bool active = true, int arrays = 0) where T : Component
		{
			return Wire(Obj(name, parent, active).AddComponent<T>(), arrays);
		}

		/// <summary>A text object (TextMesh) under a parent.</summary>
		public static TextMesh Text(string name, GameObject parent, string text = "")
		{
			var t = Obj(name, parent).AddComponent<TextMesh>();
			t.text = text;
			return t;
		}

		public static T Prefab<T>(string name, GameObject parent = null, int arrays = 0) where T : Component
		{
			var c = Add<T>(name, parent, true, arrays);
			Engine.MakePrefab(c.gameObject);
			return c;
		}

		static readonly Type[] art = { typeof(Sprite), typeof(Material), typeof(AudioClip), typeof(Font), typeof(Texture), typeof(Texture2D), typeof(Shader), typeof(ShaderVariantCollection), typeof(TextAsset) };

		/// <summary>Fills the null inspector fields as the editor would: blanks for art, child
		/// objects for GameObject and engine components, arrays of the given length, "" for strings.</summary>
		public static T Wire<T>(T c, int arrays = 0) where T : Component
		{
			for (var type = c.GetType(); type != null && !IsEngine(type); type = type.BaseType)
				foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
					if (f.IsInitOnly || f.GetCustomAttribute<HideInInspector>() != null || f.GetValue(c) != null) continue;
					var ft = f.FieldType;
					if (ft == typeof(string)) f.SetValue(c, "");
					else if (ft.IsArray)
					{
						var et = ft.GetElementType();
						int n = Blank(et, c.gameObject, f.Name + 0) == null ? 0 : arrays;
						var arr = Array.CreateInstance(et, n);
						for (int i = 0; i < n; i++) arr.SetValue(Blank(et, c.gameObject, f.Name + i), i);
						f.SetValue(c, arr);
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
					else { var b = Blank(ft, c.gameObject, f.Name); if (b != null) f.SetValue(c, b); }
				}
			return c;
		}

		static bool IsEngine(Type t) { return t.Namespace == "UnityEngine" || t.Namespace == "TMPro"; }

		static object Blank(Type t, GameObject owner, string name)
		{
			if (art.Contains(t)) { var a = (UnityEngine.Object)Activator.CreateInstance(t == typeof(Texture) ? typeof(Texture2D) : t, t == typeof(TextAsset) ? new object[] { "" } : null); a.name = name; return a; }
			if (t == typeof(GameObject)) return Obj(name, owner);
			if (t == typeof(Transform)) return Obj(name, owner).transform;
			if (IsEngine(t) && typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
				return Obj(name, owner).AddComponent(t == typeof(Renderer) ? typeof(MeshRenderer) : t == typeof(Collider) ? typeof(BoxCollider) : t);
			return null;
		}
	}
}
