// The boot scenes: "NewLoader" (the first scene: NewLoader with its privacy prompt, and the
// InstantVideo promo that lives on across scenes), "Loader" (the legacy boot: Loader with the
// privacy policy popup, the content managers, the popup for the update gate and Tapjoy;
// Loader starts the MoPub ads itself), "QuickLoader" (launch routing) and "Intro_level1".
using MIVEFEN.Ads.Example;
using MIVEFEN.Other.Info;
using UnityEngine;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RegisterBoot()
		{
			Engine.RegisterScene(Boot, BuildNewLoader);
			Engine.RegisterScene("Loader", BuildLoader);
			Engine.RegisterScene("QuickLoader", () => { Bare(); Kit.Obj("QuickLoader").AddComponent<QuickLoader>(); });
			// Nothing in the scripts names an object of the intro level.
			Engine.RegisterScene("Intro_level1", Bare);
		}

		static void Bare()
		{
			Camera();
			Kit.Obj("Clicker").AddComponent<Clicker>();
		}

		static void BuildNewLoader()
		{
			Bare();
			// Before NewLoader: its Start sets the instance that NewLoader's Start downloads with.
			Kit.Obj("DownloadManager").AddComponent<DownloadManager>();

			var go = Kit.Obj("NewLoader");
			go.AddComponent<AudioListener>();
			var nl = go.AddComponent<NewLoader>();
			nl.Loading = Kit.Text("Loading", go);
			nl.Button = Kit.Obj("Button", go);
			// The prompt: its OK button sends CloseLoader to the loader, which hides the window.
			nl.privacyPolicyPopup = Kit.Obj("PrivacyPolicy", go, false);
			nl.privacyPolicyActive = Kit.Obj("Window", nl.privacyPolicyPopup);
			Kit.Text("Text", nl.privacyPolicyActive, "Privacy policy. Tap OK to accept.");
			Kit.Wire(nl, 2);

			// The rewarded-video promo button; it moves by its offset when shown.
			var promo = Kit.Obj("InstantVideoPromo");
			var iv = Kit.Obj("InstantVideo", promo);
			iv.transform.localPosition = new Vector3(-100f, 0f, 0f);
			Kit.Obj("Shine", iv).AddComponent<ShineAdColony>();
			iv.AddComponent<InstantVideo>().xMoveOffset = 200f;
		}

		static void BuildLoader()
		{
			Bare();

			var go = Kit.Obj("Loader");
			var loader = go.AddComponent<Loader>();
			loader.Loading = Kit.Text("Loading", go);
			loader.Button = Kit.Obj("Button", go);
			// A root object: Loader keeps it across the menu load. Close is its button and Back.
			var pp = Kit.Obj("PrivacyPolicy", null, false);
			Kit.Text("Text", pp, "Privacy policy. Tap OK to accept.");
			loader.privacyPolicyPopup = pp.AddComponent<PrivacyPolicy>();

			// The content update: ABTestManager keeps this object across scenes.
			var content = Kit.Obj("ContentManagers");
			content.AddComponent<ABTestManager>();
			content.AddComponent<ContentManager>();
			content.AddComponent<MilestoneContentManager>();

			// The popup the forced-version gate shows before any menu exists.
			var pc = Kit.Obj("Popups").AddComponent<PopupController>();
			pc.InfoPupup = Kit.Obj("Info", pc.gameObject, false);
			pc.InfoPopupDesc = Kit.Text("Desc", pc.InfoPupup);
			pc.BuyItemGoldPopup = Kit.Obj("BuyGold", pc.gameObject, false);
			pc.BuyItemNormalPopup = Kit.Obj("BuySilver", pc.gameObject, false);

			Kit.Obj("TapJoy").AddComponent<TapJoyAndroid>();
		}
	}
}
