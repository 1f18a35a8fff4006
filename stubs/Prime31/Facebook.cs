// Stands in for Prime31's Facebook plugin (FacebookCombo, FacebookAndroid): app events are
// printed as "analytics: ..." lines; the share dialog is only reported (no Facebook here, and
// nothing in the game listens for its result).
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
