/*
 * Handles the watch-video button: when the video system is on and MoPub reports the interstitial
 * video unit ready, it shows an ad through AdColonyManager and logs the tap; otherwise it shows an
 * info popup. VideoWatched runs a set VideoWatchedAction once and clears it, or else credits
 * amount gold coins and refreshes the upper bar.
 */
using UnityEngine;
using System;

public class WatchVideo : MonoBehaviour, IClickable
{
	public static bool VideoSystemEnabled = true;
	public MenuController menuController;
	public static bool VideoLoaded;
	public static WatchVideo instance;
	public static Action VideoWatchedAction;

	void Awake ()
	{
		instance = this;
	}

	public float Clicked ()
	{
		if (VideoSystemEnabled)
		{
			if (MoPubUniversal.IsVideoInterstitialReady (AdManager._interstitialVideoAdUnitId))
			{
				AdColonyManager.ShowAd ();
				SwrveEventsController.SendEvent ("navigation.watch_video");
			}
			else
				menuController.popupController.ShowInfoPopup ("Video not available. \nCheck your internet connection \nor try again later.",null);
		}
		else
		menuController.popupController.ShowInfoPopup ("Coming soon.",null);
		
		return 0f;
	}

	public void VideoWatched (int amount)
	{
		if (VideoWatchedAction != null)
		{
			VideoWatchedAction ();
			// Cleared after one run, so the next watched video pays gold again unless a new action
			// is set.
			VideoWatchedAction = null;
		}
		else
		{
		VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(),amount);
		menuController.upperBarcontroller.UpdateStats();
		}
	}

}
