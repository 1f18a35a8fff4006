// Stand-in for Unity's built-in components and assets: renderers, text meshes, colliders, the
// camera, audio (plays nothing), animation, and blank art placeholders (Sprite, Texture,
// Material, Font, AudioClip, Shader); WWW does a real HTTP GET, sent to the setting GAME_SERVER
// when it is given (keeping host and path).
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Every texture here is 1 by 1; Unity reports the image's real pixel size.
	/// </summary>
	public class Texture : Object { public int width = 1, height = 1; }
	public class Texture2D : Texture { }
	public class Sprite : Object
	{
		public Texture2D texture = new Texture2D();
	}
	public class Shader : Object
	{
		public static void WarmupAllShaders() { }
	}
	public class ShaderVariantCollection : Object { public void WarmUp() { } }
	public class Material : Object
	{
		public Color color = Color.white;
		public void SetColor(string property, Color value) { if (property == "_Color") color = value; }
	}
	public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
	public class Font : Object { public void RequestCharactersInTexture(string characters, int size, FontStyle style) { } }
	public class AudioClip : Object { public float length; }
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one, center; }

	public class Renderer : Component
	{
		public bool enabled = true;
		Material mat;
		public Material material { get { return mat ?? (mat = new Material()); } set { mat = value; } }
		/// <summary>
		/// This is a box at the transform, sized by its lossy scale, not the mesh or sprite extent
		/// Unity gives.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
		/// <summary>
		/// Any enabled renderer on an active object counts as visible here, while Unity needs some
		/// camera to see it.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
	}
	public class MeshRenderer : Renderer { }
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (var go in Engine.AllObjects)
					if (go.activeInHierarchy && go.tag == "MainCamera")
					{
						var c = go.GetComponent<Camera>();
						if (c != null && c.enabled) return c;
					}
				return null;
			}
		}
		/// <summary>
		/// No projection is applied: the ray starts at the screen point and runs along world
		/// forward, and ScreenToWorldPoint returns the point unchanged, unlike Unity's camera.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Vector3 ScreenToViewportPoint(Vector3 p) { return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z); }
	}

	public class AudioListener : Behaviour { public static float volume = 1; }
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public void Play() { }
		public void Stop() { }
	}

	public class Animation : Behaviour
	{
		public bool Play() { return true; }
		public bool Play(string name) { return true; }
		public void Stop() { }
	}

	/// <summary>A real HTTP GET. With GAME_SERVER set (e.g. http://127.0.0.1:8765) the request goes
	/// there as SERVER/host/path; without it, to the URL itself.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly Task task;
		byte[] data;
		string err;
		public readonly string url;
		// Requests still on their way; while any is, frames take real time (Engine.Step).
		internal static int inFlight;

		public WWW(string url)
		{
			this.url = url;
			System.Threading.Interlocked.Increment(ref inFlight);
			task = Fetch(Route(url));
		}

		public static string Route(string url)
		{
			var server = Environment.GetEnvironmentVariable("GAME_SERVER");
			Uri uri;
			if (string.IsNullOrEmpty(server) || !Uri.TryCreate(url, UriKind.Absolute, out uri)) return url;
			return server.TrimEnd('/') + "/" + uri.Host + uri.PathAndQuery;
		}

		async Task Fetch(string target)
		{
			try
			{
				using (var r = await client.GetAsync(target).ConfigureAwait(false))
				{
					var body = await r.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					if (r.IsSuccessStatusCode) data = body;
					else err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.GetBaseException().Message; }
			finally { System.Threading.Interlocked.Decrement(ref inFlight); }
		}

		public bool isDone { get { return task.IsCompleted; } }
		public string error { get { return isDone ? err : null; } }
		public byte[] bytes { get { return isDone && data != null ? data : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public int bytesDownloaded { get { return bytes.Length; } }
		/// <summary>
		/// Progress is only 0 or 1 here; Unity also reports the fraction downloaded.
		/// </summary>
		public float progress { get { return isDone ? 1 : 0; } }
		public void Dispose() { }
	}
}

namespace TMPro
{
	/// <summary>Stand-in for TextMesh Pro's UI text.</summary>
	public class TextMeshProUGUI : UnityEngine.Behaviour
	{
		public string text = "";
		public UnityEngine.Color color = UnityEngine.Color.white;
	}
}
