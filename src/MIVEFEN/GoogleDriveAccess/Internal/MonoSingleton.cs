using UnityEngine;

namespace MIVEFEN.GoogleDriveAccess.Internal
{
	/// <summary>
	/// One component of type T per game. Instance returns the one in the scene, or creates a
	/// GameObject holding it, and runs Init on it once.
	/// </summary>
	public abstract class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		private static T instance;
		private bool initialized = false;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = Object.FindObjectOfType<T>();
					if (instance == null)
					{
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
				}

				if (!instance.initialized)
				{
					// Set first, so Instance used from inside Init does not run it again.
					instance.initialized = true;
					instance.Init();
				}

				return instance;
			}
		}

		/// <summary>
		/// The singleton keeps its state for the whole game, so it outlives scene loads.
		/// </summary>
		protected virtual void Init()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
