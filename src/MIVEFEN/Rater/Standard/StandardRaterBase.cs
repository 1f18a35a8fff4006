using System;
using System.Collections;
using UnityEngine;
using MIVEFEN.Rater.Controller;
using MIVEFEN.Rater.Example;

namespace MIVEFEN.Rater.Standard
{
	/// <summary>
	/// Rate-the-app prompt. CanShow(placement) is true when all hold:
	/// Init has run; the player has not answered yet (rated in the store or sent feedback);
	/// the placement is one of the config's; the prompt has not been shown this launch;
	/// fewer than MaxLater "later" answers, and SessionsAfterLater launches since the last one;
	/// session, games, balance and wins in a row reach the config minimums;
	/// the game has a window to show.
	/// Rules come from AppRaterController (defaults, or the config downloaded at Init).
	/// Answers are kept in PlayerPrefs.
	/// </summary>
	public abstract class StandardRaterBase<T> : MonoBehaviour where T : StandardRaterBase<T>
	{
		private const string DefaultConfigUrl = "https://content.example/apprater/RaterConfig.txt";

		private static T instance;

		public static T Instance
		{
			get
			{
				if (instance == null)
				{
					instance = UnityEngine.Object.FindObjectOfType<T>();
					if (instance == null)
					{
						instance = new GameObject(typeof(T).Name).AddComponent<T>();
					}
					// The prompt state and the config download outlive scene loads.
					DontDestroyOnLoad(instance.gameObject);
				}
				return instance;
			}
		}

		private Func<int> session;
		private Func<int> games;
		private Func<int> balance;
		private Func<int> wonInRow;
		private Func<bool> canShowWindow;
		private Action showWindow;
		private Action<string, string> analyticsAction;
		private string configUrlOverride;
		private bool configRequested = false;
		private bool shownThisSession = false;

		/// <summary>
		/// Uses the library's SessionInfo counters. The library has no window of its own, so with
		/// this Init the prompt cannot show until a game passes its window.
		/// </summary>
		public virtual void Init()
		{
			Init(
				() => { return SessionInfo.Session; },
				() => { return SessionInfo.GameCounter; },
				() => { return SessionInfo.GameBalance; },
				() => { return SessionInfo.WonInARow; },
				() => { return false; },
				null);
		}

		/// <summary>
		/// The first Init also fetches the config (override URL when set).
		/// </summary>
		public void Init(Func<int> session, Func<int> games, Func<int> balance, Func<int> wonInRow, Func<bool> canShowWindow, Action showWindow)
		{
			this.session = session;
			this.games = games;
			this.balance = balance;
			this.wonInRow = wonInRow;
			this.canShowWindow = canShowWindow;
			this.showWindow = showWindow;

			if (!configRequested)
			{
				configRequested = true;
				StartCoroutine(LoadConfig(string.IsNullOrEmpty(configUrlOverride) ? DefaultConfigUrl : configUrlOverride));
			}
		}

		public void SetConfigUrlOverride(string url)
		{
			configUrlOverride = url;
		}

		/// <summary>
		/// Receives (category, action): ("high", "impression") when shown, ("high", "action") on
		/// rating, ("low", "action") on feedback.
		/// </summary>
		public void SetAnalyticsAction(Action<string, string> action)
		{
			analyticsAction = action;
		}

		private IEnumerator LoadConfig(string url)
		{
			var www = new WWW(url);
			while (!www.isDone)
			{
				yield return null;
			}

			// Without a config the defaults stay.
			if (string.IsNullOrEmpty(www.error) && !string.IsNullOrEmpty(www.text))
			{
				AppRaterController.ApplyConfig(www.text);
			}
		}

		public bool CanShow(string placement)
		{
			if (session == null || shownThisSession || PlayerPrefs.GetInt(AppRaterController.AnsweredKey, 0) != 0)
			{
				return false;
			}

			var config = AppRaterController.Config;
			if (config.Placements == null || Array.IndexOf(config.Placements, placement) < 0)
			{
				return false;
			}

			int laterCount = PlayerPrefs.GetInt(AppRaterController.LaterCountKey, 0);
			if (laterCount >= config.MaxLater)
			{
				return false;
			}
			if (laterCount > 0 && session() < PlayerPrefs.GetInt(AppRaterController.LaterSessionKey, 0) + config.SessionsAfterLater)
			{
				return false;
			}

			return session() >= config.SesionCounter
				&& games() >= config.GameCounter
				&& balance() >= config.MinimumGameBalance
				&& wonInRow() >= config.MinimumWinInRow
				&& canShowWindow();
		}

		/// <summary>
		/// Shows the game's window when CanShow allows it; at most once per launch.
		/// </summary>
		public void Show(string placement)
		{
			if (!CanShow(placement))
			{
				return;
			}

			shownThisSession = true;
			Report("high", "impression");
			showWindow();
		}

		/// <summary>
		/// The player rates: opens the store page and never asks again.
		/// </summary>
		public void HighAction()
		{
			PlayerPrefs.SetInt(AppRaterController.AnsweredKey, 1);
			PlayerPrefs.Save();
			Report("high", "action");
			Application.OpenURL(AppRaterController.Config.StoreUrl);
		}

		/// <summary>
		/// The player answers in the low dialog (feedback or thanks): never asks again.
		/// </summary>
		public void LowAction()
		{
			PlayerPrefs.SetInt(AppRaterController.AnsweredKey, 2);
			PlayerPrefs.Save();
			Report("low", "action");
		}

		/// <summary>
		/// "Later": counts the answer and waits SessionsAfterLater launches.
		/// </summary>
		public void NoAction()
		{
			PlayerPrefs.SetInt(AppRaterController.LaterCountKey, PlayerPrefs.GetInt(AppRaterController.LaterCountKey, 0) + 1);
			PlayerPrefs.SetInt(AppRaterController.LaterSessionKey, session != null ? session() : 0);
			PlayerPrefs.Save();
		}

		private void Report(string category, string action)
		{
			if (analyticsAction != null)
			{
				analyticsAction(category, action);
			}
		}
	}
}
