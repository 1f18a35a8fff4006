// Stands in for the maker's ad layer (MIVEFEN.Ads.Base.AdManagerBase<T>): one ad manager object,
// found or created on first use and kept across scenes. Ads are always ready once Init ran; a
// shown ad finishes on the next frame (after the caller subscribed) with its dismissed or reward
// event.
using System;
using System.Collections;
using UnityEngine;

namespace MIVEFEN.Ads.Base
{
	public abstract class AdManagerBase<T> : MonoBehaviour where T : AdManagerBase<T>
	{
		static T instance;

		// Typed as the base: the game's AdManager has static members named like these (Init).
		public static AdManagerBase<T> Instance
		{
			get
			{
				if (instance == null)
					instance = FindObjectOfType<T>();
				if (instance == null)
				{
					var go = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(go);
					instance = go.AddComponent<T>();
				}
				return instance;
			}
		}

		public static event Action InterstitialDismissedEvent;
		public static event Action RewardedVideoReceivedRewardEvent;

		bool initialised;
		bool sceneLoaded;
		bool loaderFinished;

		public void Init()
		{
			initialised = true;
		}

		public void MarkSceneLoaded()
		{
			sceneLoaded = true;
		}

		public void MarkLoaderFinished()
		{
			loaderFinished = true;
		}

		public bool IsReady()
		{
			return initialised;
		}

		// The entry interstitial belongs to the boot: after the scene loaded, before the loader finished.
		public bool CanShowEntryInterstitial()
		{
			return initialised && sceneLoaded && !loaderFinished;
		}

		public bool TryShowEntryInterstitial()
		{
			if (!CanShowEntryInterstitial())
				return false;
			StartCoroutine(Finish("entry interstitial", () => InterstitialDismissedEvent?.Invoke()));
			return true;
		}

		public bool IsRewardedVideoReady()
		{
			return true;
		}

		public void ShowRewardedVideo()
		{
			StartCoroutine(Finish("rewarded video", () => RewardedVideoReceivedRewardEvent?.Invoke()));
		}

		IEnumerator Finish(string ad, Action done)
		{
			Debug.Log("ad: " + ad + " shown");
			yield return null;
			done();
		}
	}
}
