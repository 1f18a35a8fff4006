// The loading screen, a mission run to its result screen, sharing and the Facebook
// relaunch summary; then the rules a run rests on (revive offer, exit as a loss, pause).
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests
{
	/// <summary>
	/// Drives whole missions through the command host inherited from Play and reads the outcome
	/// from shown TextMesh labels and static game counters. One test reaches its mission from the
	/// menu map and the loading screen; the others use Start, which writes the mission number and
	/// mode into MissionData before loading, because GetMissionScene reads them to pick the scene.
	/// Engine.Run advances game time so the game's own updates notice deaths, kills and timers. The
	/// constructor sets shared static flags so every test begins outside a mission, on easy
	/// difficulty.
	/// </summary>
	public class MissionTests : Play
	{
		/// <summary>
		/// Balances read straight from the currency controller, so a test can check that the amount
		/// on the results screen was really credited.
		/// </summary>
		static int Silver { get { return VirtualCurrencyController.VirtualCurrencyBalance("NormalCoins"); } }
		static int Gold { get { return VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins"); } }

		// Each run starts as the menu leaves it: the last mission was left through its results.
		public MissionTests()
		{
			GameController.inGame = false;
			MenuController.IsTutorial = false;
			MissionData.GameDifficultyToRun = GameDifficultyEnum.Easy;
		}

		// A mission scene loaded straight, as LoadGame leaves it once the player continued.
		static GameController Start(int mission, GameModeEnum mode)
		{
			MissionData.MissionToRun = mission;
			MissionData.GameModeToRun = mode;
			FacebookUnity.RunFromFaceBook = false;
			// Cleared before the load so a pause left by an earlier run cannot hold this one.
			GameController.isPause = false;
			Load(MissionData.GetMissionScene());
			return GameController.instance;
		}

		/// <summary>
		/// Find throws when no active object matches the path, as the boss test checks, so reading
		/// a label also proves it is shown.
		/// </summary>
		static string Text(string path) { return Host.Commands.Find(path).GetComponent<TextMesh>().text; }

		[Fact]
		public void BossMarkerShowsTheBossLoadingScreenLoadsTheMissionAndContinueUnpauses()
		{
			PlayerPrefs.SetInt("TutorialDone", 1);
			PlayerPrefs.SetInt("GetStarterPack", 1);
			GunData.SetPrimaryWeapon(1);
			Load(Host.Scenes.Menu);
			Run("tap Map/Mission8");
			Assert.Contains("MissionPopup/ConditionToWin: Kill the boss", Show());
			Assert.Contains("MissionPopup/NormalCoins: x1580", Show());
			Run("call MissionPopup Play");
			Run("wait 2");
			Run("call Armory PlayMission");
			Assert.Equal("BOSS FIGHT", Text("LoadingGame/Title"));
			Assert.True(Host.Commands.Find("LoadingGame/Boss0").activeSelf);
			// A tap before the continue button shows does not continue.
			Run("call LoadingGame CloseLoader");
			// Three seconds lets the mission scene load behind the loading screen; it stays paused
			// with no boss until back continues.
			Engine.Run(3f);
			Assert.Equal("Level_10_day", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
			Assert.True(GameController.isPause);
			Assert.Null(GameController.instance.BossToKill);
			Run("back");
			Assert.False(GameController.isPause);
			Assert.Contains("no active object", Record.Exception(() => Host.Commands.Find("LoadingGame")).Message);
			var boss = GameController.instance.BossToKill;
			Assert.Equal(BossData.GetBossHP(59), boss.HP);
			// Zeroing HP and running two seconds lets the game's own update notice the death and
			// open the Win results.
			boss.HP = 0;
			Engine.Run(2f);
			Assert.True(Host.Commands.Find("GameController/Results/Win").activeSelf);
		}

		[Fact]
		public void KillMissionEndsInResultsWithGradeCoinsXpAndStatistics()
		{
			MercenaryData.MercenaryHire(2);
			var gc = Start(1, GameModeEnum.KillMode);
			Assert.Equal("Silver x2", Text("GameController/HUD/Bonus/BonusText"));
			Assert.Equal(MercenaryData.GetSurvive(2, 0), gc.MercenaryHired.HP);
			// Kills every live enemy each half second until five kills or 60 passes (30 seconds);
			// entries that compare equal to null are skipped.
			for (int i = 0; i < 60 && gc.EnemyKilled < 5; i++)
			{
				Engine.Run(0.5f);
				foreach (var e in gc.wavemanager.EnemysOnMap.Where(e => e != null))
					e.GetComponent<EnemyController>().HP = 0;
			}
			Engine.Run(2f);
			// Easy mission 1: 110 silver, 1 gold; full HP is grade S (x1.75), daily bonus x2.
			Assert.Equal("S", Text("GameController/Results/Grade"));
			Assert.Equal("5", Text("GameController/Results/Kills"));
			Assert.Equal("+10", Text("GameController/Results/Exp"));
			// 110 × 1.75 = 192.5, doubled to 385, which the label shows and the silver balance
			// matches.
			Assert.Equal("385", Text("GameController/Results/RewardSilverCoins"));
			Assert.Equal(385, Silver);
			Assert.Equal(1, Gold);
			Assert.Equal(10, Global.Exp);
			Assert.Equal(5, Global.ZombieKilledTotal);
			Assert.Equal(1, Global.MissionSDone);
			Assert.Equal("S", SwrveUserAttributesManager.MissionGrade);
			Assert.True(GameplayMissionStatus.CanExitToMenu);
		}

		[Fact]
		public void ShareRewardIsPaidOnceAndFacebookRelaunchShowsTheSummary()
		{
			var gc = Start(2, GameModeEnum.SurviveMode);
			gc.playercontroller.HP = 60;
			Engine.Run(40f);
			int silver = Silver;
			Run("tap GameController/Results/Win/Facebook");
			// The share pays 62 silver once; the relaunch below pays another 62 while its summary
			// label reads 300.
			Assert.Equal(silver + 62, Silver);
			var popup = gc.sharePopup.gameObject;
			Assert.False(popup.activeSelf);
			// Opened again, a tweet goes out but pays nothing more.
			popup.SetActive(true);
			Run("tap GameController/Results/Win/Twitter");
			Assert.Equal("Mission 2 Done!", FacebookUnity.Name);
			Assert.Equal(silver + 62, Silver);

			// With the flag set, loading a scene shows the last mission's summary; the flag reads
			// false afterwards.
			FacebookUnity.RunFromFaceBook = true;
			Load("Fake");
			Assert.Equal(silver + 62 + 62, Silver);
			Assert.Equal("300", Text("Fake/RewardSilverCoins"));
			Assert.True(Host.Commands.Find("Fake/BlueFade").activeSelf);
			Assert.False(FacebookUnity.RunFromFaceBook);
			Assert.True(GameplayMissionStatus.CanExitToMenu);
		}

		[Fact]
		public void DeathOffersAReviveForGoldAndWithoutGoldIsALoss()
		{
			var gc = Start(1, GameModeEnum.KillMode);
			// Five gold is exactly what the revive takes here: the balance is 0 after ReviveOk.
			VirtualCurrencyController.CreditVirtualCurrency("GoldCoins", 5);
			gc.playercontroller.HP = 0;
			Engine.Run(0.2f);
			Assert.True(gc.Revive.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			Run("call GameController ReviveOk");
			Assert.Equal(100f, gc.playercontroller.HP);
			Assert.Equal(0, Gold);
			Assert.False(gc.Revive.activeSelf);
			// HP near zero lets the enemies finish the player; with no gold left no offer opens
			// and the run ends as a D loss paying no silver.
			gc.playercontroller.HP = 0.5f;
			Engine.Run(1f);
			Assert.False(gc.Revive.activeSelf);
			Assert.True(Host.Commands.Find("GameController/Results/Lose").activeSelf);
			Assert.Equal("D", Text("GameController/Results/Grade"));
			Assert.Equal(0, Silver);
		}

		[Fact]
		public void SettingsAndBackPauseAndResumeAndExitCountsAsALoss()
		{
			var gc = Start(3, GameModeEnum.SurviveMode);
			Run("tap GameController/HUD/GameInterface/Settings");
			Assert.True(gc.guicontroller.PauseButton.activeSelf);
			Assert.Equal(0f, Time.timeScale);
			// The timer unchanged after two seconds proves it stops with the time scale.
			float left = gc.TimeToSurvive;
			Engine.Run(2f);
			Assert.Equal(left, gc.TimeToSurvive);
			Run("back");
			Assert.False(gc.guicontroller.PauseButton.activeSelf);
			Assert.Equal(1f, Time.timeScale);
			// Exiting lands on the Lose results, pays nothing and counts one more D mission.
			Run("call GameController ExitButton");
			Engine.Run(1f);
			Assert.True(Host.Commands.Find("GameController/Results/Lose").activeSelf);
			Assert.Equal("0", Text("GameController/Results/RewardSilverCoins"));
			Assert.Equal(1, Global.MissionDDone);
		}
	}
}
