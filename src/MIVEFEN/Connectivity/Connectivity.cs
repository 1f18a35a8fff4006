using UnityEngine;

namespace MIVEFEN.Connectivity
{
	/// <summary>
	/// Network state as the device reports it.
	/// </summary>
	public class Connectivity
	{
		private static readonly Connectivity instance = new Connectivity();

		public static Connectivity Instance
		{
			get
			{
				return instance;
			}
		}

		/// <summary>
		/// True on Wi-Fi or a carrier network.
		/// </summary>
		public bool IsInternetConnected()
		{
			return Application.internetReachability != NetworkReachability.NotReachable;
		}
	}
}
