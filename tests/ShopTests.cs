// Menu3.0 shop part: boost store, items store, bank, special offer, starter gift, and the rules
// they rest on.
using System;
using System.Threading;
using UnityEngine;
using Xunit;

namespace Tests
{
	public class ShopTests : Play
	{
		static string Text(string path) { return Host.Commands.Find(path).GetComponent<TextMesh>().text; }
		static bool Active(string path) { try { Host.Commands.Find(path); return true; } catch (ArgumentException) { return false; } }
		static void Gold(int amount) { VirtualCurrencyController.CreditVirtualCurrency("GoldCoins", amount); }

		static void OpenShop(int tab)
		{
			Load("Menu3.0");
			Run("call Menu ShowShop");
			Run("call Shop SwitchMenu " + tab);
		}

		static void Confirm() { Run("call Popups Button1"); Run("wait 0.1"); }

		[Fact]
		public void BoostStoreSellsCountedAndPermanentBoostsBehindLevelLocks()
		{
			OpenShop(1);
			Gold(310);
			Run("tap BoostItem(Clone)#8");  // double fatal, 5 gold, 2 uses
			Assert.Equal("5", Text("Popups/BuyGold/Amount"));
			Confirm();
			Assert.Equal("x2", Text("Boosts/DoubleFatal"));
			Assert.Equal("305", Text("Menu/UpperBar/Gold"));

			Run("tap BoostItem(Clone)#2");  // no reload, level 5
			Assert.Contains("unlocked at Level 5", Text("Popups/Info/Desc"));
			Confirm();
			Global.Lvl = 5;
			Run("tap BoostItem(Clone)#2");
			Confirm();
			Assert.Equal(-1, Global.GetBoostAmount(BoostEnum.NO_RELOAD));
			Assert.Equal("5", Text("Menu/UpperBar/Gold"));
			Assert.Equal("Armor piercing bullets", Text("BoostItem(Clone)#2/Name"));  // the bought row is gone
			Assert.False(Active("BoostItem(Clone)#8"));

			// A flick glides, then settles on a row by 0.08 of a row (9.6 units) a frame; a finger laid on
			// the list holds it still, while it glides and while it settles.
			var row = Host.Commands.Find("BoostItem(Clone)#1").transform;
			Press(row.gameObject, 0.5f);
			Release(0.52f);
			Assert.True(MaxStep(() => row.localPosition.y, 60) <= 20f);  // the snap's first frame shows two steps
			Assert.Equal(400f, row.localPosition.y, 3);
			Press(row.gameObject, 0.5f);
			Release(0.48f);
			Engine.Run(0.1f);
			Press(row.gameObject, 0.48f);
			Assert.Equal(0f, MaxStep(() => row.localPosition.y, 10));
			Release(0.48f);
			Press(row.gameObject, 0.48f);
			Engine.Step();  // the rows show the step the snap took on release
			Assert.Equal(0f, MaxStep(() => row.localPosition.y, 9));
			Release(0.48f);
			Engine.Run(2f);
			Assert.Equal(400f, row.localPosition.y, 3);
			Assert.Equal("5", Text("Menu/UpperBar/Gold"));
		}

		[Fact]
		public void ItemsStoreSellsPacksAndLabelsShowEachCount()
		{
			OpenShop(2);
			Gold(20);
			Run("tap ShopItem(Clone)#5");  // 3 grenades, 11 gold
			Confirm();
			Run("tap ShopItem(Clone)#8");  // 1 medkit, 3 gold
			Confirm();
			Assert.Equal("x3", Text("Items/GranadeAmount"));
			Assert.Equal("x1", Text("Items/MedkitAmount"));
			Assert.Equal("6", Text("Menu/UpperBar/Gold"));
			Assert.Equal(3, Global.Grenade);

			// A flick glides, then settles on a row by 0.08 of a row (9.6 units) a frame; a finger laid on
			// the list holds it still while it settles.
			var row = Host.Commands.Find("ShopItem(Clone)#1").transform;
			Press(row.gameObject, 0.5f);
			Release(0.52f);
			Assert.True(MaxStep(() => row.localPosition.y, 60) <= 20f);  // the snap's first frame shows two steps
			Assert.Equal(400f, row.localPosition.y, 3);
			Press(row.gameObject, 0.5f);
			Input.mousePosition = new Vector3(640f, 0.58f * Screen.height, 0f);
			Engine.Run(0.3f);
			Release(0.58f);
			Press(row.gameObject, 0.58f);
			Engine.Step();  // the rows show the step the snap took on release
			Assert.Equal(0f, MaxStep(() => row.localPosition.y, 9));
			Release(0.58f);
			Engine.Run(2f);
			Assert.Equal(400f, row.localPosition.y, 3);
			Assert.Equal("6", Text("Menu/UpperBar/Gold"));
		}

