// The mission scenes: the loading screen (LoadGame), the mission maps the MISSIONS table names
// (one map builder serves them all) and Fake, the summary a relaunch from Facebook shows.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RegisterMission()
		{
			Engine.RegisterScene("LoadGame", LoadGame);
			Engine.RegisterScene("Level_02_bis", Mission);
			Engine.RegisterScene("Level_10_day", Mission);
			Engine.RegisterScene("Fake", Fake);
		}

		static void LoadGame()
		{
			Camera();
			Kit.Add<Clicker>("Clicker");
			// One model per enemy kind (ID 1-45 in groups of 5) and one per boss, shown by Start.
			var loading = Kit.Obj("LoadingGame").AddComponent<LoadingGame>();
			loading.Zombies = new GameObject[9];
			loading.ZombiesRenderer = new Renderer[9];
			for (int i = 0; i < 9; i++)
			{
				loading.Zombies[i] = Kit.Obj("Zombie" + (i + 1), loading.gameObject, false);
				loading.ZombiesRenderer[i] = loading.Zombies[i].AddComponent<MeshRenderer>();
			}
			loading.Bosses = new[] { Kit.Obj("Boss0", loading.gameObject, false), Kit.Obj("Boss1", loading.gameObject, false) };
			loading.Button = Kit.Obj("Continue", loading.gameObject, false);
			Kit.Wire(loading);
		}

		static void Mission()
		{
			var cam = Camera().AddComponent<CameraController>();
			Kit.Add<Clicker>("Clicker");
			var root = Kit.Obj("GameController");
			var gc = root.AddComponent<GameController>();
			gc.cameraController = cam;

			var player = Kit.Add<PlayerController>("Player", root);
			player.MedkitGO = Kit.Add<MedkitController>("Medkit", player.gameObject);
			gc.playercontroller = player;

			// The HUD: the pause panel, shop and bonus start hidden.
			var gui = Kit.Obj("HUD", root).AddComponent<GUIController>();
			gui.PauseButton = Kit.Obj("PausePanel", gui.gameObject, false);
			gui.InGameShop = Kit.Obj("InGameShop", gui.gameObject, false);
			gui.Bonus = Kit.Obj("Bonus", gui.gameObject, false);
			gui.BonusText = Kit.Text("BonusText", gui.Bonus);
			Kit.Wire(gui);
			Kit.Obj("Settings", gui.GameInterface).AddComponent<InGameSettingsButton>().gameController = gc;
			gc.guicontroller = gui;
			gc.buySilverHUDController = Kit.Add<BuySilverHUDController>("BuySilverHUD", gui.InGameShop, false);
			gc.buyItemHUDController = Kit.Add<BuyItemHUDController>("BuyItemHUD", gui.gameObject, false);
			gc.hintsController = Kit.Add<HintsController>("Hints", gui.gameObject);
			gc.autoAimViewFinder = Kit.Add<AutoAimViewFinder>("AutoAim", gui.gameObject);
			gc.countingObj = Kit.Add<CountingObj>("Counting", gui.gameObject, false);

			// The result screen, shown by EndGame; its win banner is the share offer.
			var status = Kit.Obj("Results", root, false).AddComponent<GameplayMissionStatus>();
			var share = Kit.Obj("Win", status.gameObject, false).AddComponent<SharePopup>();
			status.WinBanner = share.gameObject;
			status.LoseBanner = Kit.Obj("Lose", status.gameObject, false);
			status.TapToExit = Kit.Obj("TapToExit", status.gameObject, false);
			Kit.Wire(status);
			gc.gameplayMissionStatus = status;
			Kit.Obj("Twitter", share.gameObject).AddComponent<TwitterUnity>().gameController = gc;
			Kit.Obj("Facebook", share.gameObject).AddComponent<PostFacebookButton>();
			gc.sharePopup = Kit.Wire(share);
			if (TwitterAppsManager.instance == null) Kit.Add<TwitterAppsManager>("TwitterAppsManager");

			// Waves clone an enemy template; the boss and the turrets are templates too.
			var waves = Kit.Add<WaveManagerv2>("Waves", root, false);
			waves.Enemy = Kit.Prefab<EnemyController>("Enemy", root).gameObject;
			gc.wavemanager = waves;
			gc.Bosses = new[] { Kit.Prefab<BossController>("Boss0", root).gameObject, Kit.Prefab<BossController>("Boss1", root).gameObject };
			gc.Mercerys = new GameObject[5];
			for (int i = 0; i < 5; i++) gc.Mercerys[i] = Kit.Prefab<MercenaryAIController>("Turret" + (i + 1), root).gameObject;

			gc.showMissionComplete = Kit.Add<ShowMissionComplete>("MissionComplete", root, false);
			gc.TutorialPages = new GameObject[9];
			for (int i = 0; i < 9; i++) gc.TutorialPages[i] = Kit.Obj("TutorialPage" + (14 + i), root, false);
			gc.Revive = Kit.Obj("Revive", root, false);
			gc.ExitPopup = Kit.Obj("ExitPopup", root, false);
			gc.SkipIntroOutroButton = Kit.Obj("SkipIntro", root, false);
			gc.GrenadeHint = Kit.Obj("GrenadeHint", root, false);
			gc.HealMercenaryButton = Kit.Obj("HealMercenary", root, false);
			Kit.Wire(gc);
		}

		static void Fake()
		{
			Camera();
			Kit.Add<Clicker>("Clicker");
			var fake = Kit.Obj("Fake").AddComponent<FakeScript>();
			// Tapping the summary leaves for the menu once FakeScript allowed it.
			fake.TapToExit = Kit.Obj("TapToExit", fake.gameObject);
			var exit = fake.TapToExit.AddComponent<GameplayMissionStatus>();
			exit.TapToExit = fake.TapToExit;
			Kit.Wire(exit);
			Kit.Wire(fake);
		}
	}
}
