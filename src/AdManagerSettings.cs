/*
 * ScriptableObject asset that holds the counter trigger and show trigger name lists, mock
 * interstitial delay and result values, and example preference and locale options.
 */
using UnityEngine;

public class AdManagerSettings : ScriptableObject
{
	/// <summary>
	/// These are default trigger names; a settings asset can override them.
	/// </summary>
	public string[] counterTriggers = new string[]{"fuel_used", "gameplay_enter", "gameplay_exit"};
	public string[] showTriggers = new string[]{"game_enter", "game_exit", "rawr", "trigger_ingame_1"};

	// mock
	public float mockInterstitialReceiveDelay = 0;
	public bool mockInterstitialReceiveResult = true;

	// example
	public bool usesCustomPrefs = false;
	public string mockLocale;
}
