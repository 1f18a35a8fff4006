/*
 * Drives the mercenary pane: browsing five mercenaries, unlocking them with silver or gold,
 * upgrading them and choosing one to hire. Show slides the right-hand book in, then runs
 * InitMercenary before UpdateMercenary, so the description gets freshly computed stats.
 * UpdateMercenary redraws portraits, prices, buttons and the 3D model for the focused mercenary,
 * and caches the three prices that the buy methods later read. Each purchase checks the balance
 * and shows a confirm popup; only the confirm callback debits coins, writes MercenaryData and
 * refreshes the view. (int)MercenaryFocus indexes mercenarys, whose ID is the index plus one.
 */
using UnityEngine;

public class MercenaryController : MonoBehaviour, IPane
{
	public static MercenaryController instance;

	public MenuController menuController;

	public GameObject RightBook;

	public MecenaryDesc mercenaryDesc;

	public MercenaryPhoto Mercenary1;

	public MercenaryPhoto Mercenary2;

	public MercenaryPhoto Mercenary3;

	public MercenaryPhoto Mercenary4;

	public MercenaryPhoto Mercenary5;

	public GameObject MercenaryLocked;

	public GameObject ButtonUnlock;

	public GameObject ButtonUpgrade;

	public GameObject ButtonHire;

	public GameObject ButtonFree;

	public GameObject ButtonGoldUnlock;

	public TextMesh UnlockPrice;

	public TextMesh UpgradePrice;

	public TextMesh GoldUnlockPrice;

	public TextMesh UnlockLv;

	public AudioSource ShowHideAudio;

	/// <summary>
	/// Cast to int, it indexes mercenarys; SetFocus changes it and redraws.
	/// </summary>
	private MercenaryEnum MercenaryFocus;

	private MercenaryEnum Choosen;

	public Mercenary[] mercenarys;

	public GameObject Fade;

	public GameObject Model;

	public GameObject[] Models;

	/// <summary>
	/// Cached by UpdateMercenary. The buy and confirm methods use these values, so UpdateMercenary
	/// has to run for the current focus first.
	/// </summary>
	private int MercenaryUpgradeCost;

	private int MercenaryUnlockCost;

	private int MercenaryGoldUnlockCost;

	public void Start()
	{
		instance = this;
	}

	public float Show()
	{
		ShowHideAudio.Play();
		iTween.MoveTo(RightBook, iTween.Hash("position", UIFloatingElement.AdjustPosition(new Vector3(0f, 0f, 0f), UIFloatingElement.UIFloatSide.Right, UIFloatingElement.UIFloatType.Relative), "time", 1f));
		Model.SetActive(true);
		Fade.SetActive(true);
		Init();
		UpdateMercenary();
		return 0f;
	}

	/// <summary>
	/// Moves the book to x 760, adjusted for the right screen side, and hides the model and fade at
	/// once rather than after the slide.
	/// </summary>
	public float Hide()
	{
		ShowHideAudio.Play();
		iTween.MoveTo(RightBook, iTween.Hash("position", UIFloatingElement.AdjustPosition(new Vector3(760f, 0f, 0f), UIFloatingElement.UIFloatSide.Right, UIFloatingElement.UIFloatType.Relative), "time", 1f));
		Model.SetActive(false);
		Fade.SetActive(false);
		return 0f;
	}

	public void Init()
	{
		InitMercenary();
	}

