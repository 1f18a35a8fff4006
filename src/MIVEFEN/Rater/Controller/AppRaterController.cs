using System.Text.Json;
using UnityEngine;
using MIVEFEN.Rater.Example;

namespace MIVEFEN.Rater.Controller
{
	/// <summary>
	/// Rater rules, rewards and feedback address. The defaults apply until a config download
	/// replaces them; a config names only the keys it changes, e.g.
	/// {"Placements":["show_apprater_2"],"GameCounter":3,"RateRewardHard":50}.
	/// </summary>
	public class RaterConfig
	{
		/// <summary>
		/// Places where the prompt may appear.
		/// </summary>
		public string[] Placements = { "show_apprater_2", "show_apprater_3" };
		/// <summary>
		/// Minimum launch count.
		/// </summary>
		public int SesionCounter = 1;
		/// <summary>
		/// Minimum games finished this launch.
		/// </summary>
		public int GameCounter = 2;
		public int MinimumGameBalance = 0;
		/// <summary>
		/// 1 asks right after a win only.
		/// </summary>
		public int MinimumWinInRow = 1;
		/// <summary>
		/// After this many "later" answers the prompt never comes back.
		/// </summary>
		public int MaxLater = 3;
		/// <summary>
		/// A "later" answer waits this many launches.
		/// </summary>
		public int SessionsAfterLater = 1;
		public string StoreUrl = "market://details?id=com.syrivex.and.zombie_shooter";
		public int RateRewardHard = 100;
		public int RateRewardSoft = 100;
		public string RaterFeedbackMail = "feedback@content.example";
	}

	public static class AppRaterController
	{
		// PlayerPrefs keys of the rater state.
		internal const string AnsweredKey = "AppRaterAnswered"; // 0 not yet, 1 rated in the store, 2 gave feedback
		internal const string LaterCountKey = "AppRaterLaterCount";
		internal const string LaterSessionKey = "AppRaterLaterSession";

		private static readonly JsonSerializerOptions Options = new JsonSerializerOptions { IncludeFields = true, PropertyNameCaseInsensitive = true };

		internal static RaterConfig Config = new RaterConfig();

		public static int RateRewardHard
		{
			get { return Config.RateRewardHard; }
		}

		public static int RateRewardSoft
		{
			get { return Config.RateRewardSoft; }
		}

		public static string RaterFeedbackMail
		{
			get { return Config.RaterFeedbackMail; }
		}

		/// <summary>
		/// Text that is not a config object leaves the current rules as they are.
		/// </summary>
		internal static bool ApplyConfig(string json)
		{
			try
			{
				var config = JsonSerializer.Deserialize<RaterConfig>(json, Options);
				if (config == null)
				{
					return false;
				}
				Config = config;
				return true;
			}
			catch (JsonException)
			{
				return false;
			}
		}

		public static string GetDebugString()
		{
			return "[AppRater] placements " + string.Join(",", Config.Placements ?? new string[0])
				+ "; needs session>=" + Config.SesionCounter + " games>=" + Config.GameCounter
				+ " balance>=" + Config.MinimumGameBalance + " wonInRow>=" + Config.MinimumWinInRow
				+ "; later " + PlayerPrefs.GetInt(LaterCountKey, 0) + "/" + Config.MaxLater
				+ " (session " + PlayerPrefs.GetInt(LaterSessionKey, 0) + " +" + Config.SessionsAfterLater + ")"
				+ "; answered " + PlayerPrefs.GetInt(AnsweredKey, 0)
				+ "; now session " + SessionInfo.Session + " games " + SessionInfo.GameCounter
				+ " balance " + SessionInfo.GameBalance + " wonInRow " + SessionInfo.WonInARow
				+ "; rewards " + Config.RateRewardHard + "/" + Config.RateRewardSoft;
		}
	}
}
