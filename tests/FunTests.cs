// Menu3.0: slot machine, daily login reward, daily kill tasks, gallery.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class FunTests : Play
	{
		/// <summary>
		/// Written as DateTime.ToString of a midnight date, the same form BootTests uses when it
		/// stores today.
		/// </summary>
		static readonly string Yesterday = DateTime.Now.Date.AddDays(-1).ToString();

		static void Menu(int gold = 0, bool fromLoader = false)
		{
			PlayerPrefs.SetInt("TutorialDone", 1);
			// Gold is credited only when positive, so a call to Menu() adds none.
			if (gold > 0) VirtualCurrencyController.CreditVirtualCurrency("GoldCoins", gold);
			Clicker.lockTime = 0;
			MenuController.RunFromLoader = fromLoader;
			FacebookUnity.RunFromFaceBook = false;
			Load(Host.Scenes.Menu, 2f);
		}

		static T Get<T>(string name) where T : Component { return Host.Commands.Find(name).GetComponent<T>(); }
		/// <summary>
		/// Host.Commands.Find throws ArgumentException when the object is not found, which this
		/// reads as not active.
		/// </summary>
		static bool Active(string name) { try { Host.Commands.Find(name); return true; } catch (ArgumentException) { return false; } }
		static int Gold() { return VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins"); }
		static int Silver() { return VirtualCurrencyController.VirtualCurrencyBalance("NormalCoins"); }
		// Wheel 1 pays silver, gold, grenades or a medkit; its rows are 1..4 in the drum's order.
		static int Won() { return Silver() + Gold() + Global.Grenade + Global.Medkit; }
		/// <summary>
		/// drum.item is the zero-based landing index, while the rows start at 1.
		/// </summary>
		static int Prize(DrumController drum) { return SlotsData.GetSlotQUANTITY(drum.item + 1); }

		static DrumController OpenSlots(int gold = 0)
		{
			Menu(gold);
			Run("tap SlotButton");
			Run("wait 1");
			return Get<DrumController>("Wheel1/Drum");
		}

		[Fact]
		public void PaidSpinDebitsGoldAndCreditsThePrize()
		{
			var drum = OpenSlots(20);
			Assert.Contains("Wheel1/SpinButton/Price: Spin cost: 5", Show());
			Run("tap Wheel1/SpinButton");
			Run("wait 5");
			Assert.True(drum.CanSpin());
			// 20 gold less the 5 spin cost plus the prize, counted in whichever currency or item
			// it came as.
			Assert.Equal(20 - 5 + Prize(drum), Won());
			Assert.Contains("Menu/UpperBar/Gold: " + Gold(), Show());
			// A boost prize (row 12: 4 double cash) adds to the boosts held.
			Global.SetBoostAmount(BoostEnum.DOUBLE_CASH, 5);
			// GoToItem lands wheel 3's drum straight on row 12; the 5 boosts held plus its 4 gives
			// 9.
			Run("call Wheel3/Drum GoToItem 12");
			Run("wait 5");
			Assert.Equal(9, Global.GetBoostAmount(BoostEnum.DOUBLE_CASH));
		}

		[Fact]
		public void PaidSpinWithoutGoldOffersTheBankAndDoesNotSpin()
		{
			var drum = OpenSlots();
			Run("tap Wheel3/SpinButton");
			Run("wait 5");
			// Wheel 3's spin costs 15, more than the 0 gold held, so the bank offer shows that
			// price and no spin starts.
			Assert.Contains("BuyGold/Amount: 15", Show());
			Assert.Equal(0, Won());
			Assert.True(drum.CanSpin());
		}

		[Fact]
		public void FreeSpinOncePerDayPerWheel()
		{
			var drum = OpenSlots();
			Run("tap Wheel1/FreeSpinButton");
			Run("wait 5");
			Assert.Equal(Prize(drum), Won());
			// Wheel 1's free spin button goes away once used, and the slot button gets its new
			// icon.
			Assert.False(Active("Wheel1/FreeSpinButton"));
			Assert.True(SlotButton.ShowNewIco);

			// Reopening on the same day keeps wheel 1's free spin spent, while wheel 2 still has
			// its own.
			OpenSlots();
			Assert.False(Active("Wheel1/FreeSpinButton"));
			Assert.True(Active("Wheel2/FreeSpinButton"));

			// Drum1 holds wheel 1's last free spin date; moving it back a day makes the free spin
			// available again.
			PlayerPrefs.SetString("Drum1", Yesterday);
			OpenSlots();
			Assert.True(Active("Wheel1/FreeSpinButton"));

			Menu();  // a slot button with no new icon, as Start allows, opens the pane too
			Get<SlotButton>("SlotButton").NewIco = null;
			Run("tap SlotButton");
			Assert.True(Active("BackButton"));
		}

		[Fact]
		public void VideoSpinRunsAfterTheRewardedVideo()
		{
			var drum = OpenSlots();
			Run("call Wheel1/VideoSpinButton Clicked");
			Run("wait 5");
			Assert.True(drum.CanSpin());
			Assert.Equal(Prize(drum), Won());
			// Videos closed before their reward, clicked again, on this load and the next: one reward, one spin.
			Action closed = () => { Host.Commands.Find("Wheel1/VideoSpinButton").SendMessage("Clicked"); Engine.DestroyNow(AdManager.Instance.gameObject); };
			closed(); closed(); OpenSlots(); closed();
			var log = new System.IO.StringWriter(); var old = Console.Out; Console.SetOut(log);
			try { Run("call Wheel1/VideoSpinButton Clicked"); Run("wait 5"); } finally { Console.SetOut(old); }
			Assert.Single(log.ToString().Split('\n'), l => l.StartsWith("analytics: video_spin"));
		}

		[Fact]
		public void LoginStreakAdvancesDayToDayAndResetsAfterAGap()
		{
			// RewardNo 1 with both dates set to yesterday: logging in today continues the streak
			// to 2.
			PlayerPrefs.SetInt("RewardNo", 1);
			PlayerPrefs.SetString("LastLoginDailyReward", Yesterday);
			PlayerPrefs.SetString("LastTakenDailyReward", Yesterday);
			Menu(fromLoader: true);
			var pane = Get<DailyRewardController>("DailyReward");
			Assert.Equal(2, DailyRewardController.RewardNo);
			// Stars before today read 0.5 red, today's star 0.8, and later ones 0.45.
			Assert.Equal(0.5f, pane.Stars[1].color.r);
			Assert.Equal(0.8f, pane.Stars[2].color.r);
			Assert.Equal(0.45f, pane.Stars[3].color.r);
			Assert.Equal(Vector3.zero, pane.Book.transform.position);

			// A three-day gap restarts the streak at 0, so star 0 becomes today's.
			PlayerPrefs.SetString("LastLoginDailyReward", DateTime.Now.Date.AddDays(-3).ToString());
			Menu(fromLoader: true);
			Assert.Equal(0, DailyRewardController.RewardNo);
			Assert.Equal(0.8f, Get<DailyRewardController>("DailyReward").Stars[0].color.r);
		}

		[Fact]
		public void NextMissionTakesTheStreakDaysBonusOnce()
		{
			PlayerPrefs.SetString("LastLoginDailyReward", Yesterday);
			PlayerPrefs.SetString("LastTakenDailyReward", Yesterday);
			Menu(fromLoader: true);
			GameController.inGame = GameController.isPause = false;
			MissionData.MissionToRun = 1;
			MissionData.GameModeToRun = GameModeEnum.KillMode;
			Load(MissionData.GetMissionScene());
			// The day 2 streak bonus shows as XP x2 in the mission HUD.
			Assert.Equal("XP x2", Get<TextMesh>("HUD/Bonus/BonusText").text);
			Assert.Equal(DailyRewardEnum.Day2, GameController.instance.dailyReward);

			Menu(fromLoader: true);
			// On the second menu load the book stays off the origin, and the mission after it has
			// no bonus.
			Assert.NotEqual(Vector3.zero, Get<DailyRewardController>("DailyReward").Book.transform.position);
			Load(MissionData.GetMissionScene());
			Assert.False(Active("HUD/Bonus"));
		}

		[Fact]
		public void KillTaskShowsProgressAndPaysOnceADay()
		{
			// 150 kills completes task 1 and is half of task 2's count.
			Global.ZombieKilledToday = 150;
			Menu();
			Run("tap DailyTaskButton");
			var shown = Show();
			Assert.Contains("Task1/Button/Text: Reward", shown);
			Assert.Contains("Task2/Progress: 50%", shown);
			Run("call DailyTasks ButtonDailyTaskClicked 1");
			Assert.Equal(1000, Silver());
			Assert.True(Active("DailyTasks/Book/Task1/Check"));
			Run("call DailyTasks ButtonDailyTaskClicked 3");  // the share task's Go
			Assert.True(Active("DailyTasks/SharePopup"));

			Menu();
			Assert.False(Active("DailyTasks/Book/Task1/Button"));
			Assert.True(Active("DailyTasks/Book/Task1/Check"));

			// Moving LastClean back a day makes the next load reset the day's progress.
			PlayerPrefs.SetString("LastClean", Yesterday);
			Menu();
			Assert.Contains("Task1/Progress: 0%", Show());
		}

		/// <summary>
		/// Input is aimed at go, and each y is fed as a fraction of the screen height at x 640 with
		/// one engine step per sample. The first sample presses; after the release, two seconds let
		/// the list settle.
		/// </summary>
		static void Pointer(GameObject go, params float[] ys)
		{
			Input.Point(go);
			for (int i = 0; i < ys.Length; i++)
			{
				Input.mousePosition = new Vector3(640f, ys[i] * Screen.height, 0f);
				if (i == 0) Input.PointerDown();
				Engine.Step();
			}
			Input.PointerUp();
			Engine.Step();
			Input.Point(null);
			Engine.Run(2f);
		}

		[Fact]
		public void GalleryBuildsSwipesAndFocusesTheTappedPicture()
		{
			Menu();
			Run("call Menu ShowGalleryPane");
			var swipe = Get<GallerySwipe>("GalleryList");
			var picture = Get<SpriteRenderer>("Gallery/RightBook/Picture");
			// Sorting by id lines the items up with the Texture array's indexes.
			var items = swipe.GetComponentsInChildren<GalleryItem>().OrderBy(g => g.id).ToArray();
			Assert.Equal(6, items.Length);
			Assert.Same(swipe.Texture[0], picture.sprite);

			// A drag up by a fifth of the screen moves the list on by one picture.
			Pointer(swipe.gameObject, 0.5f, 0.6f, 0.7f);
			// 0.5 to 0.7 is a fifth of the screen: actualPosition goes from 0 to -1 and item 1
			// ends at local y 180.
			Assert.Equal(-1f, swipe.actualPosition);
			Assert.Equal(180f, items[1].transform.localPosition.y, 3);

			// A single sample makes a tap on item 3; the focused item grows to 0.45 scale while
			// the others stay at 0.4.
			Pointer(items[3].gameObject, 0.5f);
			Assert.Same(swipe.Texture[3], picture.sprite);
			Assert.Equal(0.45f, items[3].transform.localScale.x, 3);
			Assert.Equal(0.4f, items[0].transform.localScale.x, 3);

			// A flick glides, then settles on a picture; a finger laid on the list holds it still,
			// while it glides and while it settles.
			Press(swipe.gameObject, 0.5f);
			// A 0.02 upward flick glides on and settles at -3.
			Release(0.52f);
			Engine.Run(2f);
			Assert.Equal(-3f, swipe.actualPosition);
			Press(swipe.gameObject, 0.5f);
			Release(0.48f);
			Engine.Run(0.1f);
			Press(swipe.gameObject, 0.48f);
			// The largest per-step change over ten steps is 0: the held list does not move while
			// gliding.
			Assert.Equal(0f, MaxStep(() => swipe.actualPosition, 10));
			Release(0.48f);
			Press(swipe.gameObject, 0.48f);
			// Pressed again after a release, while settling, it still does not move.
			Assert.Equal(0f, MaxStep(() => swipe.actualPosition, 10));
			Release(0.48f);
			Engine.Run(2f);
			// Once released, it settles back on -3.
			Assert.Equal(-3f, swipe.actualPosition);
		}
	}
}
