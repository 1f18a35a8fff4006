/*
 * ScriptableObject asset with one counter trigger and one show trigger by default, plus mock
 * interstitial settings and example options.
 */
using UnityEngine;

public class ExampleSettings : ScriptableObject
{
	public string[] counterTriggers = new string[]{"counter_ingame_1"};
	public string[] showTriggers = new string[]{"trigger_ingame_1"};

	// mock
	public float mockInterstitialReceiveDelay = 0;
	/// <summary>
	/// This is the mock result for receiving an interstitial.
	/// </summary>
	public bool mockInterstitialReceiveResult = true;

	// example
	public bool usesCustomPrefs = false;
	public string mockLocale;
}
