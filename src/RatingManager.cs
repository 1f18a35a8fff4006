/*
 * TryShowing opens a rating prompt at most once per session. It marks the session and zeroes the
 * stored key before calling Show, which delegates to RatingAndroid.
 */
using UnityEngine;
public static class RatingManager
{
# region mamtS

	const string prefsKey = "Rate";
	static string shopType = "AND";
	static string samsungProductID = string.Empty;
	static string manualMarketLink = "http://www.wp.pl";
	public static bool hasPlayedAGame = false;
	static bool hasLaunchedEnoughTimes = false;
	public static bool hasRatedThisSession = false;
	
#endregion
	public static void Init()
	{
		InitPlugin();
	}
	public static bool TryShowing() {
		if(hasLaunchedEnoughTimes && !hasRatedThisSession){
			hasRatedThisSession = true;
			PlayerPrefs.SetInt(prefsKey,0);
			return Show();
		}
		return false;
	}
	static void InitPlugin()
	{
	}
	public static bool Show() {
        bool result = false;
        // A non-empty manual link takes precedence over the store-specific prompt.
        if (string.IsNullOrEmpty(manualMarketLink))  result = RatingAndroid.Show(shopType, samsungProductID);
        else result = RatingAndroid.ShowWithManualLink(manualMarketLink);
        return result;

	}
}
