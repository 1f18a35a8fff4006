// Menu3.0 arms: the weapons pane, the turrets pane, the mission popup and the armory, through the
// scene builder and the start's commands.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
	public class ArmsTests : Play
	{
		public ArmsTests()
		{
			MenuController.RunFromLoader = false;
			MenuController.IsTutorial = false;
			FacebookUnity.RunFromFaceBook = false;
			Global.BackAction = null;
			Clicker.lockTime = 0f;
			WeaponController.IDFocus = 1;
			MissionData.MissionToRun = 0;
		}

		/// <summary>A player of the given level (reward and starter gift had), with some silver and gold, in the menu.</summary>
		static void Menu(int level, int silver, int gold)
		{
			PlayerPrefs.SetInt("TutorialDone", 1);
			PlayerPrefs.SetInt("GetStarterPack", 1);
			PlayerPrefs.SetInt("PlayerLevel", level);
			PlayerPrefs.SetInt("LvlShowPopup", level);
			VirtualCurrencyController.CreditVirtualCurrency("NormalCoins", silver);
			VirtualCurrencyController.CreditVirtualCurrency("GoldCoins", gold);
			Load(Host.Scenes.Menu);
		}

		static int Silver { get { return VirtualCurrencyController.VirtualCurrencyBalance("NormalCoins"); } }
		static int Gold { get { return VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins"); } }

		/// <summary>Taps (or calls) a buy button and confirms the popup.</summary>
		static void Buy(string command)
		{
			Run(command);
			Run("call Popups Button1");
		}

		[Fact]
		public void WeaponsAreBoughtUpgradedCooledEquippedAndTheSecondSlotSold()
		{
			Menu(2, 5000, 100);
			Run("tap WeaponsButton");
			Assert.Contains("RightBook/UnlockButton/Cost: 100", Show());
			Buy("tap Weapons/RightBook/UnlockButton");
			Assert.Equal(1, PlayerPrefs.GetInt("Gun1IsBought"));
			Run("call Weapons/Equip PrimaryGun");
			Assert.Equal(1, GunData.GetPrimaryWeapon());
			Buy("tap Weapons/RightBook/UpgradeButton");
			Run("call Weapons AmmoWeapon");
			PlayerPrefs.SetInt("Gun1Overheated", 60);
			Buy("call Weapons CoolDownWeapon");
			var show = Show();
			Assert.Contains("UpperBar/Silver: 4720", show);
			Assert.Contains("RightBook/Equipped: EQUIPPED", show);
			Assert.Contains("RightBook/UpgradeButton/Cost: 200", show);
			Assert.Contains("RightBook/Ammo: 240", show);
			Assert.Equal(1, GunData.GetGunUpgradeLv(1));
			Assert.Equal(0, GunData.GetGunOVERHEATED(1));
			// Damage 3 then 4: three level-0 bars and one for the upgrade.
			var damage = Object.FindObjectOfType<WeaponStatisticsController>().Damage.transform;
			Assert.Equal(4, damage.GetChild(damage.childCount - 1).childCount);
			Run("tap Weapons/RightBook/UnequipButton");
			Assert.Equal(0, GunData.GetPrimaryWeapon());

			// The rifle is above level 2: only gold unlocks it.
			Run("call Weapons/LeftBook/GunSwipe SetFocus 3");
			show = Show();
			Assert.Contains("RightBook/UnlockGoldButton/Cost: 25", show);
			Assert.Contains("UnlockGoldButton/Lv: at Lv. 3", show);
			Assert.Contains("RightBook/Locked: LOCKED", show);
			Buy("call Weapons UnlockGoldWeapon");
			Buy("call Weapons/Equip UnlockSecondary");
			Run("call Weapons/Equip SecondaryGun");
			Run("wait 1");
			Assert.True(GunData.GunIsBought(3));
			Assert.True(GunData.SecondaryGunIsUnlocked());
			Assert.Equal(3, GunData.GetSecondaryWeapon());
			Assert.Equal(50, Gold);
			Assert.Contains("RightBook/Equipped: EQUIPPED", Show());
		}

		[Fact]
		public void TurretsAreUnlockedUpgradedToFiveHiredAndFreed()
		{
			Menu(7, 10000, 100);
			Run("tap TurretsButton");
			Assert.Contains("Desc/Name: Gun Turret", Show());
			Run("tap Turrets/Turret2");
			Assert.Contains("RightBook/UnlockButton/Price: 600", Show());
			Buy("tap Turrets/RightBook/UnlockButton");
			Assert.True(MercenaryData.MercenaryIsBought(2));

			// Turret 5 needs level 15, so gold buys it; its last upgrade reads its own row.
			Run("tap Turrets/Turret5");
			var show = Show();
			Assert.Contains("Desc/Name: Silver Turret", show);
			Assert.Contains("GoldUnlockButton/Price: 50", show);
			Assert.Contains("GoldUnlockButton/Lv: at Lv. 15", show);
			Buy("tap Turrets/RightBook/GoldUnlockButton");
			for (int i = 0; i < 5; i++) Buy("tap Turrets/RightBook/UpgradeButton");
			Run("tap Turrets/RightBook/HireButton");
			show = Show();
			Assert.Equal(5, MercenaryData.GetMercenaryUpgradeLv(5));
			Assert.Equal(5, MercenaryData.MercenaryHired());
			Assert.DoesNotContain("Turrets/RightBook/UpgradeButton", show);
			Assert.DoesNotContain("Turret5/Lock", show);
			Assert.Contains("UpperBar/Silver: 400", show);
			Assert.Contains("UpperBar/Gold: 50", show);
			Run("tap Turrets/RightBook/FreeButton");
			Assert.Equal(0, MercenaryData.MercenaryHired());
		}

		[Fact]
		public void MissionPopupAndArmoryPlayTheChosenMissionWithItsBoosts()
		{
			PlayerPrefs.SetInt("Gun1IsBought", 1);
			Menu(10, 5000, 100);
			// What the map's mission marker does: fill the popup, then open it.
			MenuController.instance.MissionPopup.GetComponent<MissionPopup>().SetInfo("Bridge", "Hold/the bridge", "Kill 9", 210, 11, GameDifficultyEnum.Medium, 3, 3);
			Run("call Menu ShowMissionPopup");
			Run("wait 2");
			var show = Show();
			Assert.Contains("MissionPopup/Name: Mission: Bridge", show);
			Assert.Contains("MissionPopup/Desc: Hold / the bridge", show);
			Assert.Contains("MissionPopup/NormalCoins: x210", show);
			Assert.True(GameObject.Find("MediumSkull") != null && GameObject.Find("HardSkull") == null);

			Run("call MissionPopup Play");
			Run("wait 2");
			var armory = MissionArmory.instance;
			Assert.Contains("RightBook/Armor: HP 0/60", Show());
			armory.SetBoost(BoostEnum.DOUBLE_CASH, null);
			Buy("call Armory BuyBoost");
			Run("call Armory EquipBoost");
			Run("call Armory UnequipBoost 0");
			Assert.Equal(BoostEnum.NOPE, armory.BoostSlots[0].BoostEnum);
			Run("call Armory EquipBoost");
			Buy("call Armory ArmorRepair");
			Run("wait 3");
			Buy("call Armory ArmorUpgrade");
			Run("wait 1");
			show = Show();
			Assert.Contains("RightBook/Armor: HP 70/70", show);
			Assert.Contains("Boosts/DOUBLE_CASH/Count: x2", show);
			Assert.Equal(5000 - 1250, Silver);
			Assert.Equal(100 - 10 - 1, Gold);

			// No gun equipped: the chooser opens and the pistol is picked.
			Run("call Armory PlayMission");
			Assert.Contains("Info/Desc: YOU NEED GUN!", Show());
			Run("call Popups Button1");
			Run("tap Armory/GunSelect/Gun1");
			Assert.Contains("LeftBook/PrimaryGun: Pistol", Show());

			var loaded = new List<string>();
			SceneManager.sceneLoaded += (s, m) => loaded.Add(s.name);
			Run("call Armory PlayMission");
			Assert.Equal("LoadGame", loaded[0]);
			Assert.Equal(3, MissionData.MissionToRun);
			Assert.Equal(GameDifficultyEnum.Medium, MissionData.GameDifficultyToRun);
			Assert.Equal((int)BoostEnum.DOUBLE_CASH, PlayerPrefs.GetInt("Boost0"));

			// Back in the menu the armory shows the boost the mission took.
			Load(Host.Scenes.Menu);
			Run("call Menu ShowMissionArmory");
			Assert.Equal(BoostEnum.DOUBLE_CASH, MissionArmory.instance.BoostSlots[0].BoostEnum);
			Assert.Equal(BoostEnum.LOCK, MissionArmory.instance.BoostSlots[1].BoostEnum);
		}

		[Fact]
		public void ShortOfCoinsNothingIsBoughtAndTheNotEnoughPopupShowsThePrice()
		{
			Menu(5, 50, 5);
			Run("tap WeaponsButton");
			Run("tap Weapons/RightBook/UnlockButton");
			Assert.Contains("BuySilver/Desc: You don't have enough silver!", Show());
			Run("back");
			Run("tap TurretsButton");
			Run("wait 1");
			Run("tap Turrets/Turret3");
			Run("tap Turrets/RightBook/GoldUnlockButton");
			Assert.Contains("BuyGold/Amount: 30", Show());
			Run("back");
			MissionArmory.instance.SetBoost(BoostEnum.DOUBLE_CASH, null);
			Run("call Armory BuyBoost");
			Assert.Contains("BuyGold/Amount: 10", Show());
			Run("call Popups Button2");
			Assert.Equal(50, Silver);
			Assert.Equal(5, Gold);
			Assert.False(GunData.GunIsBought(1) || MercenaryData.MercenaryIsBought(3));
			Assert.Equal(0, Global.GetBoostAmount(BoostEnum.DOUBLE_CASH));
		}

		[Fact]
		public void LevelLocksHideTurretsAndRefuseBoosts()
		{
			Menu(3, 5000, 2000);
			Run("tap TurretsButton");
			var show = Show();
			Assert.Contains("RightBook/Locked: Unlock at level 5", show);
			Assert.DoesNotContain("Turrets/RightBook/UnlockButton", show);
			Run("back");
			Run("call Menu ShowMissionArmory");
			Run("wait 1");
			// The default boost (infinite bullets) needs level 10.
			Run("call Armory EquipBoost");
			Assert.Contains("unlocked at Level 10", Show());
			Run("call Popups Button1");
			Run("call Armory BuyBoost");
			Assert.Contains("Your Level is now 3", Show());
			Assert.Equal(BoostEnum.NOPE, MissionArmory.instance.BoostSlots[0].BoostEnum);
			Assert.Equal(2000, Gold);
		}
	}
}