		[Fact]
		public void ShortOfGoldOffersTheBankAndTakesNothing()
		{
			OpenShop(2);
			Gold(10);
			Run("tap ShopItem(Clone)#1");  // 10 + 10, 50 gold
			Assert.Equal("You don't have enough gold!", Text("Popups/BuyGold/Desc"));
			Confirm();
			Assert.True(Active("Shop/RightBook/BankMenu"));
			Assert.False(Active("Shop/RightBook/ItemsMenu"));
			Assert.Equal(-1f, BankItemsController.instance.actualPosition);  // at the gold packs
			Assert.Equal("10", Text("Menu/UpperBar/Gold"));
			Assert.Equal(0, Global.Grenade);
		}

		[Fact]
		public void BankPacksCreditOnlyWhenPaidAndTheFirstPurchaseBonusOnce()
		{
			ShopController.InitUnibill();  // what the boot does (NewLoader, VirtualCurrencyManager.Init)
			Load("Menu3.0");
			Run("call Menu ShowShop");
			Run("tap GOLD1");
			Assert.Equal("0", Text("Menu/UpperBar/Gold"));
			Assert.False(Global.NoAds);

			Unibiller.TestPurchasesSucceed = true;
			Run("tap GOLD1");  // 25 gold, and the bonus: 50 gold, 10000 silver, 5 grenades...
			Assert.Equal("75", Text("Menu/UpperBar/Gold"));
			Assert.Equal("10000", Text("Menu/UpperBar/Silver"));
			Assert.True(Global.NoAds);
			Assert.Equal(5, Global.Grenade);
			Run("tap SILVER1");  // 2500 silver, no second bonus
			Assert.Equal("75", Text("Menu/UpperBar/Gold"));
			Assert.Equal("12500", Text("Menu/UpperBar/Silver"));
			Assert.Equal(5, Global.Grenade);
		}

		[Fact]
		public void SpecialOfferRunsForTheRemoteConfigsActiveTime()
		{
			using (new Server(Served))
			{
				Load("Menu3.0");
				for (int i = 0; i < 100 && !Active("SpecialOfferButton/Offer"); i++) { Thread.Sleep(20); Engine.Step(); }
				Engine.Step();
				Assert.StartsWith("23:59:", Text("SpecialOfferButton/Offer/TimeLeft"));  // active_time 24 hours
				Assert.Equal("special_offer_weapon", SpecialOfferController.GetCurrentSpecialOfferEvent());

				SpecialOfferController.RemoveSpecialOffer();  // what a deep link with remove_special_offer does
				Engine.Step();
				Assert.False(Active("SpecialOfferButton/Offer"));
				SpecialOfferController.Init();  // the same trigger event starts once per device
				Assert.Equal(TimeSpan.Zero, SpecialOfferController.TimeToEndOffer());
			}
		}

		[Fact]
		public void StarterGiftShowsItsGunsAndGetNowGrantsThePlainGiftOnce()
		{
			Load("Menu3.0");
			Assert.Equal("Gun2", Host.Commands.Find("StarterGift/Plain/Gun").GetComponent<SpriteRenderer>().sprite.name);
			Assert.Equal("Gun3", Host.Commands.Find("StarterGift/Video/Gun").GetComponent<SpriteRenderer>().sprite.name);
			Host.Commands.Find("StarterGift").SendMessage("WatchVideoAd");
			Engine.DestroyNow(AdManager.Instance.gameObject);  // the video is closed before its reward
			Run("call StarterGift GetNow");
			Assert.False(Active("StarterGift"));
			Assert.Equal("5", Text("Menu/UpperBar/Gold"));
			Assert.Equal("500", Text("Menu/UpperBar/Silver"));
			Assert.True(GunData.GunIsBought(2));
			AdManager.Instance.ShowRewardedVideo();  // a later video, another ad's
			Run("wait 0.1");
			Assert.False(GunData.GunIsBought(3));
			Load("Menu3.0");
			Assert.False(Active("StarterGift"));
		}

		[Fact]
		public void StarterGiftVideoReplacesThePlainGift()
		{
			PlayerPrefs.SetInt("TutorialDone", 1);
			Load("Menu3.0");
			Action closed = () => { Host.Commands.Find("StarterGift").SendMessage("WatchVideoAd"); Engine.DestroyNow(AdManager.Instance.gameObject); };
			closed();  // a video closed before its reward, on this load and the next
			Load("Menu3.0");
			closed();
			Run("call StarterGift WatchVideoAd");
			Run("back");
			Assert.False(Active("StarterGift"));
			Assert.Equal("15", Text("Menu/UpperBar/Gold"));
			Assert.Equal("1500", Text("Menu/UpperBar/Silver"));
			Assert.True(GunData.GunIsBought(3));
			Assert.False(GunData.GunIsBought(2));
		}

		[Fact]
		public void StarterGiftOfflineIsGrantedAtOnce()
		{
			Application.internetReachability = NetworkReachability.NotReachable;
			try { Load("Menu3.0"); }
			finally { Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; }
			Assert.False(Active("StarterGift"));
			Assert.Equal("5", Text("Menu/UpperBar/Gold"));
		}
	}
}
