/*
 * Drives the weapon pane: it tracks the focused gun in the static IDFocus, slides the two book
 * halves in and out, and rebuilds the buttons, labels and stats for that gun from GunData.
 * Upgrade, unlock and cooldown check the VirtualCurrencyController balance, then either ask for
 * confirmation through popupController and do the debit and GunData change in the confirm
 * callback, or offer the shop. Ammo is debited at once. UpdateStats refreshes the view after each
 * change.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponController : MonoBehaviour, IPane
{
	/// <summary>
	/// Assigned in Start, so it stays null until this component has started.
	/// </summary>
	public static WeaponController instance;
	/// <summary>
	/// Static, so the focused gun stays set while the pane is hidden; it starts at gun 1.
	/// </summary>
	public static int IDFocus = 1;
	public MenuController menuController;
	public PopupController popupController;
	public GunSwipe gunSwipe;
	public GunDesc gunDesc;
	public WeaponStatisticsController statisticsController;
	public EquipGunController equipGunController;
	public UpperBarcontroller upperBarcontroller;
	public GameObject UpgradeButton;
	public GameObject EquipButton;
	public GameObject UnequipButton;
	public GameObject AmmoButton;
	public GameObject UnlockButton;
	public GameObject UnlockGoldButton;
	public GameObject LeftBook;
	public GameObject RightBook;
	public GameObject Equipped;
	public GameObject Locked;
	public TextMesh UnlockGoldCost;
	public TextMesh UnlockCost;
	public TextMesh UpgradeCost;
	public TextMesh AmmoCost;
    public TextMesh Ammo;
    public TextMesh Lv;
	public AudioSource ShowHideSound;
	public GameObject IsPremium;
	public CoolDownWeaponButton coolDownWeaponButton;
	public GameObject Fade;
	/// <summary>
	/// Cooldown price kept in a field; CoolDownWeapon resets it to 0 on each call, and its confirm
	/// callback reads it when the popup is confirmed.
	/// </summary>
	private float money = 0;

	public void Start ()
	{
		instance = this;
	}

	public void GoToWeapon (int ID)
	{
		// Stores the ID first, so SetFocus and ShowWeaponPane see the new gun if they read
		// IDFocus.
		IDFocus = ID;
		gunSwipe.SetFocus (ID);
		menuController.ShowWeaponPane ();
	}

	public void UpdateDesc (int ID, Sprite sprite)
	{
		gunDesc.UpdateDesc (ID, sprite);
		// gunDesc gets the ID directly; IDFocus must be set before UpdateStats, which reads it.
		IDFocus = ID;
		UpdateStats ();
	}

	public void UpdateStats ()
	{
		gunSwipe.UpdateData ();
		upperBarcontroller.UpdateStats ();
		statisticsController.SetStats (IDFocus);
		gunDesc.UpdateStars (IDFocus);
		// Every state button and badge is switched off first, so only the ones chosen below stay
		// visible.
		UnlockGoldButton.SetActive (false);
		EquipButton.SetActive (false);
		UnequipButton.SetActive (false);
		UpgradeButton.SetActive (false);
		UnlockButton.SetActive (false);
		AmmoButton.SetActive (false);
		Locked.SetActive (false);
		Equipped.SetActive (false);
		IsPremium.SetActive (GunData.GunIsPremium(IDFocus));
		// The cooldown button appears only when a ResourceManager exists and has overheat
		// mechanics on.
		if (ResourceManager.instance != null && ResourceManager.instance.overheat_mechanics)
		{
			coolDownWeaponButton.gameObject.SetActive (true);
			coolDownWeaponButton.UpdateCoolDown ();
		}
		else
			coolDownWeaponButton.gameObject.SetActive (false);
		
		// The three states exclude each other. A gun that is not bought and is above the player's
		// level shows the gold unlock. A bought gun shows equip or unequip, upgrade and ammo. A
		// gun that is not bought but whose level is reached shows the silver unlock. For example,
		// player level 4 with a lock of 6 shows the gold button and Locked.
		if (Global.Lvl < GunData.GetGunLevelLock (IDFocus) && GunData.GunIsBought (IDFocus) == false) {
			UnlockGoldButton.SetActive (true);
			Locked.SetActive (true);
				
		} else if (GunData.GunIsBought (IDFocus) == true) {
			if (GunData.GetPrimaryWeapon () == IDFocus) {
				//Equipped button, UnequipButton
				Equipped.SetActive (true);
				UnequipButton.SetActive (true);
			} else if (GunData.GetSecondaryWeapon () == IDFocus && GunData.SecondaryGunIsUnlocked ()) {
				Equipped.SetActive (true);
				UnequipButton.SetActive (true);
			} else {
				EquipButton.SetActive (true);
			}
			// Upgrade shows while the current level is below the gun's upgrade count: level 2 of 3
			// shows it, 3 of 3 hides it.
			if (GunData.GetGunUpgradeLv (IDFocus) < GunData.GetGunUpgradeCount (IDFocus)) {
				//Upgrade button
				UpgradeButton.SetActive (true);
			}
			AmmoButton.SetActive (true);


				
		} else {
			UnlockButton.SetActive (true);
			Locked.SetActive (true);
		}
		
			// Labels are filled in every state, even for hidden buttons; UpgradeCost shows the
			// price of the next level.
			Ammo.text = GunData.GetGunAmmo(IDFocus).ToString();
			Lv.text = "at Lv. " + GunData.GetGunLevelLock (IDFocus).ToString ();
			UpgradeCost.text = GunData.GetGunCost (IDFocus,GunData.GetGunUpgradeLv (IDFocus) + 1).ToString ();
			UnlockGoldCost.text=GunData.GetGunGoldUnlock (IDFocus).ToString ();
			UnlockCost.text=GunData.GetGunCost (IDFocus, 0).ToString ();
			AmmoCost.text = GunData.GetGunAmmmoCost(IDFocus).ToString() ;
		
	}

	/// <summary>
	/// Closes the equip panel before sliding in, sets tutorial page 2 during the tutorial, and
	/// returns 1, the tween length in seconds.
	/// </summary>
	public float Show ()
	{
		ShowHideSound.Play ();
		equipGunController.gameObject.SetActive (false);
		iTween.MoveTo (LeftBook, iTween.Hash ("position", UIFloatingElement.AdjustPosition (new Vector3 (-280, 0, 0), UIFloatingElement.UIFloatSide.Left, UIFloatingElement.UIFloatType.Relative), "time", 1f));
		iTween.MoveTo (RightBook, iTween.Hash ("position", UIFloatingElement.AdjustPosition(new Vector3 (83, 70, 0), UIFloatingElement.UIFloatSide.Right, UIFloatingElement.UIFloatType.Relative), "time", 1f));
		Fade.SetActive (true);
		if (MenuController.IsTutorial)
			MenuController.TutorialPage = 2;
		return 1f;
	}

	public float Hide ()
	{
		// Unlike Show, this leaves the equip panel as it is.
		ShowHideSound.Play ();
		iTween.MoveTo (LeftBook, iTween.Hash ("position", UIFloatingElement.AdjustPosition (new Vector3 (-530, 0, 0), UIFloatingElement.UIFloatSide.Left, UIFloatingElement.UIFloatType.Relative), "time", 1f));
		iTween.MoveTo (RightBook, iTween.Hash ("position", UIFloatingElement.AdjustPosition (new Vector3 (890, 70, 0), UIFloatingElement.UIFloatSide.Right, UIFloatingElement.UIFloatType.Relative), "time", 1f));
		Fade.SetActive (false);
		return 1f;
	}

	public void UpgradeWeapon ()
	{
		// The price is for the next level (current + 1). The confirm callback works out price and
		// level again when confirmed, debits, raises the level by one and refreshes.
		if (VirtualCurrencyController.VirtualCurrencyBalance (CurrencyEnum.NormalCoins.ToString ()) >= GunData.GetGunCost (IDFocus, GunData.GetGunUpgradeLv (IDFocus) + 1)) {
			popupController.ShowBuyItemNormalPopup (GunData.GetGunCost (IDFocus, GunData.GetGunUpgradeLv (IDFocus) + 1), () => {
				VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.NormalCoins.ToString (), GunData.GetGunCost (IDFocus, GunData.GetGunUpgradeLv (IDFocus) + 1),"UpgWpn"+IDFocus.ToString(),1);
				GunData.SetGunUpgradeLv (IDFocus, GunData.GetGunUpgradeLv (IDFocus) + 1);
				SwrveUserAttributesManager.PrimaryWeapon();
				UpdateStats ();
			}, () => {
			}, "Are you sure you want to upgrade?");
		} else {
			popupController.ShowBuyItemNoEnoughtNormalPopup (GunData.GetGunCost (IDFocus, GunData.GetGunUpgradeLv (IDFocus) + 1), () => {
				menuController.ShowShop (string.Empty);
			}, () => {
			}, "You don't have enough silver!");
		}
		// This refresh runs at once, before the popup is answered; the confirm callback refreshes
		// again after the purchase.
		UpdateStats ();
	}

	public void EquipWeapon ()	
	{
		equipGunController.gameObject.SetActive (true);
		equipGunController.UpdateView ();
		UpdateStats ();
		// The back action closes the equip panel and then clears itself, so one back press undoes
		// this.
		Global.BackAction = () => {
			equipGunController.gameObject.SetActive (false);
			Global.BackAction = null;
		};
	}

	public void UnequipWeapon ()
	{
		// Each slot is checked on its own, and 0 is written to every slot that held the focused
		// gun.
		if (GunData.GetPrimaryWeapon () == IDFocus) {
			GunData.SetPrimaryWeapon (0);
		}
		if (GunData.GetSecondaryWeapon () == IDFocus) {
			GunData.SetSecondaryWeapon (0);
		}
		UpdateStats ();
	}

	public void AmmoWeapon ()
	{
		// No confirmation popup here: when the silver balance covers GetGunAmmmoCost, the debit
		// and GunData.BuyCS happen at once.
		if (VirtualCurrencyController.VirtualCurrencyBalance (CurrencyEnum.NormalCoins.ToString ()) >= GunData.GetGunAmmmoCost (IDFocus)) {
			VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.NormalCoins.ToString (), GunData.GetGunAmmmoCost (IDFocus),"Amo.InM",1);
			GunData.BuyCS (IDFocus);
			UpdateStats();
		} else {
			popupController.ShowBuyItemNoEnoughtNormalPopup (GunData.GetGunAmmmoCost (IDFocus), () => {
				menuController.ShowShop (string.Empty);
			}, () => {
			}, "You don't have enough silver!");
		}
		UpdateStats();
	}

	public void UnlockWeapon ()
	{
		if (VirtualCurrencyController.VirtualCurrencyBalance (CurrencyEnum.NormalCoins.ToString ()) >= GunData.GetGunCost (IDFocus, GunData.GetGunUpgradeLv (IDFocus))) {
			popupController.ShowBuyItemNormalPopup (GunData.GetGunCost (IDFocus,0), () => {
				// GunBuy runs before the debit. Outside the tutorial, the equip panel opens
				// straight after buying.
				GunData.GunBuy (IDFocus);
				VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.NormalCoins.ToString (), GunData.GetGunCost (IDFocus,GunData.GetGunUpgradeLv (IDFocus)),"UnkWpn"+IDFocus.ToString(),1);
				UpdateStats ();
				if (!MenuController.IsTutorial) {
					this.EquipWeapon ();
				}
				SwrveUserAttributesManager.WeaponUpdate();
			}, () => {
			}, "Are you sure you want to buy?");
		} else {
			Dictionary<string, string> attributes = new Dictionary<string, string> ();
			attributes.Add ("weapon", GunData.GetGunName (IDFocus));

			attributes = new Dictionary<string, string> ();
			attributes.Add("mission",MissionData.MissionToRun.ToString());

			popupController.ShowBuyItemNoEnoughtNormalPopup (GunData.GetGunCost (IDFocus, 0), () => {
				menuController.ShowShop (string.Empty);
			
			}, () => {
		
			}, "You don't have enough silver!");
		}

		UpdateStats ();
	}

	public void UnlockGoldWeapon ()
	{
		// Gold unlock compares only the gold balance with GetGunGoldUnlock. After buying, it
		// always opens the equip panel, even in the tutorial.
		if (VirtualCurrencyController.VirtualCurrencyBalance (CurrencyEnum.GoldCoins.ToString ()) >= GunData.GetGunGoldUnlock (IDFocus)) {
			popupController.ShowBuyItemGoldPopup (GunData.GetGunGoldUnlock (IDFocus), () => {
				GunData.GunBuy(IDFocus);

				Dictionary<string,string> attributes = new Dictionary<string,string>();
				attributes.Add("weapon",GunData.GetGunName(IDFocus));

				attributes = new Dictionary<string, string> ();
				attributes.Add("mission",MissionData.MissionToRun.ToString());

				VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), GunData.GetGunGoldUnlock (IDFocus),"UnkWpn"+IDFocus.ToString(),1);
				UpdateStats ();
				this.EquipWeapon ();
				SwrveUserAttributesManager.WeaponUpdate();
			}, () => {

			}, "Are you sure you want to buy?");

		} else {
			
			Dictionary<string, string> attributes = new Dictionary<string, string> ();
			attributes.Add ("weapon", GunData.GetGunName (IDFocus));
			attributes = new Dictionary<string, string> ();
			attributes.Add("mission",MissionData.MissionToRun.ToString());

			popupController.ShowBuyItemNoEnoughtGoldPopup (GunData.GetGunGoldUnlock (IDFocus), () => {

				attributes = new Dictionary<string, string> ();
				attributes.Add ("hard_price", GunData.GetGunGoldUnlock (IDFocus).ToString ());
				attributes.Add ("hard_owned_amount", VirtualCurrencyController.VirtualCurrencyBalance (CurrencyEnum.GoldCoins.ToString ()).ToString ());
				menuController.ShowShop (string.Empty);
			}, () => {
				attributes = new Dictionary<string, string> ();
				attributes.Add ("hard_price", GunData.GetGunGoldUnlock (IDFocus).ToString ());
				attributes.Add ("hard_owned_amount", VirtualCurrencyController.VirtualCurrencyBalance (CurrencyEnum.GoldCoins.ToString ()).ToString ());
			}, "You don't have enough gold!");
		}
	}
	/// <summary>
	/// Offers a paid cooldown only when the gun is at least half overheated; below that the call
	/// does nothing.
	/// </summary>
	public void CoolDownWeapon() {
		money = 0;
		// 1f* makes the ratio a float division: 30 overheated of a limit of 50 gives 0.6, which
		// qualifies.
		if (1f*GunData.GetGunOVERHEATED (IDFocus) / GunData.GetGunOVERHEAT ( IDFocus,0) >= 0.5f) {
			money = GunData.GetGunOVERHEATCost (IDFocus,0);
			if (VirtualCurrencyController.VirtualCurrencyBalance (CurrencyEnum.NormalCoins.ToString ()) >= (int)money) {
				popupController.ShowBuyItemNormalPopup ((int)money, () => {
					// Confirming debits the stored price and resets the gun's overheat count to 0.
					VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.NormalCoins.ToString (), (int)money,"ColDwnWpn"+IDFocus.ToString(),1);
					GunData.SetGunOVERHEATED (IDFocus, 0);
					UpdateStats ();
				}, () => {
				}, "Are you sure\n you want to cool down?");
			} else {
				popupController.ShowBuyItemNoEnoughtNormalPopup ((int)money, () => {
					menuController.ShowShop (string.Empty);
				}, () => {
				}, "You don't have enough silver!");
			}
		}
	}

}
