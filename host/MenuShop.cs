// Menu3.0 shop part: the shop pane (bank, boosts and items tabs, scroll bar), the first purchase
// bonus panel, the special offer badge and the starter gift, as the scene's inspector sets them.
using System.Globalization;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildShopPanes(GameObject menu)
		{
			var mc = menu.GetComponent<MenuController>();
			var shop = Kit.Add<ShopController>("Shop", menu);
			shop.menuController = mc;
			mc.shopController = shop.gameObject;
			// The tabs are pages of the right book, off screen until Show; they start active so
			// their lists build (and set their instances) at scene start.
			foreach (var tab in new[] { shop.ItemsMenu, shop.BoostMenu, shop.BankMenu })
				tab.transform.SetParent(shop.RightBook.transform, false);
			shop.LeftBook.transform.localPosition = new Vector3(-520f, 0f, 0f);
			shop.RightBook.transform.localPosition = new Vector3(800f, 0f, 0f);
			shop.Fade.SetActive(false);
			shop.FirstPurchaseBonus.transform.localPosition = new Vector3(0f, -790f, 0f);
			Kit.Wire(shop.FirstPurchaseBonus.AddComponent<ShopFirstPurchaseBonus>()).shopController = shop;

			// Bank: the pack row the menu made, one pack a column, and its scroll bar.
			var bank = menu.transform.Find("Bank").GetComponent<BankItemsController>();
			bank.transform.SetParent(shop.BankMenu.transform, false);
			shop.bankItemsController = bank;
			string[] packs = { "GOLD1", "GOLD2", "GOLD3", "SILVER1", "SILVER2" };
			bank.BankItems = new GameObject[packs.Length];
			for (int i = 0; i < packs.Length; i++)
			{
				var p = Kit.Obj(packs[i], bank.gameObject).AddComponent<SinglePurchaseItem>();
				p.ID = "";
				p.IAPKey = "item" + (i + 1);
				p.IAPValue = packs[i];
				p.Price = Kit.Text("Price", p.gameObject, "$" + PurchaseData.GetRealPriceInUSD(packs[i]).ToString(CultureInfo.InvariantCulture));
				if (i < 3) p.Gold = Kit.Text("Gold", p.gameObject); else p.Silver = Kit.Text("Silver", p.gameObject);
				bank.BankItems[i] = p.gameObject;
			}
			Kit.Obj("BuyButton", shop.BankMenu).AddComponent<BuyButtonInShop>();
			// On the fade, which stays on screen while the shop shows: ScrollBar measures its track
			// once, on Awake (the first Show), and the right book is off screen before that.
			var bar = Kit.Obj("ScrollBar", shop.Fade).AddComponent<ShopScrollBar>();
			bar.gameObject.AddComponent<SpriteRenderer>();
			bar.transform.localScale = new Vector3(10f, 1f, 1f);
			var handle = Kit.Obj("Handle", shop.Fade);
			handle.AddComponent<SpriteRenderer>();
			handle.transform.localScale = new Vector3(2f, 1f, 1f);
			bar.bar = handle.transform;
			bar.renderers = new[] { bar.GetComponent<SpriteRenderer>(), handle.GetComponent<SpriteRenderer>() };
			// Only the bank list is a ShopPosition: every tab's entry scrolls it.
			bar.items = new ShopPosition[] { bank, bank, bank };

			// Items: grenade and medkit packs, in the order of ShopItemController.Buy's cases.
			var items = Kit.Obj("Items", shop.ItemsMenu).AddComponent<ShopItemController>();
			var itemRow = Kit.Prefab<ShopItem>("ShopItem", items.gameObject);
			itemRow.ColorBg.SetActive(false);
			items.ShopItemPrefab = itemRow.gameObject;
			items.popupController = mc.popupController;
			items.upperBarcontroller = mc.upperBarcontroller;
			var grenade = new Sprite { name = "Grenade" };
			var medkit = new Sprite { name = "Medkit" };
			items.shopItemObjects = new[]
			{
				new ShopItemObject { FirstSprite = grenade, FirstAmount = 10, SecondSprite = medkit, SecondAmount = 10, Cost = 50, BgColored = true },
				new ShopItemObject { FirstSprite = grenade, FirstAmount = 3, SecondSprite = medkit, SecondAmount = 3, Cost = 17 },
				new ShopItemObject { FirstSprite = grenade, FirstAmount = 10, Cost = 33 },
				new ShopItemObject { FirstSprite = medkit, FirstAmount = 10, Cost = 24 },
				new ShopItemObject { FirstSprite = grenade, FirstAmount = 3, Cost = 11 },
				new ShopItemObject { FirstSprite = medkit, FirstAmount = 3, Cost = 8 },
				new ShopItemObject { FirstSprite = grenade, FirstAmount = 1, Cost = 4 },
				new ShopItemObject { FirstSprite = medkit, FirstAmount = 1, Cost = 3 },
			};
			Kit.Wire(items);
			shop.shopItemController = items;

			// Boosts: the three permanent ones first (BoostItemController.Init skips them by index).
			var boosts = Kit.Obj("Boosts", shop.BoostMenu).AddComponent<BoostItemController>();
			boosts.BoostItemPrefab = Kit.Prefab<BoostItem>("BoostItem", boosts.gameObject).gameObject;
			boosts.shopController = shop;
			boosts.popupController = mc.popupController;
			boosts.BoostObjects = new[]
			{
				Boost("Infinite bullets", BoostEnum.INFINITE_BULLETS, 10, true, 1000),
				Boost("No reload", BoostEnum.NO_RELOAD, 5, true, 300),
				Boost("Armor piercing bullets", BoostEnum.ARMOR_PIERCING_BULLET, 7, true, 500),
				Boost("Power up +50%", BoostEnum.POWER_UP, 3, false, 8),
				Boost("Fire rate +30%", BoostEnum.FIRE_RATE_UP, 2, false, 6),
				Boost("Double cash", BoostEnum.DOUBLE_CASH, 4, false, 10),
				Boost("Double experience", BoostEnum.DOUBLE_EXPERIENCE, 1, false, 8),
				Boost("Double fatal", BoostEnum.DOUBLE_FATAL, 1, false, 5),
			};
			Kit.Wire(boosts);
			Kit.Obj("BuyBoost", shop.BoostMenu).AddComponent<BuyBoostItemButton>();
			shop.boostItemController = boosts;

			// Special offer: the controller listens for remote config, the badge shows the time left.
			Kit.Obj("SpecialOffer", menu).AddComponent<SpecialOfferController>();
			var offer = Kit.Obj("SpecialOfferButton", menu).AddComponent<SpecialOfferButton>();
			offer.Offer = Kit.Obj("Offer", offer.gameObject, false);
			offer.TimeLeft = Kit.Text("TimeLeft", offer.Offer);

			// The gun pictures by gun ID (kept across scenes; the first one made stays).
			var guns = Kit.Obj("WeaponSprites").AddComponent<WeaponSpriteController>();
			guns.gunsInfo = new Gun[4];
			for (int i = 0; i < guns.gunsInfo.Length; i++)
				guns.gunsInfo[i] = new Gun { ID = i + 1, GunTexture = new Sprite { name = "Gun" + (i + 1) } };

			// Starter gift: the plain option and the video option (the kill switch may swap them).
			var gift = Kit.Obj("StarterGift", menu).AddComponent<StarterGift>();
			var plain = Kit.Obj("Plain", gift.gameObject);
			var video = Kit.Obj("Video", gift.gameObject);
			plain.transform.localPosition = new Vector3(-200f, 0f, 0f);
			video.transform.localPosition = new Vector3(200f, 0f, 0f);
			gift.AdNoadObjects = new[] { plain.transform, video.transform };
			gift.hardCurrencyWithoutVideoAdTextMesh = Kit.Text("Gold", plain);
			gift.softCurrencyWithoutVideoAdTextMesh = Kit.Text("Silver", plain);
			gift.weaponIDWithoutVideoAdSpriteRenderer = Kit.Obj("Gun", plain).AddComponent<SpriteRenderer>();
			gift.hardCurrencyWithVideoAdTextMesh = Kit.Text("Gold", video);
			gift.softCurrencyWithVideoAdTextMesh = Kit.Text("Silver", video);
			gift.weaponIDWithVideoAdSpriteRenderer = Kit.Obj("Gun", video).AddComponent<SpriteRenderer>();
		}

		static BoostObject Boost(string name, BoostEnum boost, int lvLock, bool unlimited, int cost)
		{
			return new BoostObject { Name = name, boost = boost, BoostTexture = new Sprite { name = boost.ToString() }, LvLock = lvLock, UnlimitedUse = unlimited, Cost = cost };
		}
	}
}
