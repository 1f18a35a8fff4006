/*
 * Drives the main menu scene. On start it sets up achievement progress, tutorial state, the slot
 * icon flag and any pending level-up reward. Each frame it syncs the tutorial pages and the
 * options/back buttons and handles the Escape key. Every Show method opens its pane through
 * SwitchPane, so only one pane is current at a time, and LockAction blocks new switches while a
 * transition runs. Switching to null returns to the map view.
 */
using System;
using System.Collections;
using MIVEFEN.Rater.Standard;
using UnityEngine;

public class MenuController : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start so other code can reach the running menu statically.
	/// </summary>
	public static MenuController instance;
	public UpperBarcontroller upperBarcontroller;
	public GameObject MissionPopup;
	public GameObject MissionArmory;
	public GameObject shopController;
	public GameObject DailyTask;
	public GameObject MercenaryController;
	public GameObject WeaponController;
	public GameObject ProfilController;
	public GameObject SlotController;
	public GameObject OptionsController;
	public GameObject dailyRewardController;
	public GameObject GalleryController;
	/// <summary>
	/// Pane currently shown; null means the map view, which Update uses to pick the options button
	/// or the back button.
	/// </summary>
	private GameObject Currentpane;
	public WeaponController weaponController;
	/// <summary>
	/// True while SwitchPane hides or shows a pane, so Show and Hide calls made during a transition
	/// are dropped, not queued.
	/// </summary>
	private bool LockAction;
	public DailyTaskContoller dailyTaskContoller;
	public GameObject OptionsButton;
	public GameObject BackButton;
	public PopupController popupController;
	public static bool BackButtonActive = true;
	public static bool CanPlayMission = true;
	public Levels[] levels;
	/// <summary>
	/// Callbacks handed to the level-up popup, indexed by level minus one; entries not assigned in
	/// Start stay null.
	/// </summary>
	public Action[] LevelCheckIt;
	public static bool RunFromLoader;
	public static bool IsTutorial;
	public static int tutorialPage;
	public static int TutorialPage
	{
		get
		{
			return MenuController.tutorialPage;
		}
		set
		{
			// Fires the tutorial event only on a real change, so setting the same page again does
			// not repeat the step.
			if (MenuController.tutorialPage != value)
			{
				TutorialController.EventStep(value);
			}
			MenuController.tutorialPage = value;
		}
	}
	public GameObject[] TutorialPages;
	private IEnumerator Start()
	{
		GameController.isInGame = false;
		MenuController.instance = this;
		MenuController.instance = this;
		// Waits one frame before hiding the loading overlay and reading saved state.
		yield return null;
		LoadingAdHack.HideOverlay();
		this.InitAchiv();
		// If a tutorial was started in an earlier run but never finished, all saved prefs are
		// wiped and the tutorial restarts from a clean state. A tutorial this run began
		// (IsTutorial already set, e.g. by NewLoader with its starter gun) keeps them.
		if (PlayerPrefs.GetInt("TutorialDone", 0) == 0)
		{
			if (PlayerPrefs.GetInt("TutorialStart", 0) == 1 && !MenuController.IsTutorial)
			{
				PlayerPrefs.DeleteAll();
			}
			PlayerPrefs.SetInt("TutorialStart", 1);
			PlayerPrefs.Save();
			MenuController.IsTutorial = true;
		}
		else
		{
			PlayerPrefs.SetInt("GrenadeHint", 1);
			PlayerPrefs.Save();
			MenuController.IsTutorial = false;
		}
		// The icon flag is set when any of the three saved Drum dates differs from today's date
		// string, including keys never saved; it is cleared only when all three match today.
		if (PlayerPrefs.GetString("Drum1", string.Empty) != DateTime.Now.Date.ToString())
		{
			SlotButton.ShowNewIco = true;
		}
		else if (PlayerPrefs.GetString("Drum2", string.Empty) != DateTime.Now.Date.ToString())
		{
			SlotButton.ShowNewIco = true;
		}
		else if (PlayerPrefs.GetString("Drum3", string.Empty) != DateTime.Now.Date.ToString())
		{
			SlotButton.ShowNewIco = true;
		}
		else
		{
			SlotButton.ShowNewIco = false;
		}
		// Sized to levels, so levels needs at least 17 entries for the assignment at index 16.
		// Indexes 12, 14 and 15 stay null, so level-up popups for those levels get no callback.
		this.LevelCheckIt = new Action[this.levels.Length];
		this.LevelCheckIt[0] = delegate
		{
			this.weaponController.GoToWeapon(2);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[1] = delegate
		{
			this.weaponController.GoToWeapon(3);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[2] = delegate
		{
			this.weaponController.GoToWeapon(4);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[3] = delegate
		{
			this.weaponController.GoToWeapon(5);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[4] = delegate
		{
			this.weaponController.GoToWeapon(6);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[5] = delegate
		{
			this.weaponController.GoToWeapon(7);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[6] = delegate
		{
			this.weaponController.GoToWeapon(8);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[7] = delegate
		{
			this.weaponController.GoToWeapon(9);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[8] = delegate
		{
			this.weaponController.GoToWeapon(10);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[9] = delegate
		{
			this.weaponController.GoToWeapon(11);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[10] = delegate
		{
			this.weaponController.GoToWeapon(12);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[11] = delegate
		{
			this.weaponController.GoToWeapon(13);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[13] = delegate
		{
			this.weaponController.GoToWeapon(14);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		this.LevelCheckIt[16] = delegate
		{
			this.weaponController.GoToWeapon(15);
			ShowWeaponPaneButton.ShowNewIco = true;
		};
		Time.timeScale = 1f;
		this.upperBarcontroller.UpdateStats();
		// On the FacebookUnity.RunFromFaceBook path, a one-shot handler credits 5000 NormalCoins,
		// marks today's daily task done and clears itself. The daily task pane then opens and the
		// coroutine ends without the level-up check.
		if (FacebookUnity.RunFromFaceBook)
		{
			SharePopup.OnShareComplete = delegate
			{
				VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), 5000);
				this.upperBarcontroller.UpdateStats();
				PlayerPrefs.SetInt("DoneTaskForDailyTask" + DateTime.Now.Date.ToString(), 1);
				PlayerPrefs.Save();
				this.dailyTaskContoller.Init();
				SharePopup.OnShareComplete = null;
			};
			this.ShowDailyTask();
			FacebookUnity.RunFromFaceBook = false;
			if (FacebookUnity.PostStory != null)
			{
				FacebookUnity.PostStory();
				yield break;
			}
			yield break;
		}
		else
		{
			// Coming from the loader, the daily reward takes priority over the rater prompt. On
			// other entries to the menu the rater may show and bank items are initialized.
			if (MenuController.RunFromLoader)
			{
				MenuController.RunFromLoader = false;
				if (DailyRewardController.CanGetDailyReward())
				{
					this.ShowDailyRewards();
				}
				else if (StandardRaterBase<StandartAppRaterNew>.Instance.CanShow("show_apprater_2"))
				{
					StandardRaterBase<StandartAppRaterNew>.Instance.Show("show_apprater_2");
				}
			}
			else
			{
				if (StandardRaterBase<StandartAppRaterNew>.Instance.CanShow("show_apprater_2"))
				{
					StandardRaterBase<StandartAppRaterNew>.Instance.Show("show_apprater_2");
				}
				BankItemsController.instance.Init();
			}
			// Only one level-up is handled per Start, because LvlShowPopup advances by one; with
			// several levels gained, the rest show on later visits. Example: Lvl 4 and
			// LvlShowPopup 2 show the rewards of levels[1], then LvlShowPopup becomes 3.
			if (Global.Lvl > Global.LvlShowPopup)
			{
				SwrveUserAttributesManager.MissionsSinceLvlUp = 0;
				int levelIndex = Global.LvlShowPopup - 1;
				// Clamping keeps the index inside levels, so popup levels beyond the table reuse
				// its last entry.
				levelIndex = Mathf.Clamp(levelIndex, 0, this.levels.Length - 1);
				Levels levelReward = this.levels[levelIndex];
				this.popupController.ShowLevelUp(levelReward.Silver, levelReward.Gold, levelReward.BoostSprite, levelReward.FirstSprite, levelReward.SecondSprite, this.LevelCheckIt[Mathf.Clamp(Global.LvlShowPopup - 1, 0, this.LevelCheckIt.Length - 1)]);
				SwrveUserAttributesManager.WeaponUpdate();
				// These checks use the current Global.Lvl, not the level whose popup is being
				// shown.
				if (Global.Lvl == 5)
				{
					MercenaryButton.ShowNewIco = true;
				}
				if (Global.Lvl == 7)
				{
					MercenaryButton.ShowNewIco = true;
				}
				if (Global.Lvl == 9)
				{
					MercenaryButton.ShowNewIco = true;
				}
				if (Global.Lvl == 12)
				{
					MercenaryButton.ShowNewIco = true;
				}
				if (Global.Lvl == 15)
				{
					MercenaryButton.ShowNewIco = true;
				}
				VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), levelReward.Silver);
				VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), levelReward.Gold);
				if (levelReward.boostEnum != BoostEnum.NONE)
				{
					// A boost reward adds 3 of its type; NONE adds nothing.
					Global.AddBoostAmount(levelReward.boostEnum, 3);
				}
				Global.LvlShowPopup++;
				this.upperBarcontroller.UpdateStats();
			}
			SwrveEventsController.SendEvent("navigation.mapview");
			yield break;
		}
	}
	private void Update()
	{
		// While the tutorial runs and the page is below 14, only the page at index TutorialPage is
		// active; a page number past the array end leaves all pages hidden.
		if (MenuController.IsTutorial && MenuController.TutorialPage < 14)
		{
			for (int a = 0; a < this.TutorialPages.Length; a++)
			{
				this.TutorialPages[a].SetActive(a == MenuController.TutorialPage);
			}
		}
		if (this.Currentpane != null)
		{
			this.OptionsButton.SetActive(false);
			this.BackButton.SetActive(true);
		}
		else
		{
			this.OptionsButton.SetActive(true);
			this.BackButton.SetActive(false);
		}
		// Escape is ignored while Clicker.lockTime is nonzero, while BackButtonActive is false, or
		// while a Loader exists. Otherwise it first shows the exit popup during the tutorial, then
		// runs a pending Global.BackAction once and clears it, and only then closes the current
		// pane.
		if (Clicker.lockTime == 0f && Input.GetKeyDown(KeyCode.Escape))
		{
			if (!MenuController.BackButtonActive)
			{
				return;
			}
			if (UnityEngine.Object.FindObjectOfType<Loader>() != null)
			{
				return;
			}
			if (MenuController.IsTutorial)
			{
				this.popupController.ShowExitPopup();
			}
			else if (Global.BackAction != null)
			{
				Global.BackAction();
				Global.BackAction = null;
			}
			else
			{
				this.HideCurrent();
			}
		}
	}
	public void ShowShop(string msg = "")
	{
		// Msg is stored even when LockAction blocks the switch.
		ShopController.Msg = msg;
		if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(this.shopController));
			SwrveEventsController.SendEvent("navigation.shop");
		}
	}
	public void ShowShopBank(string msg = "")
	{
		ShopController.Msg = msg;
		if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(this.shopController));
			// StartCoroutine has already run SwitchPane to its first yield, which can include
			// calling the shop's Show, so ShopUpdate refreshes it after the tab is set to BANK.
			ShopController.instance.Shopenum = ShopEnum.BANK;
			ShopController.instance.ShopUpdate();
			SwrveEventsController.SendEvent("navigation.shop");
		}
	}
	public void ShowDailyRewards()
	{
		if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(this.dailyRewardController));
			SwrveEventsController.SendEvent("navigation.daily_rewards");
		}
	}
	public void ShowMissionPopup()
	{
		if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(this.MissionPopup));
			SwrveEventsController.SendEvent("navigation.mission.details");
		}
	}
	public void ShowMissionArmory()
	{
		if (!this.LockAction)
		{
			// When the rater can show, the armory opens only after the rater closes, through
			// OnCloseApprater, and the tutorial page is not advanced on that path.
			if (StandardRaterBase<StandartAppRaterNew>.Instance.CanShow("show_apprater_3"))
			{
				StandardRaterBase<StandartAppRaterNew>.Instance.Show("show_apprater_3");
				StandartAppRaterNew.OnCloseApprater += delegate
				{
					base.StartCoroutine(this.SwitchPane(this.MissionArmory));
					SwrveEventsController.SendEvent("navigation.mission.armory");
				};
			}
			else
			{
				if (MenuController.IsTutorial)
				{
					MenuController.TutorialPage = 13;
				}
				base.StartCoroutine(this.SwitchPane(this.MissionArmory));
				SwrveEventsController.SendEvent("navigation.mission.armory");
			}
		}
	}
	public void ShowDailyTask()
	{
		if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(this.DailyTask));
			SwrveEventsController.SendEvent("navigation.daily_tasks");
		}
	}
	public void ShowMercenaryPane()
	{
		if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(this.MercenaryController));
			SwrveEventsController.SendEvent("navigation.turrets");
		}
	}
	public void ShowWeaponPane()
	{
		if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(this.WeaponController));
			SwrveEventsController.SendEvent("navigation.weapons");
		}
	}
	public void ShowGalleryPane()
	{
		if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(this.GalleryController));
		}
	}
	public void ShowProfilPane()
	{
		if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(this.ProfilController));
			SwrveEventsController.SendEvent("navigation.profile");
		}
	}
	public void ShowSlotPane()
	{
		if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(this.SlotController));
			SwrveEventsController.SendEvent("navigation.slots");
		}
	}
	public void ShowOptionsPane()
	{
		if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(this.OptionsController));
		}
	}
	public void HideCurrent()
	{
		// With no pane open, back means leaving the menu, so the exit popup shows instead of a
		// switch.
		if (this.Currentpane == null)
		{
			this.popupController.ShowExitPopup();
		}
		else if (!this.LockAction)
		{
			base.StartCoroutine(this.SwitchPane(null));
		}
	}
	public int GetBoostCount(BoostEnum boost)
	{
		// Reads the count from the MissionArmory component on the armory pane object, so that
		// object must carry one.
		return this.MissionArmory.GetComponent<MissionArmory>().GetBoost(boost).GetCount();
	}
	private IEnumerator SwitchPane(GameObject pane)
	{
		// Asking for the pane that is already current does nothing. Otherwise the old pane's Hide
		// returns a duration that is waited before the new pane's Show is called. Show's duration
		// is also waited before LockAction is cleared.
		if (this.Currentpane != pane)
		{
			this.LockAction = true;
			if (this.Currentpane != null)
			{
				yield return new WaitForSeconds(((IPane)this.Currentpane.transform.GetComponent(typeof(IPane))).Hide());
			}
			this.Currentpane = pane;
			if (this.Currentpane != null)
			{
				yield return new WaitForSeconds(((IPane)this.Currentpane.transform.GetComponent(typeof(IPane))).Show());
			}
			else
			{
				// Switching to null means returning to the map: user attributes are updated, the
				// map view event is sent and the rater may show.
				SwrveUserAttributesManager.GameBalanceUserCP();
				SwrveEventsController.SendEvent("navigation.mapview");
				if (StandardRaterBase<StandartAppRaterNew>.Instance.CanShow("show_apprater_2"))
				{
					StandardRaterBase<StandartAppRaterNew>.Instance.Show("show_apprater_2");
				}
			}
			this.LockAction = false;
		}
		yield return null;
		yield break;
	}
	private void InitAchiv()
	{
		// Progress is the count times 100 divided by the target in integer division. Example: 30
		// kills against the target of 50 gives 60. Results above 100 are not capped here.
		AchievementData.SetAchievementCompleteProgress(16, Global.ZombieKilledTotal * 100 / 1);
		AchievementData.SetAchievementCompleteProgress(17, Global.ZombieKilledTotal * 100 / 50);
		AchievementData.SetAchievementCompleteProgress(18, Global.ZombieKilledTotal * 100 / 200);
		AchievementData.SetAchievementCompleteProgress(19, Global.ZombieKilledTotal * 100 / 500);
		AchievementData.SetAchievementCompleteProgress(20, Global.ZombieKilledTotal * 100 / 2000);
		AchievementData.SetAchievementCompleteProgress(21, Global.ZombieKilledTotal * 100 / 5000);
		AchievementData.SetAchievementCompleteProgress(22, Global.BossKilled * 100 / 1);
		AchievementData.SetAchievementCompleteProgress(23, Global.BossKilled * 100 / 5);
		AchievementData.SetAchievementCompleteProgress(24, Global.BossKilled * 100 / 20);
		AchievementData.SetAchievementCompleteProgress(25, Global.BossKilled * 100 / 50);
		// The level targets are not in ascending order across these achievement IDs.
		AchievementData.SetAchievementCompleteProgress(26, Global.Lvl * 100 / 4);
		AchievementData.SetAchievementCompleteProgress(27, Global.Lvl * 100 / 6);
		AchievementData.SetAchievementCompleteProgress(28, Global.Lvl * 100 / 3);
		AchievementData.SetAchievementCompleteProgress(29, Global.Lvl * 100 / 7);
		AchievementData.SetAchievementCompleteProgress(30, Global.Lvl * 100 / 1);
	}
}
