// Scene Menu3.0: the map menu. Root "Menu" (MenuController) with the upper bar, the popups,
// the rater window, the tutorial pages, the options and profile panes, music and sounds; the
// other panes come from MenuShop.cs, MenuArms.cs and MenuFun.cs (partial builders below).
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// Must stay equal to the literal scene name GameplayMissionStatus.ExitToMenu loads, or
		/// leaving a mission result opens no menu.
		/// </summary>
		public const string Menu = "Menu3.0";

		/// <summary>
		/// With no implementing declaration, a partial method compiles away together with its
		/// calls, so BuildMenu still runs without that builder.
		/// </summary>
		static partial void BuildShopPanes(GameObject menu);
		static partial void BuildArmsPanes(GameObject menu);
		static partial void BuildFunPanes(GameObject menu);

		static partial void RegisterMenu()
		{
			Engine.RegisterScene(Menu, BuildMenu);
		}

		/// <summary>
		/// The MenuController fields are filled in as objects are created, and Kit.Wire(mc) comes
		/// last so it follows the panes the three partial builders add under menu.
		/// </summary>
		static void BuildMenu()
		{
			Camera();
			Kit.Obj("Clicker").AddComponent<Clicker>();

			var menu = Kit.Obj("Menu");
			menu.AddComponent<ResourceManager>();
			var mc = menu.AddComponent<MenuController>();

			var bar = Kit.Obj("UpperBar", menu).AddComponent<UpperBarcontroller>();
			bar.Gold = Kit.Text("Gold", bar.gameObject);
			bar.Silver = Kit.Text("Silver", bar.gameObject);
			bar.Level = Kit.Text("Level", bar.gameObject);
			mc.upperBarcontroller = bar;

			mc.popupController = Popups(menu, mc);

			// The bank's pack row; the shop part lays its packs into BankItems.
			Kit.Add<BankItemsController>("Bank", menu);

			// Inspector rewards per level (levels[n] is paid on reaching level n+2).
			mc.levels = new Levels[20];
			// Worked values: i=0 gives 500 silver, 5 gold and no boost; i=1 gives 1000 silver, 10
			// gold and INFINITE_BULLETS with a sprite named for it; i=19 gives 10000 silver and
			// 100 gold, and its odd index carries the boost.
			for (int i = 0; i < mc.levels.Length; i++)
				mc.levels[i] = new Levels { Silver = 500 * (i + 1), Gold = 5 * (i + 1), boostEnum = i % 2 == 0 ? BoostEnum.NONE : BoostEnum.INFINITE_BULLETS, BoostSprite = i % 2 == 0 ? null : new Sprite { name = "INFINITE_BULLETS" } };

			// The pages are numbered 0 to 13 here, and the mission scene continues the numbering
			// with TutorialPage14 to TutorialPage22.
			mc.TutorialPages = new GameObject[14];
			for (int i = 0; i < mc.TutorialPages.Length; i++)
				mc.TutorialPages[i] = Kit.Obj("TutorialPage" + i, menu, false);

			mc.OptionsController = Kit.Add<OptionsController>("Options", menu, false).gameObject;
			mc.ProfilController = Kit.Add<ProfilController>("Profil", menu, false).gameObject;

			// Only the music flag and the volume ceiling tell these two objects apart: music tops
			// out at 0.8, effects at 1.
			Sound("Music", menu, true, 0.8f);
			Sound("Sounds", menu, false, 1f);

			Kit.Obj("WatchVideo", menu).AddComponent<WatchVideo>().menuController = mc;
			Kit.Obj("DeepLinks", menu).AddComponent<DeepLinkController>();
			BuildShopPanes(menu);
			BuildArmsPanes(menu);
			BuildFunPanes(menu);
			Kit.Wire(mc);
		}

		/// <summary>
		/// The controller and the menu point at each other: pc.menuController is set here, and
		/// BuildMenu stores the returned pc as mc.popupController.
		/// </summary>
		static PopupController Popups(GameObject menu, MenuController mc)
		{
			var pc = Kit.Obj("Popups", menu).AddComponent<PopupController>();
			pc.menuController = mc;
			pc.BuyItemGoldPopup = Kit.Obj("BuyGold", pc.gameObject, false);
			pc.BuyItemGoldPopupAmount = Kit.Text("Amount", pc.BuyItemGoldPopup);
			pc.BuyItemGoldPopupDesc = Kit.Text("Desc", pc.BuyItemGoldPopup);
			pc.BuyItemNormalPopup = Kit.Obj("BuySilver", pc.gameObject, false);
			pc.BuyItemNormalPopupAmount = Kit.Text("Amount", pc.BuyItemNormalPopup);
			pc.BuyItemNormalPopupDesc = Kit.Text("Desc", pc.BuyItemNormalPopup);
			pc.InfoPupup = Kit.Obj("Info", pc.gameObject, false);
			pc.InfoPopupDesc = Kit.Text("Desc", pc.InfoPupup);
			pc.SuggestionPopup = Kit.Obj("Suggestion", pc.gameObject, false);
			pc.SuggestionPopupPlaceHolder = Kit.Obj("Picture", pc.SuggestionPopup).AddComponent<SpriteRenderer>();
			pc.ExitPopup = Kit.Obj("Exit", pc.gameObject, false);
			Kit.Obj("Quit", pc.ExitPopup).AddComponent<ExitFromGameButton>();
			pc.levelUP = Kit.Add<LevelUP>("LevelUp", pc.gameObject, false);
			pc.LevelUpSound = Kit.Obj("LevelUpSound", pc.gameObject).AddComponent<AudioSource>();

			// The rater window: stars / later / rate / thanks, then feedback and claim windows.
			var rater = Kit.Obj("AppRater", pc.gameObject, false);
			pc.AppRater = rater;
			var nr = rater.AddComponent<NewRaterController>();
			nr.MainWindow = Kit.Obj("Main", rater);
			nr.giftSoftTextMain = Kit.Text("Silver", nr.MainWindow);
			nr.giftHardTextMain = Kit.Text("Gold", nr.MainWindow);
			// The rater's buttons are given the PopupController rather than the
			// NewRaterController.
			Kit.Obj("Rate", nr.MainWindow).AddComponent<RateAppButton>().popupController = pc;
			Kit.Obj("Later", nr.MainWindow).AddComponent<LaterButton>().popupController = pc;
			Kit.Obj("Thanks", nr.MainWindow).AddComponent<AppRaterThanksButton>().popupController = pc;
			nr.FeedWindow = Kit.Obj("Feed", rater, false);
			nr.ClaimWindow = Kit.Obj("Claim", rater, false);
			nr.giftSoftTextClaim = Kit.Text("Silver", nr.ClaimWindow);
			nr.giftHardTextClaim = Kit.Text("Gold", nr.ClaimWindow);
			// Called only after both gift text pairs and all three windows are assigned.
			Kit.Wire(nr);
			return pc;
		}

		/// <summary>
		/// Each sound object gets its own AudioSource, next to the SoundAudioSource that holds the
		/// flag and the ceiling.
		/// </summary>
		static void Sound(string name, GameObject parent, bool music, float max)
		{
			var go = Kit.Obj(name, parent);
			go.AddComponent<AudioSource>();
			var s = go.AddComponent<SoundAudioSource>();
			s.Music = music;
			s.maxVolume = max;
		}
	}
}
