// Stands in for Prime31's Twitter plugin (TwitterCombo, TwitterManager, Utils): the login
// dialog signs in at once and a status update of a signed-in user is posted at once, each
// raising the TwitterManager event the plugin raises.
using System;
using UnityEngine;

namespace Prime31
{
	public static class TwitterManager
	{
		public static event Action<string> loginSucceededEvent;
		public static event Action<string> loginFailedEvent;
		public static event Action<object> requestDidFinishEvent;
		public static event Action<string> requestDidFailEvent;
		public static event Action<bool> tweetSheetCompletedEvent;

		internal static void LoginSucceeded(string username) { loginSucceededEvent?.Invoke(username); }
		internal static void RequestDidFinish(object result) { requestDidFinishEvent?.Invoke(result); }
		internal static void RequestDidFail(string error) { requestDidFailEvent?.Invoke(error); }
	}

	public static class TwitterCombo
	{
		static bool loggedIn;

		// There is no Twitter app to register the keys with here.
		public static void init(string consumerKey, string consumerSecret)
		{
		}

		public static bool isLoggedIn()
		{
			return loggedIn;
		}

		public static void showLoginDialog()
		{
			loggedIn = true;
			TwitterManager.LoginSucceeded("player");
		}

		public static void postStatusUpdate(string status)
		{
			if (!loggedIn)
			{
				TwitterManager.RequestDidFail("not logged in");
				return;
			}
			Debug.Log("twitter: status update \"" + status + "\"");
			TwitterManager.RequestDidFinish(status);
		}
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj);
		}
	}
}
