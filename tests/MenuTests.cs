// Menu3.0: start, Back, popups, tutorial, rater, sound and quit, through the scene builder and
// the start's commands.
using System;
using System.IO;
using MIVEFEN.Rater.Example;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class MenuTests : Play
	{
		/// <summary>
		/// xUnit builds a new instance for each test, so statics from earlier tests are reset here:
		/// the loader and tutorial flags, tutorial page, Back action, click lock, session counters
		/// and ShowFPB.
		/// </summary>
		public MenuTests()
		{
			MenuController.RunFromLoader = false;
			MenuController.IsTutorial = false;
			MenuController.tutorialPage = 0;
			FacebookUnity.RunFromFaceBook = false;
			Global.BackAction = null;
			Clicker.lockTime = 0f;
			SessionInfo.Session = SessionInfo.GameCounter = SessionInfo.GameBalance = SessionInfo.WonInARow = 0;
			ShopController.ShowFPB = false;
			PlayerPrefs.SetInt("GetStarterPack", 1);
		}

		static void Prefs(params object[] kv)
		{
			// Arguments come as pairs of a string key and an int value; an odd count or other
			// types throw.
			for (int i = 0; i < kv.Length; i += 2) PlayerPrefs.SetInt((string)kv[i], (int)kv[i + 1]);
		}

		/// <summary>
		/// GameObject.Find returns only active objects, so this also answers whether the object is
		/// shown.
		/// </summary>
		static bool Active(string name) { return GameObject.Find(name) != null; }

		[Fact]
		public void MenuStartPaysOneLevelUpAndShowsTheBar()
		{
			// PlayerLevel 3 with no LvlShowPopup saved: one level-up is paid on load, giving 5
			// gold and 500 silver, and LvlShowPopup ends at 2.
			Prefs("TutorialDone", 1, "PlayerLevel", 3);
			Load(Host.Scenes.Menu);
			var show = Show();
			Assert.Contains("Menu/UpperBar/Gold: 5", show);
			Assert.Contains("Menu/UpperBar/Silver: 500", show);
			Assert.Contains("Menu/UpperBar/Level: 3", show);
			Assert.Contains("LevelUp/SilverReward: x500", show);
			Assert.Equal(2, Global.LvlShowPopup);
			Assert.Equal(100, PlayerPrefs.GetInt("Achievement28Progress"));
			Assert.False(MenuController.IsTutorial);
			// CheckIt moves the weapon focus to 2 and opens a pane, so Back is shown.
			Run("call LevelUp CheckIt");
			Run("wait 1");
			Assert.Equal(2, WeaponController.IDFocus);
			Assert.True(Active("BackButton"));
			// The next level's reward is a boost: paid and shown.
			Load(Host.Scenes.Menu);
			Assert.True(Active("BoostRewardObj"));
			Assert.Equal(3, Global.GetBoostAmount(BoostEnum.INFINITE_BULLETS));
		}

		[Fact]
		public void MenuAfterBootOpensTheDailyRewardWhenOneIsDue()
		{
			Prefs("TutorialDone", 1);
			// The menu opens the due daily reward and then clears RunFromLoader, so it is used
			// once.
			MenuController.RunFromLoader = true;
			Load(Host.Scenes.Menu);
			Assert.True(Active("BackButton"));
			Assert.True(DailyRewardController.CanGetDailyReward());
			Assert.False(MenuController.RunFromLoader);
		}

		[Fact]
		public void BackClosesTheLevelUpThenTogglesTheExitPopup()
		{
			Prefs("TutorialDone", 1, "PlayerLevel", 2);
			Load(Host.Scenes.Menu);
			// The first Back closes the level-up and leaves no Back action; later Backs toggle the
			// exit popup.
			Run("back");
			Assert.DoesNotContain("LevelUp", Show());
			Assert.Null(Global.BackAction);
			Run("back");
			Assert.True(PopupController.instance.ExitPopup.activeSelf);
			Run("back");
			Assert.False(PopupController.instance.ExitPopup.activeSelf);
		}

		[Fact]
		public void EachPaneOpensAndBackClosesIt()
		{
			Prefs("TutorialDone", 1);
			Load(Host.Scenes.Menu);
			// Each Show method opens a pane that swaps the options button for Back; 1.5 seconds
			// covers the transition each way.
			foreach (var pane in new[] { "ShowShop", "ShowShopBank", "ShowSlotPane", "ShowDailyRewards", "ShowDailyTask", "ShowGalleryPane", "ShowWeaponPane", "ShowMercenaryPane", "ShowMissionPopup", "ShowMissionArmory" })
			{
				Run("call Menu " + pane);
				Run("wait 1.5");
				Assert.True(Active("BackButton"), pane);
				Assert.False(Active("OptionsButton"), pane);
				Run("back");
				Run("wait 1.5");
				Assert.True(Active("OptionsButton"), pane);
			}
		}

		[Fact]
		public void BankScrollBarScrollsToWhereItIsTapped()
		{
			Prefs("TutorialDone", 1);
			Load(Host.Scenes.Menu);
			Run("call Menu ShowShopBank");
			Run("wait 1.5");
			var track = Host.Commands.Find("ScrollBar").transform.position;
			// The taps land 4 units right, then 4 left, of the track's position.
			Input.mousePosition = new Vector3(track.x + 4f, track.y, 0f);
			Run("tap ScrollBar");
			// Right of the track scrolls to -2, which puts SILVER2 at local x 500; left returns to
			// 0 and moves the handle 4 to the left.
			Assert.Equal(-2f, BankItemsController.instance.actualPosition);
			Assert.Equal(0f, Host.Commands.Find("SILVER2").transform.localPosition.x - 500f);
			Input.mousePosition = new Vector3(track.x - 4f, track.y, 0f);
			Run("tap ScrollBar");
			Assert.Equal(0f, BankItemsController.instance.actualPosition);
			Assert.Equal(-4f, Host.Commands.Find("Handle").transform.position.x - track.x);
		}

		[Fact]
		public void BuyPopupButtonsRunTheirActionOnceAndHide()
		{
			Prefs("TutorialDone", 1);
			Load(Host.Scenes.Menu);
			int yes = 0, no = 0;
			PopupController.instance.ShowBuyItemGoldPopup(25, () => yes++, () => no++);
			Assert.Contains("BuyGold/Amount: 25", Show());
			Run("call Popups Button1");
			// A second Button1 after the popup has closed does not run yes again.
			Run("call Popups Button1");
			Assert.Equal(1, yes);
			Assert.Equal(0, no);
			Assert.DoesNotContain("BuyGold", Show());
			PopupController.instance.ShowBuyItemNoEnoughtNormalPopup(900, () => yes++, () => no++, "You don't have enough silver!");
			// The not-enough-silver popup for 900 sets the bank focus to 6; Back then closes it
			// without running no.
			Assert.Equal(6, BankItemsController.BankFocus);
			Run("back");
			Assert.DoesNotContain("BuySilver", Show());
			Assert.Equal(0, no);
		}

		[Fact]
		public void SuggestionPopupRunsItsActionOrClosesOnBack()
		{
			Prefs("TutorialDone", 1);
			Load(Host.Scenes.Menu);
			int checks = 0;
			PopupController.instance.ShowSuggestionPopup(new Sprite { name = "Rifle" }, () => checks++);
			Run("call Popups CheckItSuggestionPopup");
			Assert.Equal(1, checks);
			Assert.False(PopupController.instance.SuggestionPopup.activeSelf);
			// A null sprite is accepted; Back closes this popup without running its action, so
			// checks stays 1.
			PopupController.instance.ShowSuggestionPopup(null, () => checks++);
			Run("back");
			Assert.False(PopupController.instance.SuggestionPopup.activeSelf);
			Assert.Equal(1, checks);
		}

		[Fact]
		public void RaterShowsAfterTwoWinsAndLaterWaitsASession()
		{
			Prefs("TutorialDone", 1);
			// Session 1, two games and one win in a row make the rater show on menu load, offering
			// 100 gold.
			SessionInfo.Session = 1;
			SessionInfo.GameCounter = 2;
			SessionInfo.WonInARow = 1;
			StandartAppRaterNew.Instance.Init();
			Load(Host.Scenes.Menu);
			Assert.Contains("AppRater/Main/Gold: 100x", Show());
			Run("tap Later");
			Assert.DoesNotContain("AppRater", Show());
			// Later is counted once and blocks the show_apprater_2 placement.
			Assert.Equal(1, PlayerPrefs.GetInt("AppRaterLaterCount"));
			Assert.False(StandartAppRaterNew.Instance.CanShow("show_apprater_2"));

			// The next launch: no rater before a win; after one the armory asks, and Rate opens the
			// store page, from which the return closes the prompt and opens the armory.
			Engine.Reset();
			// The reset keeps the prefs; session 2 with no win in a row shows no rater on load.
			SessionInfo.Session = 2;
			SessionInfo.WonInARow = 0;
			StandartAppRaterNew.Instance.Init();
			Load(Host.Scenes.Menu);
			Assert.DoesNotContain("AppRater", Show());
			SessionInfo.WonInARow = 1;
			Run("call Menu ShowMissionArmory");
			Run("tap Rate");
			Run("wait 1.5");
			Assert.DoesNotContain("AppRater", Show());
			// Back is shown because the armory opened after the prompt closed.
			Assert.True(Active("BackButton"));
		}

		[Fact]
		public void RaterFiveStarsOpensTheStoreAndPaysTheGift()
		{
			Prefs("TutorialDone", 1);
			Load(Host.Scenes.Menu);
			PopupController.instance.ShowAppRater();
			Run("call AppRater MainStars");
			Assert.Contains(Application.OpenedUrls, u => u.StartsWith("market://"));
			var show = Show();
			Assert.Contains("Menu/UpperBar/Gold: 100", show);
			Assert.Contains("AppRater/Claim/Silver: 100x", show);
			Run("call AppRater Claim");
			Assert.DoesNotContain("AppRater/Claim", Show());
			// AppRaterAnswered is set, and the placement can no longer show.
			Assert.Equal(1, PlayerPrefs.GetInt("AppRaterAnswered"));
			Assert.False(StandartAppRaterNew.Instance.CanShow("show_apprater_2"));
		}

		[Fact]
		public void ThanksButtonMarksRatedAndShowsInfo()
		{
			Prefs("TutorialDone", 1);
			Load(Host.Scenes.Menu);
			PopupController.instance.ShowAppRater();
			bool closed = false;
			// OnCloseApprater is static; it is replaced here to see whether confirming the thanks
			// runs it.
			StandartAppRaterNew.OnCloseApprater = () => closed = true;
			Run("tap Thanks");
			Assert.Contains("Info/Desc: Thanks for rate.", Show());
			Run("call Popups Button1");
			Assert.True(closed);
			Assert.True(PopupController.instance.RateGame);
			Assert.DoesNotContain("Info/Desc", Show());
		}

		[Fact]
		public void BootIntoTheMenuTutorialKeepsTheStarterGun()
		{
			// Kill switch off: the tutorial starts in the menu.
			PlayerPrefs.SetString("tutorial", "False");
			// Both the saved switch and the static are off, so the boot leads into the menu
			// tutorial; the static is set back to true at the end because it outlives this test.
			KillSwitchManager.tutorial = false;
			Load(Host.Scenes.Boot, 4f);
			// CloseLoader after the 4-second boot goes into the menu, where the tutorial opens on
			// page 0.
			Run("call NewLoader CloseLoader");
			Run("wait 2");
			Assert.StartsWith("scene Menu3.0", Show());
			Assert.True(GunData.GunIsBought(1));
			Assert.Equal(1, GunData.GetPrimaryWeapon());
			Assert.True(MenuController.IsTutorial);
			Assert.True(Active("TutorialPage0"));
			// Back during the tutorial shows the exit popup.
			Run("back");
			Assert.True(PopupController.instance.ExitPopup.activeSelf);
			KillSwitchManager.tutorial = true;
		}

		[Fact]
		public void MenuTutorialPagesFollowTheTapsAndSendTheirEvents()
		{
			// TutorialStart without TutorialDone, with IsTutorial set, opens the menu on tutorial
			// page 0.
			Prefs("TutorialStart", 1);
			MenuController.IsTutorial = true;
			WeaponController.IDFocus = 1;
			Load(Host.Scenes.Menu);
			Assert.True(Active("TutorialPage0"));
			var log = new StringWriter();
			var old = Console.Out;
			Console.SetOut(log);
			try
			{
				Run("tap WeaponsButton");
				Run("wait 1");
				Assert.True(Active("TutorialPage2") && !Active("TutorialPage0"));
				Run("tap Weapons/RightBook/UnlockButton");
				Assert.True(Active("TutorialPage4"));
				// Button2 closes the buy popup before the mission popup opens.
				Run("call Popups Button2");
				Run("call Menu ShowMissionPopup");
				Run("wait 1.5");
				Assert.True(Active("TutorialPage12"));
				Run("call Menu ShowMissionArmory");
				Run("wait 1.5");
				Assert.True(Active("TutorialPage13") && !Active("TutorialPage12"));
			}
			finally { Console.SetOut(old); }
			var events = log.ToString();
			// Each tutorial step logs its event with the tutorial.menu. prefix.
			foreach (var e in new[] { "open_gun_menu_tap", "buy_gun_tap", "select_mission_tap", "select_mission_confirm_tap" })
				Assert.Contains("analytics: tutorial.menu." + e, events);
		}

		[Fact]
		public void TutorialBegunInAnEarlierRunStartsClean()
		{
			// A tutorial begun on an earlier run and not finished: the menu takes back gun 1 and
			// sets level 1 before starting it again.
			Prefs("TutorialStart", 1, "Gun1IsBought", 1, "PlayerLevel", 4);
			Load(Host.Scenes.Menu);
			Assert.False(GunData.GunIsBought(1));
			Assert.Equal(1, Global.Lvl);
			Assert.Equal(1, PlayerPrefs.GetInt("TutorialStart"));
			Assert.True(MenuController.IsTutorial);
		}

		[Fact]
		public void SoundAndMusicTogglesReachTheAudioSources()
		{
			Prefs("TutorialDone", 1);
			Load(Host.Scenes.Menu);
			var music = GameObject.Find("Music").GetComponent<AudioSource>();
			var sounds = GameObject.Find("Sounds").GetComponent<AudioSource>();
			// The defaults are 0.8 for music and 0.5 for sounds.
			Assert.Equal(0.8f, music.volume);
			Assert.Equal(0.5f, sounds.volume);
			Run("call Menu ShowOptionsPane");
			Run("call Options ToggleMusic");
			Run("call Options ToggleSound");
			Assert.Equal(0f, music.volume);
			Assert.Equal(0f, sounds.volume);
			// The prefs command lists the saved prefs, where MusicVolume is now 0.
			Assert.Contains("MusicVolume = 0", Run("prefs"));
			Run("call Options ToggleSound");
			Assert.Equal(0.5f, sounds.volume);
			Run("back");
			Assert.False(MenuController.instance.OptionsController.activeSelf);
			// After a reset the saved volume is read back, so the music stays off.
			Engine.Reset();
			Load(Host.Scenes.Menu);
			Assert.Equal(0f, GameObject.Find("Music").GetComponent<AudioSource>().volume);
		}

		[Fact]
		public void QuitFromTheExitPopupEndsTheProgram()
		{
			Prefs("TutorialDone", 1, "GetStarterPack", 1);  // a showing starter gift takes the first Back
			Load(Host.Scenes.Menu);
			Run("back");
			Run("tap Quit");
			// Quit on the exit popup asks the engine to end the program.
			Assert.True(Engine.QuitRequested);
		}
	}
}
