// Stands in for the MoPub ad plugin's wrapper (MoPubUniversal): ads are always ready; a request
// is answered at once with its "received" event and a shown interstitial closes at once.
using System;
using UnityEngine;

public static class MoPubUniversal
{
	public static event Action InterstitialReceivedEvent;
	public static event Action InterstitialReceiveFailedEvent;
	public static event Action InterstitialClosedEvent;
	public static event Action InterstitialShowFailedEvent;
	public static event Action VideoInterstitialReceivedEvent;
	public static event Action VideoInterstitialReceiveFailedEvent;
	public static event Action VideoInterstitialClosedEvent;
	public static event Action VideoInterstitialShowFailedEvent;
	public static event Action<string> ConnectionAvailableStateEvent;

	// There is no ad network to connect to here.
	public static void Init()
	{
	}

	public static void RequestInterstitial(string adUnitId)
	{
		InterstitialReceivedEvent?.Invoke();
	}

	public static void RequestVideoInterstitial(string adUnitId)
	{
		VideoInterstitialReceivedEvent?.Invoke();
	}

	public static bool IsInterstitialReady(string adUnitId)
	{
		return true;
	}

	public static bool IsVideoInterstitialReady(string adUnitId)
	{
		return true;
	}

	public static void ShowInterstitial(string adUnitId)
	{
		Debug.Log("ad: interstitial " + adUnitId + " shown and closed");
		InterstitialClosedEvent?.Invoke();
	}
}
