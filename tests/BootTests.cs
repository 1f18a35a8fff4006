// Boot, content downloads, ads and notifications: the boot scenes as the start
// loads them, the content server stand-in where a job downloads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using ABTest.Encryptor;
using MIVEFEN.Ads.Example;
using MIVEFEN.GoogleDriveAccess;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Each test calls Launch first, which puts back the static state a new process would have,
	/// because these statics survive Engine.Reset and earlier tests.
	/// </summary>
	public class BootTests : Play
	{
		/// <summary>
		/// Flags for the non-public static members reached by reflection below.
		/// </summary>
		const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static;

		/// <summary>What a new process starts with: switches not fetched, no tutorial flag, readers unread.</summary>
		static void Launch()
		{
			// isReady is not public, so it is cleared through reflection.
			typeof(KillSwitchManager).GetField("isReady", Hidden).SetValue(null, false);
			KillSwitchManager.count = 0;
			MenuController.IsTutorial = false;
			MenuController.RunFromLoader = false;
			FacebookUnity.RunFromFaceBook = false;
		}

		static string Capture(Action a)
		{
			// The old writer is restored in finally, so a failing action cannot leave Console.Out
			// on the buffer. The analytics, ad and billing lines asserted below are read from this
			// text.
			var old = Console.Out;
			var w = new StringWriter();
			Console.SetOut(w);
			try { a(); } finally { Console.SetOut(old); }
			return w.ToString();
		}

		/// <summary>The scenes loaded while the action runs.</summary>
		static List<string> Loads(Action a)
		{
			var names = new List<string>();
			Action<Scene, LoadSceneMode> rec = (s, m) => names.Add(s.name);
			SceneManager.sceneLoaded += rec;
			// Unsubscribing in finally stops the recorder from collecting loads in later tests.
			try { a(); } finally { SceneManager.sceneLoaded -= rec; }
			return names;
		}

		/// <summary>A returning player's boot (today's daily reward taken), through to the menu.</summary>
		static void ToMenu()
		{
			// These flags send the boot down the returning-player path; a LastTakenDailyReward of
			// today keeps the daily reward from being due.
			foreach (var k in new[] { "TutorialStart", "TutorialDone", "GameSession", "smigielko" }) PlayerPrefs.SetInt(k, 1);
			PlayerPrefs.SetString("LastTakenDailyReward", DateTime.Now.Date.ToString());
			Load(Host.Scenes.Boot, 5f);
			Assert.Equal(Host.Scenes.Menu, SceneManager.GetActiveScene().name);
		}

		static int Gold { get { return VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins"); } }

		[Fact]
		public void BootFirstRunBuysGun1AsksPrivacyThenTutorialNextRunMenu()
		{
			Launch();
			// After 0.2 seconds the loader still shows its loading text; four more seconds bring
			// up the privacy window.
			Load(Host.Scenes.Boot, 0.2f);
			Assert.Contains("NewLoader/Loading: Loading", Show());
			Engine.Run(4f);
			Assert.Contains("NewLoader/PrivacyPolicy/Window/Text", Show());
			// A first run leaves the session counter at 1, marks the tutorial started, and buys
			// and equips gun 1 as the starter.
			Assert.Equal(1, PlayerPrefs.GetInt("SesionCounter"));
			Assert.Equal(1, PlayerPrefs.GetInt("TutorialStart"));
			Assert.True(GunData.GunIsBought(1));
			Assert.Equal(1, GunData.GetPrimaryWeapon());

			List<string> loads = null;
			// Loads runs inside Capture, so one call yields both the log and the scene names.
			var log = Capture(() => loads = Loads(() => Run("call NewLoader CloseLoader")));
			Assert.Contains("analytics: ok_privacy_policy", log);
			Assert.Contains("ad: entry interstitial shown", log);
			// Closing the privacy window on a first run goes into the game through LoadGame rather
			// than into the menu.
			Assert.Equal("LoadGame", loads[0]);
			Assert.Equal(1, PlayerPrefs.GetInt("GameSession"));

			// Engine.Reset ends the run while PlayerPrefs stay, so the second boot finds
			// SesionCounter at 1 and raises it to 2.
			Engine.Reset();
			Launch();
			loads = Loads(() => Load(Host.Scenes.Boot, 5f));
			Assert.Equal(new[] { "NewLoader", "Menu3.0" }, loads);
			Assert.Equal(2, PlayerPrefs.GetInt("SesionCounter"));
			Assert.Equal(1, PlayerPrefs.GetInt("TutorialDone"));
		}

		[Fact]
		public void LegacyBootPrivacyPopupEntryAdMenuAndTapjoyCurrency()
		{
			Launch();
			// Leftover is set so the test can see the legacy loader remove it before the menu
			// opens.
			PlayerPrefs.SetInt("Leftover", 1);
			// Seven earned Tapjoy currency is pending; it arrives as gold once the privacy popup
			// has closed.
			TapjoyUnity.Tapjoy.EarnedCurrency = 7;
			Load("Loader", 5f);
			Assert.False(PlayerPrefs.HasKey("Leftover"));
			Assert.Equal("Menu3.0", SceneManager.GetActiveScene().name);
			Assert.Contains("PrivacyPolicy/Text", Show());
			int gold = Gold;

			// One second after closing lets the entry ad open and close.
			var log = Capture(() => { Run("call PrivacyPolicy Close"); Engine.Run(1f); });
			Assert.Contains("analytics: appStart.ad_show", log);
			Assert.Contains("analytics: appStart.ad_closed", log);
			// Host.Commands.Find throws ArgumentException for an object that is gone, so this
			// shows the Loader object was removed.
			Assert.Throws<ArgumentException>(() => Host.Commands.Find("Loader"));
			Assert.Equal(gold + 7, Gold);
			Assert.Contains("You've just erned 7 Gold.", Show());
		}

		[Fact]
		public void LaunchRoutingIntroElseFakeAfterFacebook()
		{
			Launch();
			Load("QuickLoader", 0.2f);
			Assert.Equal("Intro_level1", SceneManager.GetActiveScene().name);

			// Main is run with an empty standard input; the --facebook argument sends QuickLoader
			// to Fake instead of the intro.
			Console.SetIn(new StringReader(""));
			Host.Program.Main(new[] { "QuickLoader", "--facebook" });
			Assert.Equal("Fake", SceneManager.GetActiveScene().name);
		}

		static void SaveSwitches()
		{
			// The saved values are the opposite of those put in the statics below, so each assert
			// shows which source was applied.
			PlayerPrefs.SetString("tutorial", "False");
			PlayerPrefs.SetInt("starterGift", 2);
			PlayerPrefs.SetInt("privacyPolicy", 0);
			PlayerPrefs.Save();
			KillSwitchManager.tutorial = true;
			KillSwitchManager.starterGift = 0;
			KillSwitchManager.privacyPolicy = 1;
		}

		[Fact]
		public void KillSwitchesSavedOnesOfflineServedOnesAppliedAndSaved()
		{
			Launch();
			SaveSwitches();
			// With no server reachable, the boot applies the saved switches.
			Load(Host.Scenes.Boot);
			Assert.False(KillSwitchManager.tutorial);
			Assert.Equal(2, KillSwitchManager.starterGift);
			Assert.Equal(0, KillSwitchManager.privacyPolicy);

			Engine.Reset();
			Launch();
			// Served is the directory of canned responses; with it running, the served switches
			// win and are written back to the prefs.
			using (new Server(Served)) Load(Host.Scenes.Boot);
			Assert.True(KillSwitchManager.tutorial);
			Assert.Equal(1, KillSwitchManager.privacyPolicy);
			Assert.Equal("True", PlayerPrefs.GetString("tutorial"));
			Assert.Equal(0, PlayerPrefs.GetInt("starterGift"));
			Assert.Equal(1, PlayerPrefs.GetInt("privacyPolicy"));
		}

		[Fact]
		public void SilentServerTimesOutToTheSavedKillSwitches()
		{
			Launch();
			SaveSwitches();
			// Port 0 lets the system pick a free port; nothing reads or answers connections on it,
			// so the boot's request never gets a response.
			var silent = new TcpListener(IPAddress.Loopback, 0);
			silent.Start();
			Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + ((IPEndPoint)silent.LocalEndpoint).Port);
			// 3.5 seconds is run before the asserts; the finally stops the listener and clears
			// GAME_SERVER so later tests do not point at a closed port.
			try { Load(Host.Scenes.Boot, 3.5f); }
			finally { silent.Stop(); Environment.SetEnvironmentVariable("GAME_SERVER", null); }
			Assert.False(KillSwitchManager.tutorial);
			Assert.Equal(2, KillSwitchManager.starterGift);
			Assert.Equal(0, KillSwitchManager.privacyPolicy);
		}

		[Fact]
		public void NewerMilestoneDownloadsTheTablesAKeyedOneStoredEncryptedReadersReload()
		{
			Launch();
			// The served remote config gives GUNS a content URL of this milestone, a name and a key.
			var dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
			foreach (var f in Directory.GetFiles(Served, "*", SearchOption.AllDirectories))
			{
				var to = Path.Combine(dir, Path.GetRelativePath(Served, f));
				Directory.CreateDirectory(Path.GetDirectoryName(to));
				File.Copy(f, to);
			}
			// The replaced user_resources entry points GUNS at the served GUNS.txt with content
			// version 2, a stored name of GUNS_enc and a key.
			File.WriteAllText(Path.Combine(dir, "swrve.example", "api", "1", "user_resources"), "{\"GUNS\": {\"ContentVersion\": \"2\", \"Name\": \"GUNS_enc\", \"PublicKey\": \"k3y\", " +
				"\"ContentUrl\": \"http://cdn.example/shooter-3x0v3/balance/and/config/GUNS.txt\"}}");
			// A table the server lacks keeps the old milestone, so the next launch downloads again.
			var iaps = Path.Combine(dir, "cdn.example", "shooter-3x0v3", "balance", "and", "config", "IAPS.txt");
			// With IAPS.txt moved aside one table fails to download, so the first launch keeps
			// milestone 1.
			File.Move(iaps, iaps + ".off");
			using (new Server(dir)) Load("Loader", 4f);
			Assert.Equal(1, Global.ContentMileStoneVersion);
			// Restoring the file lets the next launch fetch every table and reach milestone 2.
			File.Move(iaps + ".off", iaps);
			Engine.Reset();
			Launch();
			using (new Server(dir)) Load("Loader", 4f);
			Assert.Equal(2, Global.ContentMileStoneVersion);
			Assert.Equal("MISSIONS", PlayerPrefs.GetString("MISSIONSname"));
			// MISSIONS has no key and is stored as plain text under its own name.
			Assert.StartsWith("MISSION\t", File.ReadAllText(Path.Combine(Application.persistentDataPath, "MISSIONS.txt")));
			Assert.Equal("GUNS_enc", PlayerPrefs.GetString("GUNSname"));
			string plain;
			// GUNS is stored as GUNS_enc in encrypted form and decrypts with the served key to the
			// new table.
			Assert.True(DESEncryption.TryDecrypt(File.ReadAllText(Path.Combine(Application.persistentDataPath, "GUNS_enc.txt")), "k3y", out plain));
			Assert.Contains("Pistol v2", plain);
			Assert.Equal("Pistol v2", GunData.GetGunName(1));
		}

		[Fact]
		public void ForcedVersionBlocksTheLaunchWithTheUpdatePopup()
		{
			Launch();
			PlayerPrefs.SetInt("TutorialDone", 1);
			// A forced version of 2 makes the loader show the update popup instead of going on.
			PlayerPrefs.SetFloat("ForcedAplicationVersion", 2f);
			Load("Loader", 3f);
			Assert.Contains("Popups/Info/Desc: New version of the game is available.", Show());
			Run("call Popups Button1");
			Assert.Contains("market://details?id=com.syrivex.and.zombie_shooter", Application.OpenedUrls);
			// Two more seconds pass and Loader is still the active scene, so the launch stays
			// blocked.
			Engine.Run(2f);
			Assert.Equal("Loader", SceneManager.GetActiveScene().name);
		}

		[Fact]
		public void BootReadsTheShopNamesTable()
		{
			Launch();
			// Clearing ShopData's Initialized flag makes the boot read the table again.
			typeof(ShopData).GetField("Initialized", Hidden).SetValue(null, false);
			Load(Host.Scenes.Boot, 2f);
			Assert.Equal("Grenade\nPack S", ShopData.GetItemsNames(0));
			var rows = File.ReadAllLines(Path.Combine(Resources.Root, "Data", "SHOP.txt"));
			// The expected gold name is taken from the file itself: row 17, third tab-separated
			// column.
			Assert.Equal(rows[17].Split('\t')[2], ShopData.GetGoldNames(0));

			// Next launch: a downloaded table in the cache, ending with a newline, is read.
			var cached = TSVManager.ExternalTSVPath + "SHOP.txt";
			Directory.CreateDirectory(Path.GetDirectoryName(cached));
			// The renamed item shows that the cached copy won; the trailing newline checks that a
			// final empty line is handled.
			File.WriteAllText(cached, string.Join("\n", rows).Replace("Grenade", "Flashbang") + "\n");
			Engine.Reset();
			Launch();
			typeof(ShopData).GetField("Initialized", Hidden).SetValue(null, false);
			Load(Host.Scenes.Boot, 2f);
			Assert.Equal("Flashbang\nPack S", ShopData.GetItemsNames(0));
		}

		[Fact]
		public void DeepLinksOpenAPaneGiftCurrencyAndStartPurchases()
		{
			Launch();
			ToMenu();
			int gold = Gold;
			// A single link opens the slots pane and gifts 7 gold and 300 silver at once.
			var log = Capture(() => Run("call DeepLinks RunAction swrve://?goto=slot_pane&gift_currency_hard=7&gift_currency_soft=300"));
			Assert.Contains("analytics: navigation.slots", log);
			Assert.Equal(gold + 7, Gold);
			// 4800 less the 300 gift means the menu held 4500 silver before the link.
			Assert.Equal(4800, VirtualCurrencyController.VirtualCurrencyBalance("NormalCoins"));
			Assert.Contains("Menu/UpperBar/Gold: " + (gold + 7), Show());
			Run("call DeepLinks RunAction swrve://?goto=options_pane");
			Assert.True(MenuController.instance.OptionsController.activeSelf);

			// A purchase the billing does not pay leaves DeepLinkController.Hard at 0.
			log = Capture(() => DeepLinkController.RunAction("swrve://?purchase_iap=gold_pack_1&currency_hard=3"));
			Assert.Contains("billing: purchase gold_pack_1 not paid", log);
			Assert.Equal(0, DeepLinkController.Hard);

			// 999 gold is more than is held, so the link logs its own no_currency_event and gold
			// stays where the gift left it.
			log = Capture(() => DeepLinkController.RunAction("swrve://?purchase_item=Grnd&item_amount=3&item_X=0&currency_hard=999&no_currency_event=deeplink.no_gold"));
			Assert.Contains("analytics: deeplink.no_gold", log);
			Assert.Equal(gold + 7, Gold);
		}

		[Fact]
		public void InstantVideoPromoAndWatchVideoForGold()
		{
			Launch();
			ToMenu();
			// The connection is reported available and the promo is moved to x 50 before it is
			// allowed to show.
			Run("call InstantVideo ConnectionAvailableState true");
			Host.Commands.Find("InstantVideoPromo").transform.position = new Vector3(50f, 0f, 0f);
			InstantVideo.CanShowPromo(true);
			Engine.Run(1.5f);
			var promo = Host.Commands.Find("InstantVideoPromo/InstantVideo");
			Assert.Equal(100f, promo.transform.localPosition.x, 1);
			Assert.True(promo.GetComponentInChildren<ShineAdColony>().started);

			var log = Capture(() => Run("call InstantVideo PlayVideo"));
			Assert.Contains("ad: rewarded video shown", log);
			// After the video the promo sits at local x -100 and canShow is false, so the Show and
			// Hide that follow leave it there.
			Assert.Equal(-100f, promo.transform.localPosition.x, 1);
			Assert.False(InstantVideo.instance.canShow);
			InstantVideo.instance.Show();
			Engine.Run(1.5f);
			InstantVideo.instance.Hide(false);
			Engine.Run(1.5f);
			Assert.Equal(-100f, promo.transform.localPosition.x, 1);

			int gold = Gold;
			log = Capture(() => Run("tap WatchVideo"));
			Assert.Contains("analytics: navigation.watch_video", log);
			// Watching a video from the menu pays 5 gold, shown at once on the upper bar.
			Assert.Equal(gold + 5, Gold);
			Assert.Contains("Menu/UpperBar/Gold: " + (gold + 5), Show());
		}

		[Fact]
		public void LegacyBootSchedulesFourWeeklyNotifications()
		{
			Launch();
			// Calls records each Android plugin call as a string of the method and its arguments;
			// clearing it makes index 0 the first call of this boot.
			AndroidJavaClass.Calls.Clear();
			Load("Loader", 1f);
			const string plugin = "com.tb.notification.NotificationUnityPlugin.";
			Assert.Equal(plugin + "_init()", AndroidJavaClass.Calls[0]);
			var plan = AndroidJavaClass.Calls.Where(c => c.StartsWith(plugin + "_scheduleRepeatingNotification")).ToList();
			Assert.Equal(4, plan.Count);
			var days = new[] { DayOfWeek.Friday, DayOfWeek.Saturday, DayOfWeek.Sunday, DayOfWeek.Wednesday };
			for (int i = 0; i < 4; i++)
			{
				// The text between the parentheses is split on ", " into the id, the first fire
				// time in Unix milliseconds, and the repeat interval.
				var a = plan[i].Substring(plan[i].IndexOf('(') + 1).TrimEnd(')').Split(new[] { ", " }, StringSplitOptions.None);
				var fire = DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(a[1])).LocalDateTime;
				Assert.Equal(i.ToString(), a[0]);
				Assert.Equal(days[i], fire.DayOfWeek);
				Assert.Equal(17, fire.Hour);
				// Each first firing falls at 17:00 on its weekday and lies more than four hours
				// ahead.
				Assert.True(fire > DateTime.Now.AddHours(4));
				// 604800000 ms is 7 × 24 × 3600 × 1000, one week.
				Assert.Equal("604800000", a[2]);
			}
		}
	}
}