	public void UnlockMercenary()
	{
		// A balance equal to the cost is enough, e.g. 500 silver buys a 500 unlock. Otherwise the
		// popup's action opens the shop.
		if (VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString()) >= MercenaryUnlockCost)
		{
			menuController.popupController.ShowBuyItemNormalPopup(MercenaryUnlockCost, UnlockMercenaryConfirm, null, "Are you sure you want to \n unlock?");
		}
		else
		{
			menuController.popupController.ShowBuyItemNoEnoughtNormalPopup(MercenaryUnlockCost, delegate
			{
				menuController.popupController.GoToShop(string.Empty);
			}, null, "You don't have enough silver!");
		}
	}

	private void UnlockMercenaryConfirm()
	{
		SwrveUserAttributesManager.OnMercenaryUnlock();
		// The debit carries a tag built from a prefix and the mercenary ID.
		VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), MercenaryUnlockCost, "UnkMcn" + mercenarys[(int)MercenaryFocus].ID, 1);
		MercenaryData.MercenaryBuy(mercenarys[(int)MercenaryFocus].ID);
		UpdateMercenary();
		menuController.upperBarcontroller.UpdateStats();
	}

	public void UpgradeMercenary()
	{
		if (VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString()) >= MercenaryUpgradeCost)
		{
			menuController.popupController.ShowBuyItemNormalPopup(MercenaryUpgradeCost, UpgradeMercenaryConfirm, null, "Are you sure you want to \n upgrade?");
		}
		else
		{
			menuController.popupController.ShowBuyItemNoEnoughtNormalPopup(MercenaryUpgradeCost, delegate
			{
				menuController.popupController.GoToShop(string.Empty);
			}, null, "You don't have enough silver!");
		}
	}

	private void UpgradeMercenaryConfirm()
	{
		// Raises the level by one. InitMercenary must run before UpdateMercenary so the
		// description and the next upgrade price reflect the new level.
		VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), MercenaryUpgradeCost, "UpgMcn" + mercenarys[(int)MercenaryFocus].ID, 1);
		MercenaryData.SetMercenaryUpgradeLv(mercenarys[(int)MercenaryFocus].ID, MercenaryData.GetMercenaryUpgradeLv(mercenarys[(int)MercenaryFocus].ID) + 1);
		InitMercenary();
		UpdateMercenary();
		menuController.upperBarcontroller.UpdateStats();
	}

	public void HireMercenary()
	{
		// MercenaryHired returns one ID, which UpdateMercenary compares with the focused
		// mercenary's ID to choose between Hire and Free.
		MercenaryData.MercenaryHire(mercenarys[(int)MercenaryFocus].ID);
		UpdateMercenary();
	}

	public void FreeMercenary()
	{
		// Hires ID 0, which no entry carries, since InitMercenary numbers them from 1.
		MercenaryData.MercenaryHire(0);
		UpdateMercenary();
	}

	public void GoldUnlockMercenary()
	{
		if (VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.GoldCoins.ToString()) >= MercenaryGoldUnlockCost)
		{
			// Same flow as the silver unlock but checks and debits gold; it is offered for
			// mercenaries whose unlock level the player has not reached.
			menuController.popupController.ShowBuyItemGoldPopup(MercenaryGoldUnlockCost, GoldUnlockMercenaryConfirm, null, "Are you sure you want to \n unlock?");
		}
		else
		{
			menuController.popupController.ShowBuyItemNoEnoughtGoldPopup(MercenaryGoldUnlockCost, delegate
			{
				menuController.popupController.GoToShop(string.Empty);
			}, null, "You don't have enough gold!");
		}
	}

	private void GoldUnlockMercenaryConfirm()
	{
		SwrveUserAttributesManager.OnMercenaryUnlock();
		VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), MercenaryGoldUnlockCost, "McnGldUnk" + mercenarys[(int)MercenaryFocus].ID, 1);
		MercenaryData.MercenaryBuy(mercenarys[(int)MercenaryFocus].ID);
		UpdateMercenary();
		menuController.upperBarcontroller.UpdateStats();
	}

	public void SetFocus(MercenaryEnum focus)
	{
		MercenaryFocus = focus;
		UpdateMercenary();
	}

	public void UpdateMercenary()
	{
		// All portraits are dimmed to half alpha here, and only the focused one is restored to
		// full at the end.
		Mercenary1.MercenaryPlaceHolder.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
		Mercenary2.MercenaryPlaceHolder.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
		Mercenary3.MercenaryPlaceHolder.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
		Mercenary4.MercenaryPlaceHolder.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
		Mercenary5.MercenaryPlaceHolder.renderer.material.color = new Color(1f, 1f, 1f, 0.5f);
		// Lock icons are only hidden here, for bought mercenaries; this method never shows them
		// again.
		if (MercenaryData.MercenaryIsBought(1))
		{
			Mercenary1.Lock.SetActive(false);
		}
		if (MercenaryData.MercenaryIsBought(2))
		{
			Mercenary2.Lock.SetActive(false);
		}
		if (MercenaryData.MercenaryIsBought(3))
		{
			Mercenary3.Lock.SetActive(false);
		}
		if (MercenaryData.MercenaryIsBought(4))
		{
			Mercenary4.Lock.SetActive(false);
		}
		if (MercenaryData.MercenaryIsBought(5))
		{
			Mercenary5.Lock.SetActive(false);
		}
		// SetStats receives the entry InitMercenary last filled; stats are not recomputed here.
		mercenaryDesc.SetStats(mercenarys[(int)MercenaryFocus]);
		MercenaryUnlockCost = MercenaryData.GetMercenaryCost(mercenarys[(int)MercenaryFocus].ID, 0);
		MercenaryGoldUnlockCost = MercenaryData.GetMercenaryGoldUnlock(mercenarys[(int)MercenaryFocus].ID);
		// Level 0 gives the unlock price, and level Lv+1 gives the next upgrade price. For
		// example, at upgrade level 2 the button shows the level-3 cost. The last level (5) reads
		// its own row, as the row after it belongs to the next turret.
		MercenaryUpgradeCost = MercenaryData.GetMercenaryCost(mercenarys[(int)MercenaryFocus].ID, Mathf.Min(MercenaryData.GetMercenaryUpgradeLv(mercenarys[(int)MercenaryFocus].ID) + 1, 5));
		UnlockPrice.text = MercenaryUnlockCost.ToString();
		UnlockLv.text = "at Lv. " + MercenaryData.GetMercenaryLevelLock(mercenarys[(int)MercenaryFocus].ID);
		GoldUnlockPrice.text = MercenaryGoldUnlockCost.ToString();
		UpgradePrice.text = MercenaryUpgradeCost.ToString();
		// Below player level 5 the whole panel is locked: at level 4, for example, only
		// MercenaryLocked shows and every button is off.
		if (Global.Lvl < 5)
		{
			MercenaryLocked.SetActive(true);
			mercenaryDesc.gameObject.SetActive(false);
			ButtonHire.SetActive(false);
			ButtonFree.SetActive(false);
			ButtonUpgrade.SetActive(false);
			ButtonUnlock.SetActive(false);
			ButtonGoldUnlock.SetActive(false);
			ButtonFree.SetActive(false);
		}
		else
		{
			MercenaryLocked.SetActive(false);
			mercenaryDesc.gameObject.SetActive(true);
			ButtonFree.SetActive(false);
			if (MercenaryData.MercenaryIsBought(mercenarys[(int)MercenaryFocus].ID))
			{
				if (MercenaryData.MercenaryHired() == mercenarys[(int)MercenaryFocus].ID)
				{
					ButtonHire.SetActive(false);
					ButtonFree.SetActive(true);
				}
				else
				{
					ButtonHire.SetActive(true);
					ButtonFree.SetActive(false);
				}
				// Upgrades stop at level 5, the same cap used for the upgrade price above.
				if (MercenaryData.GetMercenaryUpgradeLv(mercenarys[(int)MercenaryFocus].ID) < 5)
				{
					ButtonUpgrade.SetActive(true);
				}
				else
				{
					ButtonUpgrade.SetActive(false);
				}
				ButtonUnlock.SetActive(false);
				ButtonGoldUnlock.SetActive(false);
			}
			else
			{
				ButtonFree.SetActive(false);
				ButtonHire.SetActive(false);
				ButtonUpgrade.SetActive(false);
				// An unlock level above the player level offers gold only, e.g. lock 10 at level
				// 7; at level 10 or more the silver unlock shows.
				if (MercenaryData.GetMercenaryLevelLock(mercenarys[(int)MercenaryFocus].ID) > Global.Lvl)
				{
					ButtonUnlock.SetActive(false);
					ButtonGoldUnlock.SetActive(true);
				}
				else
				{
					ButtonUnlock.SetActive(true);
					ButtonGoldUnlock.SetActive(false);
				}
			}
		}
		// Every model is switched off and only the focused one back on. The switch maps MERCENARY1
		// to MERCENARY5 onto Models[0] to Models[4], so Models needs five entries.
		for (int i = 0; i < Models.Length; i++)
		{
			Models[i].SetActive(false);
		}
		switch (MercenaryFocus)
		{
		case MercenaryEnum.MERCENARY1:
			Mercenary1.MercenaryPlaceHolder.renderer.material.color = new Color(1f, 1f, 1f, 1f);
			Models[0].SetActive(true);
			break;
		case MercenaryEnum.MERCENARY2:
			Mercenary2.MercenaryPlaceHolder.renderer.material.color = new Color(1f, 1f, 1f, 1f);
			Models[1].SetActive(true);
			break;
		case MercenaryEnum.MERCENARY3:
			Mercenary3.MercenaryPlaceHolder.renderer.material.color = new Color(1f, 1f, 1f, 1f);
			Models[2].SetActive(true);
			break;
		case MercenaryEnum.MERCENARY4:
			Mercenary4.MercenaryPlaceHolder.renderer.material.color = new Color(1f, 1f, 1f, 1f);
			Models[3].SetActive(true);
			break;
		case MercenaryEnum.MERCENARY5:
			Mercenary5.MercenaryPlaceHolder.renderer.material.color = new Color(1f, 1f, 1f, 1f);
			Models[4].SetActive(true);
			break;
		}
	}

	private void InitMercenary()
	{
		for (int i = 0; i < mercenarys.Length; i++)
		{
			// IDs come from the array position (index 0 is ID 1), overwriting any serialized
			// value. Upgrade is set first because each stat lookup reads it.
			mercenarys[i].ID = i + 1;
			mercenarys[i].Upgrade = MercenaryData.GetMercenaryUpgradeLv(i + 1);
			mercenarys[i].survive = MercenaryData.GetSurvive(mercenarys[i].ID, mercenarys[i].Upgrade);
			mercenarys[i].headshots = MercenaryData.GetHeadShot(mercenarys[i].ID, mercenarys[i].Upgrade);
			mercenarys[i].proficiency = MercenaryData.GetProfiency(mercenarys[i].ID, mercenarys[i].Upgrade);
			mercenarys[i].damage = MercenaryData.GetDamage(mercenarys[i].ID, mercenarys[i].Upgrade);
			mercenarys[i].frate = MercenaryData.GetFRate(mercenarys[i].ID, mercenarys[i].Upgrade);
		}
	}
}
