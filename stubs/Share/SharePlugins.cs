// Stands in for the small native plugins the game calls: SharePlugin (the system share sheet),
// RatingAndroid (opens the store's rating page), AdWordsPlugin (conversion tracking) and
// RemarketingManager (remarketing purchase events). Tracking is printed as "analytics: ..." lines.
using UnityEngine;

public static class SharePlugin
{
	public static void Share(string address, string subject, string message, string imagePath, bool isMail)
	{
		Debug.Log("share: " + (isMail ? "mail to " + address : "text") + " \"" + subject + "\" \"" + message + "\"");
	}
}

public static class RatingAndroid
{
	// Opens the app's page in the given shop; the result says whether it could be opened.
	public static bool Show(string shopType, string productId)
	{
		Debug.Log("rating: " + shopType + " store page " + productId);
		return true;
	}

	public static bool ShowWithManualLink(string link)
	{
		Application.OpenURL(link);
		return true;
	}
}

public static class AdWordsPlugin
{
	public static void ReportConversion(string conversionId, string label, string value, bool isRepeatable)
	{
		AnalyticsLine.Print("adwords_conversion", "id", conversionId, "label", label, "value", value, "repeatable", isRepeatable);
	}
}

public static class RemarketingManager
{
	public static void SendPurchaseEvent(string value)
	{
		AnalyticsLine.Print("remarketing_purchase", "value", value);
	}
}
