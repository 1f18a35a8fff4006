// Stands in for Prime31's Facebook plugin (FacebookCombo, FacebookManager, FacebookAndroid): app
// events are printed as "analytics: ..." lines; the share dialog is reported and completes on the
// next frame with a post (no Facebook here), raising FacebookManager.dialogCompletedWithUrlEvent
// from the plugin's kept manager object as the plugin does.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class FacebookCombo
	{
		public static void logEvent(string eventName, Dictionary<string, object> parameters)
		{
			AnalyticsLine.Print(eventName, parameters);
		}

		public static void showFacebookShareDialog(Dictionary<string, object> parameters)
		{
			object link;
			parameters.TryGetValue("link", out link);
			Debug.Log("facebook: share dialog " + link);
			FacebookManager.DialogCompleted("fbconnect://success?post_id=1");
		}
	}

	public class FacebookManager : MonoBehaviour
	{
		public static event Action<string> dialogCompletedWithUrlEvent;
		static FacebookManager instance;

		internal static void DialogCompleted(string url)
		{
			if (instance == null)
			{
				var go = new GameObject("FacebookManager");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<FacebookManager>();
			}
			instance.StartCoroutine(Complete(url));
		}

		static IEnumerator Complete(string url)
		{
			yield return null;
			dialogCompletedWithUrlEvent?.Invoke(url);
		}
	}

	public static class FacebookAndroid
	{
		public static void logPurchaseEvent(double amount, string currency, Dictionary<string, object> parameters)
		{
			AnalyticsLine.Print("fb_mobile_purchase", "amount", amount, "currency", currency);
		}
	}
}
