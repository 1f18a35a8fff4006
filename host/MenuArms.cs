// Menu3.0 arms part: the weapons pane (gun carousel, description, stat bars, equip panel and
// buttons), the turrets pane, the mission popup and the armory (boost slots, armor, gun choice),
// with the menu buttons that open the two panes and the map's mission markers, as the scene's
// inspector sets them.
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildArmsPanes(GameObject menu)
		{
			var mc = menu.GetComponent<MenuController>();
			var guns = new Gun[4];
			// Four guns with IDs 1 to 4 and sprites named Gun1 to Gun4. The one array feeds both
			// the weapons carousel and the armory's gun select, so both panes see the same IDs and
			// textures.
			for (int i = 0; i < guns.Length; i++) guns[i] = new Gun { ID = i + 1, GunTexture = new Sprite { name = "Gun" + (i + 1) } };

			// Each builder takes the same MenuController and fills its own fields on it. The menu
			// object must already carry a MenuController, since everything below reads mc's popup
			// and upper bar controllers.
			BuildWeapons(menu, mc, guns);
			BuildTurrets(menu, mc);
			BuildArmory(menu, mc, guns);
		}

		static void BuildWeapons(GameObject menu, MenuController mc, Gun[] guns)
		{
			// Obj adds the component without wiring it. Kit.Wire fills only null fields, so the
			// explicit assignments below come first and the Wire call at the end fills whatever is
			// left.
			var wc = Obj<WeaponController>("Weapons", menu);
			wc.menuController = mc;
			wc.popupController = mc.popupController;
			wc.upperBarcontroller = mc.upperBarcontroller;
			mc.WeaponController = wc.gameObject;
			mc.weaponController = wc;
			// The books wait off screen until Show slides them in.
			wc.LeftBook = Kit.Obj("LeftBook", wc.gameObject);
			wc.LeftBook.transform.localPosition = new Vector3(-530f, 0f, 0f);
			wc.RightBook = Kit.Obj("RightBook", wc.gameObject);
			wc.RightBook.transform.localPosition = new Vector3(890f, 70f, 0f);
			wc.Fade = Kit.Obj("Fade", wc.gameObject, false);
			var left = wc.LeftBook;
			var right = wc.RightBook;

			// The carousel's textures are copied in gun order, so slot i shows the gun with ID i +
			// 1.
			var swipe = Obj<GunSwipe>("GunSwipe", left);
			swipe.weaponController = wc;
			swipe.WeaponsTexture = new Sprite[guns.Length];
			for (int i = 0; i < guns.Length; i++) swipe.WeaponsTexture[i] = guns[i].GunTexture;
			swipe.gameObject.AddComponent<BoxCollider>();
			swipe.LockIco = Kit.Text("Lock", swipe.gameObject, "LOCKED").gameObject;
			// The lock icon and the textures are set before this call, so Wire leaves them alone.
			// With arrays at 0, any other null array field becomes an empty array.
			wc.gunSwipe = Kit.Wire(swipe);
			// With arrays = 3, each null array field whose element type Blank can make gets three
			// blanks named after the field. For example, a Sprite[] field named X gets sprites X0,
			// X1 and X2. Arrays of other element types stay at length 0.
			wc.gunDesc = Kit.Add<GunDesc>("GunDesc", right, true, 3);

			var stats = Obj<WeaponStatisticsController>("Stats", right);
			stats.SkillBarPrefab = Bar("SkillBar", stats.gameObject);
			stats.OverheatBarPrefab = Bar("OverheatBar", stats.gameObject);
			// One colour per entry: white, green, yellow, red.
			stats.Upgrade = new[] { Color.white, Color.green, Color.yellow, Color.red };
			wc.statisticsController = Kit.Wire(stats);

			// Built inactive, then wired after its explicit fields are set.
			var equip = Obj<EquipGunController>("Equip", wc.gameObject, false);
			equip.weaponController = wc;
			equip.popupController = mc.popupController;
			equip.SecondaryUnlock = Kit.Text("SecondaryUnlock", equip.gameObject, "BUY SLOT").gameObject;
			wc.equipGunController = Kit.Wire(equip);

			// Buttons: the IClickable ones answer taps, the others a scene button's call on Weapons.
			var unlock = Obj<WeaponUnlockButton>("UnlockButton", right);
			unlock.weaponController = wc;
			wc.UnlockButton = unlock.gameObject;
			// Kit.Text is called without text, so each cost label starts as an empty string until
			// the controller writes a price.
			wc.UnlockCost = Kit.Text("Cost", wc.UnlockButton);
			wc.UnlockGoldButton = Kit.Obj("UnlockGoldButton", right);
			wc.UnlockGoldCost = Kit.Text("Cost", wc.UnlockGoldButton);
			wc.Lv = Kit.Text("Lv", wc.UnlockGoldButton);
			var upgrade = Obj<WeaponUpgradeButton>("UpgradeButton", right);
			upgrade.weaponController = wc;
			wc.UpgradeButton = upgrade.gameObject;
			wc.UpgradeCost = Kit.Text("Cost", wc.UpgradeButton);
			wc.AmmoButton = Kit.Obj("AmmoButton", right);
			wc.AmmoCost = Kit.Text("Cost", wc.AmmoButton);
			wc.Ammo = Kit.Text("Ammo", right);
			wc.EquipButton = Kit.Obj("EquipButton", right);
			var unequip = Obj<WeaponUnequipButton>("UnequipButton", right);
			unequip.weaponController = wc;
			wc.UnequipButton = unequip.gameObject;
			// Kit.Add wires the cooldown button at once, since it needs no explicit fields first.
			wc.coolDownWeaponButton = Kit.Add<CoolDownWeaponButton>("CoolDownButton", right);
			wc.Equipped = Kit.Text("Equipped", right, "EQUIPPED").gameObject;
			wc.Locked = Kit.Text("Locked", right, "LOCKED").gameObject;
			wc.IsPremium = Kit.Text("Premium", right, "PREMIUM").gameObject;

			// The weapons / bombs / armors tabs: the gun books are this pane's books.
			var tabs = Obj<WeaponsController>("Tabs", wc.gameObject);
			tabs.BookLGun = left;
			tabs.BookRGun = right;
			// The tabs share the weapon pane's book objects instead of getting blank children from
			// Wire.
			Kit.Wire(tabs);
			// Wired last, after every field of the weapon controller has been given its explicit
			// value.
			Kit.Wire(wc);

			var open = Obj<ShowWeaponPaneButton>("WeaponsButton", menu);
			open.menuController = mc;
			Kit.Wire(open);
		}

		static void BuildTurrets(GameObject menu, MenuController mc)
		{
			var tc = Obj<MercenaryController>("Turrets", menu);
			tc.menuController = mc;
			mc.MercenaryController = tc.gameObject;
			tc.RightBook = Kit.Obj("RightBook", tc.gameObject);
			tc.RightBook.transform.localPosition = new Vector3(760f, 0f, 0f);
			// An inactive parent, so the five models under it stay hidden even though each one is
			// also made inactive.
			tc.Model = Kit.Obj("Model", tc.gameObject, false);
			tc.Fade = Kit.Obj("Fade", tc.gameObject, false);
			var book = tc.RightBook;
			tc.mercenaryDesc = Kit.Add<MecenaryDesc>("Desc", book);

			// The loop below hard-codes 5. The mercenary list, the model list and the photos must
			// keep the same length, because index i ties them together.
			tc.mercenarys = new Mercenary[5];
			tc.Models = new GameObject[5];
			var photos = new MercenaryPhoto[5];
			for (int i = 0; i < 5; i++)
			{
				tc.mercenarys[i] = new Mercenary();
				tc.Models[i] = Kit.Obj("Model" + (i + 1), tc.Model, false);
				var p = Obj<MercenaryPhoto>("Turret" + (i + 1), tc.gameObject);
				p.mercenaryController = tc;
				// The photo at index i gets the MercenaryEnum whose underlying value is i, so the
				// enum order must follow the photo order.
				p.mercenaryEnum = (MercenaryEnum)i;
				p.MercenaryPlaceHolder = Kit.Obj("Photo", p.gameObject);
				p.MercenaryPlaceHolder.AddComponent<SpriteRenderer>();
				p.Lock = Kit.Text("Lock", p.gameObject, "LOCKED").gameObject;
				photos[i] = Kit.Wire(p);
			}
			// The five named photo fields take the array entries in order, Turret1 to Turret5.
			tc.Mercenary1 = photos[0];
			tc.Mercenary2 = photos[1];
			tc.Mercenary3 = photos[2];
			tc.Mercenary4 = photos[3];
			tc.Mercenary5 = photos[4];

			// Each button component is looked up again below by GetComponent to point it at the
			// controller. Those lookups find the components added here.
			tc.ButtonUnlock = Obj<MercenaryUnlockButton>("UnlockButton", book).gameObject;
			tc.UnlockPrice = Kit.Text("Price", tc.ButtonUnlock);
			tc.ButtonGoldUnlock = Obj<MercenaryGoldUnlock>("GoldUnlockButton", book).gameObject;
			tc.GoldUnlockPrice = Kit.Text("Price", tc.ButtonGoldUnlock);
			tc.UnlockLv = Kit.Text("Lv", tc.ButtonGoldUnlock);
			tc.ButtonUpgrade = Obj<MercenaryUpgradeButton>("UpgradeButton", book).gameObject;
			tc.UpgradePrice = Kit.Text("Price", tc.ButtonUpgrade);
			tc.ButtonHire = Obj<MercenaryHireButton>("HireButton", book).gameObject;
			tc.ButtonFree = Obj<MercenaryFreeButton>("FreeButton", book).gameObject;
			tc.ButtonUnlock.GetComponent<MercenaryUnlockButton>().mercenaryController = tc;
			tc.ButtonGoldUnlock.GetComponent<MercenaryGoldUnlock>().mercenaryController = tc;
			tc.ButtonUpgrade.GetComponent<MercenaryUpgradeButton>().mercenaryController = tc;
			tc.ButtonHire.GetComponent<MercenaryHireButton>().mercenaryController = tc;
			tc.ButtonFree.GetComponent<MercenaryFreeButton>().mercenaryController = tc;
			tc.MercenaryLocked = Kit.Text("Locked", book, "Unlock at level 5").gameObject;
			// Hidden at build time.
			tc.MercenaryLocked.SetActive(false);
			Kit.Wire(tc);

			var open = Obj<MercenaryButton>("TurretsButton", menu);
			open.menuController = mc;
			Kit.Wire(open);
		}

		static void BuildArmory(GameObject menu, MenuController mc, Gun[] guns)
		{
			// The mission window: hidden until the menu shows it, Play (a scene button) opens the armory.
			var popup = Obj<MissionPopup>("MissionPopup", menu, false);
			popup.controller = mc;
			mc.MissionPopup = popup.gameObject;
			Kit.Wire(popup);

			var ar = Obj<MissionArmory>("Armory", menu);
			// The popup keeps the armory, and the armory is registered on the menu controller as
			// well.
			popup.Armory = ar;
			ar.menucontroller = mc;
			ar.popupcontroller = mc.popupController;
			ar.upperBarcontroller = mc.upperBarcontroller;
			mc.MissionArmory = ar.gameObject;
			ar.LeftBook = Kit.Obj("LeftBook", ar.gameObject);
			ar.LeftBook.transform.localPosition = new Vector3(-1000f, 105f, 0f);
			ar.RightBook = Kit.Obj("RightBook", ar.gameObject);
			ar.RightBook.transform.localPosition = new Vector3(1000f, 0f, 0f);
			ar.Fade = Kit.Obj("Fade", ar.gameObject, false);
			var left = ar.LeftBook;
			var right = ar.RightBook;

			// Boosts 0-7 as the boost store sells them; 8 is the empty slot (NOPE), 9 the locked one.
			var boosts = Kit.Obj("Boosts", right);
			// Entries 0 to 7 carry IDs 1 to 8 and an icon object. Entry 8's sprite is also stored
			// in ar.Nope through the chained assignment. Entries 8 and 9 have no Image, which is
			// why the icon loop below stops at 8.
			ar.Boosts = new[]
			{
				Boost(boosts, 1, "Infinite bullets", BoostEnum.INFINITE_BULLETS, 10, 1000),
				Boost(boosts, 2, "No reload", BoostEnum.NO_RELOAD, 5, 300),
				Boost(boosts, 3, "Armor piercing bullets", BoostEnum.ARMOR_PIERCING_BULLET, 7, 500),
				Boost(boosts, 4, "Power up +50%", BoostEnum.POWER_UP, 3, 8),
				Boost(boosts, 5, "Fire rate +30%", BoostEnum.FIRE_RATE_UP, 2, 6),
				Boost(boosts, 6, "Double cash", BoostEnum.DOUBLE_CASH, 4, 10),
				Boost(boosts, 7, "Double experience", BoostEnum.DOUBLE_EXPERIENCE, 1, 8),
				Boost(boosts, 8, "Double fatal", BoostEnum.DOUBLE_FATAL, 1, 5),
				new Boost { name = "", BoostEnum = BoostEnum.NOPE, BoostTexture = ar.Nope = new Sprite { name = "Nope" } },
				new Boost { name = "", BoostEnum = BoostEnum.LOCK, BoostTexture = new Sprite { name = "Lock" } },
			};
			// A tap on a boost's icon picks that boost.
			for (int i = 0; i < 8; i++)
			{
				// Image is the icon object that Boost made under the Boosts parent. The tap
				// component on it carries the boost's enum.
				var icon = ar.Boosts[i].Image.AddComponent<ArmoryBoostIcon>();
				icon.missionArmory = ar;
				icon.boost = ar.Boosts[i].BoostEnum;
			}
			// Five slots, as many as the mission reads back.
			ar.BoostSlots = new BoostSlot[5];
			// Each slot shows its boost through a SpriteRenderer on an object named Slot0 to Slot4
			// on the left book.
			for (int i = 0; i < ar.BoostSlots.Length; i++)
				ar.BoostSlots[i] = new BoostSlot { BoostTexture = Kit.Obj("Slot" + i, left).AddComponent<SpriteRenderer>() };

			var select = Obj<GunSelect>("GunSelect", ar.gameObject, false);
			select.missionArmory = ar;
			select.gunsInfo = guns;
			select.stamps = new GunChoosenStamp[guns.Length];
			for (int i = 0; i < guns.Length; i++)
			{
				// Stamps are named and numbered by gun ID, so stamp i has GunNum i + 1.
				var s = Obj<GunChoosenStamp>("Gun" + guns[i].ID, select.gameObject);
				s.GunNum = guns[i].ID;
				s.GunTexture = Kit.Obj("Picture", s.gameObject).AddComponent<SpriteRenderer>();
				s.LockIco = Kit.Text("Lock", s.gameObject, "LOCKED").gameObject;
				select.stamps[i] = Kit.Wire(s);
			}
			ar.gunselect = select;
			ar.PrimaryGunName = Kit.Text("PrimaryGun", left);
			ar.SecondaryGunName = Kit.Text("SecondaryGun", left);
			// The secondary lock starts hidden.
			ar.SecondaryGunLock = Kit.Text("SecondaryLock", left, "LOCKED").gameObject;
			ar.SecondaryGunLock.SetActive(false);
			ar.ArmorUpgradeButton = Kit.Obj("ArmorUpgradeButton", right);
			// The renderers are stored beside the button objects so the armory can change their
			// sprites without looking them up.
			ar.ArmorUpgradeButtonSR = ar.ArmorUpgradeButton.AddComponent<SpriteRenderer>();
			ar.ArmorRepairButton = Kit.Obj("ArmorRepairButton", right);
			ar.ArmorRepairButtonSR = ar.ArmorRepairButton.AddComponent<SpriteRenderer>();
			ar.ArmorDesc = Kit.Text("Armor", right);
			ar.Grenade = Kit.Text("Grenade", right);
			ar.Medkit = Kit.Text("Medkit", right);
			ar.BoostDesc = Kit.Text("Boost", right);
			ar.PlayButton = Kit.Obj("PlayButton", right);
			// Wired last, after all explicit fields, the boosts and the slots are in place.
			Kit.Wire(ar);

			// The map's mission markers (inspector values): kill and survive missions of the MISSIONS
			// table at their difficulties, and a boss mission of MISSIONS_BOSS.
			var map = Kit.Obj("Map", menu);
			Marker(map, mc, 1, "Outskirts", "Clear the road/to the town", GameModeEnum.KillMode, GameDifficultyEnum.Easy);
			Marker(map, mc, 2, "Bridge", "Hold the bridge/until dawn", GameModeEnum.SurviveMode, GameDifficultyEnum.Medium);
			Marker(map, mc, 3, "Church", "Clean the graveyard", GameModeEnum.KillMode, GameDifficultyEnum.Hard);
			Marker(map, mc, 8, "Lair", "Kill their general", GameModeEnum.KillBoss, GameDifficultyEnum.Medium);
		}

		static void Marker(GameObject map, MenuController mc, int mission, string name, string desc, GameModeEnum mode, GameDifficultyEnum difficulty)
		{
			// The object is named by mission number, for example Mission8 for the boss marker.
			var m = Obj<MissionMarker>("Mission" + mission, map);
			m.menuController = mc;
			// The same number goes to both the mission field and its display field.
			m.Mission = m.MissionTxt = mission;
			m.Name = name;
			m.Desc = desc;
			m.GameMode = mode;
			m.Difficulty = difficulty;
		}

		/// <summary>
		/// Unlike Kit.Add, this helper does not wire the component and takes no default parent.
		/// Callers assign fields first and call Kit.Wire themselves.
		/// </summary>
		static T Obj<T>(string name, GameObject parent, bool active = true) where T : Component
		{
			return Kit.Obj(name, parent, active).AddComponent<T>();
		}

		/// <summary>A stat bar prefab: a sprite whose colour the statistics set.</summary>
		static GameObject Bar(string name, GameObject parent)
		{
			var go = Kit.Obj(name, parent);
			go.AddComponent<SpriteRenderer>();
			// The object is built under the parent with a SpriteRenderer, and Engine.MakePrefab's
			// result is what the statistics controller holds as the bar prefab.
			return Engine.MakePrefab(go);
		}

		/// <summary>A boost of the armory's list: its icon (tinted while locked) and count label.</summary>
		static Boost Boost(GameObject parent, int id, string name, BoostEnum boost, int lvLock, int gold)
		{
			// The icon object and its sprite are both named after the enum value, for example
			// POWER_UP. The Count text sits under the icon and is stored by its GameObject.
			var icon = Kit.Obj(boost.ToString(), parent);
			icon.AddComponent<SpriteRenderer>();
			var count = Kit.Text("Count", icon);
			return new Boost { ID = id, name = name, BoostEnum = boost, BoostTexture = new Sprite { name = boost.ToString() }, Image = icon, Count = count.gameObject, LvToUnlock = lvLock, PriceGold = gold };
		}
	}
}
