// Stands in for the AdColony rewarded-video plugin and its manager (AdColonyManager): the video
// is always ready and is watched to the end at once; the reward goes, as the plugin's reward
// callback does, to the game's WatchVideo.instance.VideoWatched(amount). The game is a separate
// assembly, so WatchVideo is looked up by name.
using System;
using UnityEngine;

public static class AdColonyManager
{
	// The reward of the video zone (set on the ad network's dashboard).
	public const int RewardAmount = 5;

	// There is no ad network to configure here.
	public static void Init()
	{
	}

	public static void ShowAd()
	{
		Debug.Log("ad: video shown, reward " + RewardAmount);
		var watchVideo = Type.GetType("WatchVideo, Game")?.GetField("instance")?.GetValue(null) as MonoBehaviour;
		if (watchVideo)
			watchVideo.SendMessage("VideoWatched", RewardAmount);
	}
}
