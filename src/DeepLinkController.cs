/*
 * Turns a deep-link URI with the swrve scheme into query parameters and carries out every action
 * they name, in a fixed order. The order is special-offer removal, events, a store purchase,
 * currency gifts, menu navigation, currency-paid items, free items, overheat reset and a rewarded
 * video. RunAction is static and reaches the instance methods through the component stored in
 * Start, so Start must have run before such links arrive. A store purchase keeps its currency
 * bonus in the static Soft and Hard fields until onPurchaseComplete or onPurchaseFailed fires, and
 * both handlers then unsubscribe themselves. The remove_special_offer flag is set at the top of
 * each RunAction and read again by PurchaseItem, GiftItem and onPurchaseComplete.
 */
using System;
using System.Collections.Specialized;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using UnityEngine;

public class DeepLinkController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start; RunAction reaches Purchase, GoTo, PurchaseItem and GiftItem through it,
	/// so those actions need a started component.
	/// </summary>
	static DeepLinkController instance;
	/// <summary>
	/// Soft currency bonus for the store purchase in progress: Purchase sets it, onPurchaseComplete
	/// credits it as NormalCoins when positive, and both purchase handlers reset it to 0.
	/// </summary>
	public static int Soft = 0;
	/// <summary>
	/// Hard currency bonus for the store purchase in progress, handled like Soft but credited as
	/// GoldCoins.
	/// </summary>
	public static int Hard = 0;
	/// <summary>
	/// Per-link flag from the remove_special_offer parameter, read by PurchaseItem, GiftItem and
	/// onPurchaseComplete; the last reads it whenever the store reports back, which can be after
	/// RunAction has returned.
	/// </summary>
	static bool remove_special_offer = false;

	// Use this for initialization
	void Start ()
	{
		instance = this;
	}

	static string val1 = string.Empty;

	/// <summary>
	/// Runs every action whose parameter is present and non-empty; parameters are handled in the
	/// order of the blocks below, not the order they appear in the link, and one link can trigger
	/// several actions.
	/// </summary>
	public static void RunAction (string msg)
	{
		// Cleared first so that a flag from an earlier link does not carry into this one.
		remove_special_offer = false;

		// new Uri throws UriFormatException when msg is not an absolute URI; a URI with any scheme
		// other than swrve is parsed and then ignored.
		Uri uri = new Uri (msg);
		if (uri.Scheme == "swrve") {
			NameValueCollection query = new NameValueCollection ();

			// Uri.Query starts with '?' and is in escaped form, so the values below are not
			// URL-decoded: for ?event=a%20b the event sent is a%20b.
			string[] args = Regex.Split (uri.Query.TrimStart (new char[]{ '?' }), "&");
			foreach (string arg in args) {
				string[] gp = Regex.Split (arg, "=");
				// Only an exact key=value pair keeps its value; a bare key such as goto, or a pair
				// with a second '=' such as a=1=2, is stored with an empty value and so counts as
				// absent below.
				if (gp.Length == 2) {
					// NameValueCollection joins repeated keys with commas, so event=a&event=b
					// reads back as a,b and the split below sends both events.
					query.Add (gp [0], gp [1]);
				} else {
					query.Add (gp [0], string.Empty);
				}
			}
				
			// The offer is removed right away, and the flag stays set so the purchase and gift
			// paths remove it again after they grant something.
			if (!string.IsNullOrEmpty (query.Get ("remove_special_offer"))) {
				remove_special_offer = bool.Parse (query.Get ("remove_special_offer"));
				if (remove_special_offer) {
					SpecialOfferController.RemoveSpecialOffer ();
				}
			}

			if (!string.IsNullOrEmpty (query.Get ("event"))) {
				string[] events = query.Get ("event").Split (new char[]{ ',' });
				for (int i = 0; i < events.Length; i++) {
					SwrveEventsController.SendEvent (events [i]);
				}
				// Sends the events queued by the loop above in one go.
				SwrveComponent.Instance.SDK.SendQueuedEvents ();
			}

			// Starts a store purchase for the given SKU; currency_soft and currency_hard are
			// optional bonuses credited only when the purchase completes, and TryParse turns a
			// non-numeric value into 0.
			if (!string.IsNullOrEmpty (query.Get ("purchase_iap"))) {
				int currency_soft = 0;
				int currency_hard = 0;
				if (!string.IsNullOrEmpty (query.Get ("currency_soft"))) {
					int.TryParse (query.Get ("currency_soft"), out currency_soft);
				}
				if (!string.IsNullOrEmpty (query.Get ("currency_hard"))) {
					int.TryParse (query.Get ("currency_hard"), out currency_hard);
				}

				instance.Purchase (query.Get ("purchase_iap"), currency_soft, currency_hard);
			}

			if (!string.IsNullOrEmpty (query.Get ("gift_currency_soft"))) {
				// Gift credits need no balance and happen at once: gift_currency_soft goes to
				// NormalCoins, gift_currency_hard to GoldCoins, and the top bar is refreshed after
				// each.
				VirtualCurrencyController.CreditVirtualCurrency (CurrencyEnum.NormalCoins.ToString (), int.Parse (query.Get ("gift_currency_soft")));
				UpperBarcontroller.UpdateUpperBarStats ();
			}
				
			if (!string.IsNullOrEmpty (query.Get ("gift_currency_hard"))) {
				VirtualCurrencyController.CreditVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), int.Parse (query.Get ("gift_currency_hard")));
				UpperBarcontroller.UpdateUpperBarStats ();
			}

			if (!string.IsNullOrEmpty (query.Get ("goto"))) {
				instance.GoTo (query.Get ("goto"));
			}

			// purchase_item, item_amount and item_X are parallel comma lists matched by index, so
			// item_amount and item_X need at least as many entries as purchase_item. For
			// purchase_item=Grnd,UnkWpn&item_amount=2,1&item_X=0,7 this buys 2 grenades, then
			// weapon 7; an amount or X that fails TryParse becomes 0.
			if (!string.IsNullOrEmpty (query.Get ("purchase_item"))) {
				List<PurchaseItemDeepLink> purchaseLists = new List<PurchaseItemDeepLink> ();
				string[] purchase_items = query.Get ("purchase_item").Split (new char[]{ ',' });
				string[] purchase_item_amounts = query.Get ("item_amount").Split (new char[]{ ',' });
				string[] purchase_item_Xs = query.Get ("item_X").Split (new char[]{ ',' });
				for (int i = 0; i < purchase_items.Length; i++) {
					PurchaseItemDeepLink item = new PurchaseItemDeepLink ();
					item.purchase_item = purchase_items [i];
					int.TryParse (purchase_item_amounts [i], out item.amount);
					int.TryParse (purchase_item_Xs [i], out item.x);
					purchaseLists.Add (item);
				}

				int currency_soft = 0;
				int currency_hard = 0;
				string no_currency_event = string.Empty;
				if (!string.IsNullOrEmpty (query.Get ("currency_soft"))) {
					int.TryParse (query.Get ("currency_soft"), out currency_soft);
				}
				if (!string.IsNullOrEmpty (query.Get ("currency_hard"))) {
					int.TryParse (query.Get ("currency_hard"), out currency_hard);
				}				
				if (!string.IsNullOrEmpty (query.Get ("no_currency_event"))) {
					no_currency_event = query.Get ("no_currency_event");
				}

				// Each item is checked and charged separately with the same currency_soft and
				// currency_hard, so currency_soft=100 with two items costs 100 for each item the
				// balance still covers when its turn comes.
				for (int i = 0; i < purchaseLists.Count; i++) {
					instance.PurchaseItem (purchaseLists [i].purchase_item, currency_soft, currency_hard, purchaseLists [i].amount, no_currency_event, purchaseLists [i].x);
				}
			}

			// Uses the same parallel lists as purchase_item, but each entry goes through GiftItem,
			// with no currency check or debit.
			if (!string.IsNullOrEmpty (query.Get ("gift_item"))) {
				List<PurchaseItemDeepLink> purchaseLists = new List<PurchaseItemDeepLink> ();
				string[] purchase_items = query.Get ("gift_item").Split (new char[]{ ',' });
				string[] purchase_item_amounts = query.Get ("item_amount").Split (new char[]{ ',' });
				string[] purchase_item_Xs = query.Get ("item_X").Split (new char[]{ ',' });
				for (int i = 0; i < purchase_items.Length; i++) {
					PurchaseItemDeepLink item = new PurchaseItemDeepLink ();
					item.purchase_item = purchase_items [i];
					int.TryParse (purchase_item_amounts [i], out item.amount);
					int.TryParse (purchase_item_Xs [i], out item.x);
					purchaseLists.Add (item);
				}

				for (int i = 0; i < purchaseLists.Count; i++) {
					instance.GiftItem (purchaseLists [i].purchase_item, purchaseLists [i].amount, purchaseLists [i].x);
				}
			}

			// Only the current primary weapon has its overheat value set back to 0.
			if (!string.IsNullOrEmpty (query.Get ("remove_overheat"))) {				
				int primaryWeapon = GunData.GetPrimaryWeapon ();
				GunData.SetGunOVERHEATED (primaryWeapon, 0);

				WeaponController.instance.UpdateStats ();
			}

			// The rewards are read now and captured by the delegate below, which grants them only
			// when WatchVideo raises VideoWatchedAction.
			if (!string.IsNullOrEmpty (query.Get ("watch_video"))) {
				if (MoPubUniversal.IsVideoInterstitialReady (AdManager._interstitialVideoAdUnitId)) {
					List<PurchaseItemDeepLink> purchaseList = new List<PurchaseItemDeepLink> ();
					int currency_soft = 0;
					int currency_hard = 0;
					// item is optional; without it the video grants only currency.
					if (!string.IsNullOrEmpty (query.Get ("item"))) {
						string[] purchase_items = query.Get ("item").Split (new char[]{ ',' });
						string[] purchase_item_amounts = query.Get ("item_amount").Split (new char[]{ ',' });
						string[] purchase_item_Xs = query.Get ("item_X").Split (new char[]{ ',' });
						for (int i = 0; i < purchase_items.Length; i++) {
							PurchaseItemDeepLink item = new PurchaseItemDeepLink ();
							item.purchase_item = purchase_items [i];
							int.TryParse (purchase_item_amounts [i], out item.amount);
							int.TryParse (purchase_item_Xs [i], out item.x);
							purchaseList.Add (item);
						}
					}
					if (!string.IsNullOrEmpty (query.Get ("currency_soft"))) {
						currency_soft = int.Parse (query.Get ("currency_soft"));
						UpperBarcontroller.UpdateUpperBarStats ();
					}
					if (!string.IsNullOrEmpty (query.Get ("currency_hard"))) {
						currency_hard = int.Parse (query.Get ("currency_hard"));
					}

					// Both credits run even when an amount is 0; soft goes to NormalCoins and hard
					// to GoldCoins, as with the gift parameters.
					WatchVideo.VideoWatchedAction += delegate {
						for (int i = 0; i < purchaseList.Count; i++) {
							instance.GiftItem (purchaseList [i].purchase_item, purchaseList [i].amount, purchaseList [i].x);
						}
						VirtualCurrencyController.CreditVirtualCurrency (CurrencyEnum.NormalCoins.ToString (), currency_soft);
						VirtualCurrencyController.CreditVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), currency_hard);
						UpperBarcontroller.UpdateUpperBarStats ();
					};
					AdColonyManager.ShowAd ();
				} else {
					// With no video ready nothing is granted and only this error event is sent.
					SwrveEventsController.SendEvent ("Error.Deeplink_watchvideo_novideo");
				}
			}
		}
	}

	/// <summary>
	/// Starts a store purchase through Unibiller for the purchasable item whose Id equals sku. A
	/// SKU that PurchaseData.NormalPurchaseSKU rejects is handled as a weapon purchase: the weapon
	/// id from SpecialPurchaseData is parsed as an int, and if that gun is already bought, an error
	/// event naming the id is sent and nothing else happens.
	/// </summary>
	void Purchase (string sku, int soft = 0, int hard = 0)
	{
		if (!PurchaseData.NormalPurchaseSKU (sku)) {
			if (GunData.GunIsBought (int.Parse (SpecialPurchaseData.GetWeaponIDByIAPID (sku)))) {
				SwrveEventsController.SendEvent ("error.already_own_weapon_" + SpecialPurchaseData.GetWeaponIDByIAPID (sku));
				return;
			}				
		}

		// Stored before the purchase starts, because the result arrives later through
		// onPurchaseComplete, which reads these fields.
		Soft = soft;
		Hard = hard;

		// Linear search by Id; when no item matches, no handlers are attached and no purchase
		// starts.
		for (int i = 0; i < Unibiller.AllPurchasableItems.Length; i++) {
			if (Unibiller.AllPurchasableItems [i].Id == sku) {
				// Attached just before initiatePurchase and removed again by whichever of
				// onPurchaseComplete or onPurchaseFailed fires.
				Unibiller.onPurchaseComplete += onPurchaseComplete;
				Unibiller.onPurchaseFailed += onPurchaseFailed;
				Unibiller.initiatePurchase (Unibiller.AllPurchasableItems [i]);
				return;
			}
		}
	}

	/// <summary>
	/// Maps a goto value to a MenuController pane. Names must match exactly, case included, an
	/// unknown name does nothing, and each pane opens only while MenuController.instance is not
	/// null.
	/// </summary>
	void GoTo (string name)
	{
		switch (name) {
		case "shop":
			{
				if (MenuController.instance != null) {
					MenuController.instance.ShowShop ();
				}
				break;
			}
		case "daily_task":
			{
				if (MenuController.instance != null) {
					MenuController.instance.ShowDailyTask ();
				}
				break;
			}
		case "mercenary_pane":
			{
				if (MenuController.instance != null) {
					MenuController.instance.ShowMercenaryPane ();
				}
				break;
			}
		case "weapon_pane":
			{
				if (MenuController.instance != null) {
					MenuController.instance.ShowWeaponPane ();
				}
				break;
			}
		case "profil_pane":
			{
				if (MenuController.instance != null) {
					MenuController.instance.ShowProfilPane ();
				}
				break;
			}
		case "slot_pane":
			{
				if (MenuController.instance != null) {
					MenuController.instance.ShowSlotPane ();
				}
				break;
			}
		case "options_pane":
			{
				if (MenuController.instance != null) {
					MenuController.instance.ShowOptionsPane ();
				}
				break;
			}
		}
	}

	/// <summary>
	/// Grants one item in exchange for virtual currency. Nothing changes unless both balances cover
	/// currency_soft and currency_hard; when they do, the item's case runs first and both
	/// currencies are debited after it.
	/// </summary>
	void PurchaseItem (string purchase_item, int currency_soft = 0, int currency_hard = 0, int amount = 1, string noCurrency = "", int X = -1)
	{				
		// Both checks use >=, so a cost of 0 passes whenever the balance is not negative, and a
		// link without currency parameters grants the item without charge.
		if (VirtualCurrencyController.VirtualCurrencyBalance (CurrencyEnum.NormalCoins.ToString ()) >= currency_soft
		    && VirtualCurrencyController.VirtualCurrencyBalance (CurrencyEnum.GoldCoins.ToString ()) >= currency_hard) {
			switch (purchase_item) {
			case "Grnd":
				{
					// Counts are added directly from amount, which comes from item_amount; an
					// amount that failed to parse is 0 and adds nothing.
					Global.Grenade += amount;
					
					ShopItemController.instance.UpdateAmount ();
					break;
				}

			case "Mdkt":
				{
					Global.Medkit += amount;

					ShopItemController.instance.UpdateAmount ();
					break;
				}

			case "GrnMdk":
				{
					// The combined item adds the same amount to both medkits and grenades.
					Global.Medkit += amount;
					Global.Grenade += amount;

					ShopItemController.instance.UpdateAmount ();
					break;
				}

			case "DBLE_FTAL":
				{
					// Timed boosts stack by amount through Global.AddBoostAmount.
					Global.AddBoostAmount (BoostEnum.DOUBLE_FATAL, amount);

					BoostItemController.instance.UpdateBoostAmount ();
					break;
				}

			case "DBLE_XP":
				{
					Global.AddBoostAmount (BoostEnum.DOUBLE_EXPERIENCE, amount);

					BoostItemController.instance.UpdateBoostAmount ();
					break;
				}

			case "FRE_RTE_UP":
				{
					Global.AddBoostAmount (BoostEnum.FIRE_RATE_UP, amount);

					BoostItemController.instance.UpdateBoostAmount ();
					break;
				}

			case "POWER_UP":
				{
					Global.AddBoostAmount (BoostEnum.POWER_UP, amount);

					BoostItemController.instance.UpdateBoostAmount ();
					break;
				}

			case "DBLE_CASH":
				{
					Global.AddBoostAmount (BoostEnum.DOUBLE_CASH, amount);

					BoostItemController.instance.UpdateBoostAmount ();
					break;
				}

			case "ARM_PRC_BL":
				{
					// For these one-time boosts this code treats a stored amount of -1 as owned:
					// any other value is replaced by -1, and a -1 already in place only sends
					// error.already_own.
					if (Global.GetBoostAmountICloude (BoostEnum.ARMOR_PIERCING_BULLET) != -1) {
						Global.SetBoostAmountICloude (BoostEnum.ARMOR_PIERCING_BULLET, -1);
					} else {
						SwrveEventsController.SendEvent ("error.already_own");
					}

					BoostItemController.instance.UpdateBoostAmount ();
					break;
				}
			case "NO_RELOAD":
				{
					if (Global.GetBoostAmountICloude (BoostEnum.NO_RELOAD) != -1) {
						Global.SetBoostAmountICloude (BoostEnum.NO_RELOAD, -1);
					} else {
						SwrveEventsController.SendEvent ("error.already_own");
					}

					BoostItemController.instance.UpdateBoostAmount ();
					break;
				}
			case "INFNT_BL":
				{
					if (Global.GetBoostAmountICloude (BoostEnum.INFINITE_BULLETS) != -1) {
						Global.SetBoostAmountICloude (BoostEnum.INFINITE_BULLETS, -1);
					} else {
						SwrveEventsController.SendEvent ("error.already_own");
					}

					BoostItemController.instance.UpdateBoostAmount ();
					break;
				}

			case "UpgWpn":
				{
					// Raises the current primary weapon straight to its upgrade count: level 2 of
					// 5 becomes 5, while a weapon already at 5 only sends the error event.
					int currentGun = GunData.GetPrimaryWeapon ();
					if (GunData.GetGunUpgradeLv (currentGun) < GunData.GetGunUpgradeCount (currentGun)) {
						GunData.SetGunUpgradeLv (currentGun, GunData.GetGunUpgradeCount (currentGun));
					} else {
						SwrveEventsController.SendEvent ("error.already_own");
					}

					WeaponController.instance.UpdateStats ();
					SwrveUserAttributesManager.WeaponUpdate ();
					break;
				}
			case "UnkWpn":
				{
					// X comes from item_X and is passed on every call from RunAction, so it is -1
					// only when item_X holds -1; a value that fails to parse arrives as 0.
					if (X != -1 && !GunData.GunIsBought (X)) {
						GunData.GunBuy (X);
					} else {
						SwrveEventsController.SendEvent ("error.already_own");
					}

					WeaponController.instance.UpdateStats ();
					SwrveUserAttributesManager.WeaponUpdate ();
					break;
				}

			case "WeaponAmmo":
				{
					int currentGun = GunData.GetPrimaryWeapon ();
					// BuyCS runs once per unit of amount on the primary weapon; an amount of 0 or
					// less makes no call.
					for (int i = 0; i < amount; i++) {
						GunData.BuyCS (currentGun);
					}

					WeaponController.instance.UpdateStats ();
					SwrveUserAttributesManager.WeaponUpdate ();
					break;
				}

			case "UnkMcn":
				{
					if (X != -1 && !MercenaryData.MercenaryIsBought (X)) {
						MercenaryData.MercenaryBuy (X);
					} else {
						SwrveEventsController.SendEvent ("error.already_own");
					}
					// OnMercenaryUnlock is reported on both branches, whether or not a mercenary
					// was bought.
					SwrveUserAttributesManager.OnMercenaryUnlock ();

					MercenaryController.instance.UpdateMercenary ();
					break;
				}

			case "ScryGunUnk":
				{
					if (!GunData.SecondaryGunIsUnlocked ()) {
						GunData.SecondaryGunUnlock ();
					} else {
						SwrveEventsController.SendEvent ("error.already_own");
					}

					WeaponController.instance.UpdateStats ();
					break;
				}

			case "ArmrRepr":
				{
					// Needs player level 5 or higher and armor below its maximum; the repair
					// refills Armor to ArmorMAX in one step.
					if (Global.Lvl >= 5 && Global.Armor != Global.ArmorMAX) {
						Global.Armor = Global.ArmorMAX;
					} else {
						SwrveEventsController.SendEvent ("error.already_ownorlv");
					}

					MissionArmory.instance.ArmorUpdate ();

					break;
				}

			case "ArmrUpg":
				{
					// From any ArmorLv below 10, and at player level 5 or higher, the upgrade
					// jumps straight to ArmorLv 10 with ArmorMAX 150.
					if (Global.Lvl >= 5 && Global.ArmorLv < 10) {
						Global.ArmorLv = 10;
						Global.ArmorMAX = 150;
					} else {
						SwrveEventsController.SendEvent ("error.already_ownorlv");
					}
					
					MissionArmory.instance.ArmorUpdate ();

					break;
				}

			// Item names with no case grant nothing here.
			default:
				break;
			}

			// The debit label joins the item name and amount, so Grnd with amount 3 is recorded as
			// Grnd3.
			VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.NormalCoins.ToString (), currency_soft, purchase_item + amount.ToString (), 1);
			VirtualCurrencyController.DebitVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), currency_hard, purchase_item + amount.ToString (), 1);
			UpperBarcontroller.UpdateUpperBarStats ();

			if (remove_special_offer) {
				SpecialOfferController.RemoveSpecialOffer ();
			}
		} else {
			// When either balance is short, the optional no_currency_event name is sent and the
			// shop is shown instead.
			if (noCurrency != string.Empty) {
				SwrveEventsController.SendEvent (noCurrency);
			}

			if (MenuController.instance != null) {
				MenuController.instance.ShowShop ();
			}
		}
	}

	/// <summary>
	/// Applies the same item cases as PurchaseItem without checking or debiting any currency;
	/// RunAction uses it for gift_item links and for rewards after a watched video.
	/// </summary>
	void GiftItem (string purchase_item, int amount = 1, int X = -1)
	{
		switch (purchase_item) {
		case "Grnd":
			{
				Global.Grenade += amount;

				ShopItemController.instance.UpdateAmount ();
				break;
			}

		case "Mdkt":
			{
				Global.Medkit += amount;

				ShopItemController.instance.UpdateAmount ();
				break;
			}

		case "GrnMdk":
			{
				Global.Medkit += amount;
				Global.Grenade += amount;

				ShopItemController.instance.UpdateAmount ();
				break;
			}

		case "DBLE_FTAL":
			{
				Global.AddBoostAmount (BoostEnum.DOUBLE_FATAL, amount);

				BoostItemController.instance.UpdateBoostAmount ();
				break;
			}

		case "DBLE_XP":
			{
				Global.AddBoostAmount (BoostEnum.DOUBLE_EXPERIENCE, amount);
				BoostItemController.instance.UpdateBoostAmount ();
				break;
			}

		case "FRE_RTE_UP":
			{
				Global.AddBoostAmount (BoostEnum.FIRE_RATE_UP, amount);

				BoostItemController.instance.UpdateBoostAmount ();
				break;
			}

		case "POWER_UP":
			{
				Global.AddBoostAmount (BoostEnum.POWER_UP, amount);
				BoostItemController.instance.UpdateBoostAmount ();
				break;
			}

		case "DBLE_CASH":
			{
				Global.AddBoostAmount (BoostEnum.DOUBLE_CASH, amount);
				BoostItemController.instance.UpdateBoostAmount ();
				break;
			}

		case "ARM_PRC_BL":
			{
				if (Global.GetBoostAmountICloude (BoostEnum.ARMOR_PIERCING_BULLET) != -1) {
					Global.SetBoostAmountICloude (BoostEnum.ARMOR_PIERCING_BULLET, -1);
				} else {
					SwrveEventsController.SendEvent ("error.already_own");
				}

				BoostItemController.instance.UpdateBoostAmount ();
				break;
			}
		case "NO_RELOAD":
			{
				if (Global.GetBoostAmountICloude (BoostEnum.NO_RELOAD) != -1) {
					Global.SetBoostAmountICloude (BoostEnum.NO_RELOAD, -1);
				} else {
					SwrveEventsController.SendEvent ("error.already_own");
				}

				BoostItemController.instance.UpdateBoostAmount ();
				break;
			}
		case "INFNT_BL":
			{
				if (Global.GetBoostAmountICloude (BoostEnum.INFINITE_BULLETS) != -1) {
					Global.SetBoostAmountICloude (BoostEnum.INFINITE_BULLETS, -1);
				} else {
					SwrveEventsController.SendEvent ("error.already_own");
				}
				BoostItemController.instance.UpdateBoostAmount ();
				break;
			}

		case "UpgWpn":
			{
				int currentGun = GunData.GetPrimaryWeapon ();
				if (GunData.GetGunUpgradeLv (currentGun) < GunData.GetGunUpgradeCount (currentGun)) {
					GunData.SetGunUpgradeLv (currentGun, GunData.GetGunUpgradeCount (currentGun));
				} else {
					SwrveEventsController.SendEvent ("error.already_own");
				}
				WeaponController.instance.UpdateStats ();
				SwrveUserAttributesManager.WeaponUpdate ();
				break;
			}
		case "UnkWpn":
			{
				if (X != -1 && !GunData.GunIsBought (X)) {
					GunData.GunBuy (X);
				} else {
					SwrveEventsController.SendEvent ("error.already_own");
				}
				WeaponController.instance.UpdateStats ();
				SwrveUserAttributesManager.WeaponUpdate ();
				break;
			}
		case "WeaponAmmo":
			{
				int currentGun = GunData.GetPrimaryWeapon ();

				for (int i = 0; i < amount; i++) {
					GunData.BuyCS (currentGun);
				}

				WeaponController.instance.UpdateStats ();
				SwrveUserAttributesManager.WeaponUpdate ();
				break;
			}

		case "UnkMcn":
			{
				if (X != -1 && !MercenaryData.MercenaryIsBought (X)) {
					MercenaryData.MercenaryBuy (X);
				} else {
					SwrveEventsController.SendEvent ("error.already_own");
				}
				SwrveUserAttributesManager.OnMercenaryUnlock ();

				MercenaryController.instance.UpdateMercenary ();
				break;
			}
		case "ScryGunUnk":
			{
				if (!GunData.SecondaryGunIsUnlocked ()) {
					GunData.SecondaryGunUnlock ();
				} else {
					SwrveEventsController.SendEvent ("error.already_own");
				}
				WeaponController.instance.UpdateStats ();
				break;
			}

		case "ArmrRepr":
			{
				if (Global.Lvl >= 5 && Global.Armor != Global.ArmorMAX) {
					Global.Armor = Global.ArmorMAX;
				} else {
					SwrveEventsController.SendEvent ("error.already_ownorlv");
				}
				MissionArmory.instance.ArmorUpdate ();

				break;
			}

		case "ArmrUpg":
			{
				if (Global.Lvl >= 5 && Global.ArmorLv < 10) {
					Global.ArmorLv = 10;
					Global.ArmorMAX = 150;
				} else {
					SwrveEventsController.SendEvent ("error.already_ownorlv");
				}
				MissionArmory.instance.ArmorUpdate ();

				break;
			}

		default:
			break;
		}

		// Removes the special offer after the gift when the current link asked for it.
		if (remove_special_offer) {
			SpecialOfferController.RemoveSpecialOffer ();
		}
	}

	/// <summary>
	/// Unibiller calls this once the store purchase succeeds. Hard is credited as GoldCoins and
	/// Soft as NormalCoins, each only when positive, and each is zeroed after crediting so the next
	/// purchase starts from 0.
	/// </summary>
	void onPurchaseComplete (PurchasableItem purchasableItem)
	{		
		if (remove_special_offer) {
			SpecialOfferController.RemoveSpecialOffer ();
		}

		if (Hard > 0) {
			VirtualCurrencyController.CreditVirtualCurrency (CurrencyEnum.GoldCoins.ToString (), Hard);
			Hard = 0;
		}
		if (Soft > 0) {
			VirtualCurrencyController.CreditVirtualCurrency (CurrencyEnum.NormalCoins.ToString (), Soft);
			Soft = 0;
		}

		UpperBarcontroller.UpdateUpperBarStats ();

		// Both handlers are detached so this purchase's callbacks do not run again on a later
		// store result.
		Unibiller.onPurchaseComplete -= onPurchaseComplete;
		Unibiller.onPurchaseFailed -= onPurchaseFailed;
	}

	void onPurchaseFailed (Unibill.PurchaseFailedEvent purchaseFailedEvent)
	{
		// A failed purchase drops the pending bonus without crediting it.
		Hard = 0;
		Soft = 0;

		Unibiller.onPurchaseComplete -= onPurchaseComplete;
		Unibiller.onPurchaseFailed -= onPurchaseFailed;
	}
}
