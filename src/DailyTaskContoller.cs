/*
 * Runs the daily task pane: two kill-count tasks and a third share-or-claim task. Thresholds
 * depend on the DailyTask1DayFinish flag (100 and 300 kills when it is 0, otherwise 300 and 1000),
 * checked against Global.ZombieKilledToday. Claims are recorded by storing today's date string, so
 * each task becomes claimable again when the date changes. Init rebuilds every label and button
 * from that state; ButtonDailyTaskClicked credits coins, records the claim, calls Init and
 * recomputes the new-task icon flag.
 */
using System;
using UnityEngine;

public class DailyTaskContoller : MonoBehaviour, IClickable, IPane
{
	public MenuController menuController;

	public UpperBarcontroller upperBarcontroller;

	public DailyTask dailyTask1;

	public DailyTask dailyTask2;

	public DailyTask dailyTask3;

	public AudioSource ShowHideSound;

	public GameObject Book;

	public GameObject Fade;

	public SharePopupMenu sharePopupMenu;

	public static DailyTaskContoller instance;

	/// <summary>
	/// Static, so a pending award flagged before this pane exists persists; Awake and Show re-apply
	/// the Claim label while it is false.
	/// </summary>
	public static bool tjAwardCalimed = true;

	private void Awake()
	{
		instance = this;
		if (!tjAwardCalimed)
		{
			TJFromDaily();
		}
	}

	public float Clicked()
	{
		menuController.HideCurrent();
		return 0f;
	}

	private void Start()
	{
		Init();
	}

	private void Update()
	{
	}

	public float Show()
	{
		if (!tjAwardCalimed)
		{
			TJFromDaily();
		}
		// The collider is on only while the pane is visible, so Clicked can close the current
		// pane.
		base.gameObject.collider.enabled = true;
		Fade.SetActive(true);
		iTween.MoveTo(Book, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 1f));
		ShowHideSound.Play();
		return 1f;
	}

	public float Hide()
	{
		base.gameObject.collider.enabled = false;
		ShowHideSound.Play();
		iTween.MoveTo(Book, iTween.Hash("position", new Vector3(0f, -845f, 0f), "time", 1f));
		// FadeOff runs after the same 1 second that the slide takes.
		Invoke("FadeOff", 1f);
		return 1f;
	}

	/// <summary>
	/// Same slide-out as Hide but leaves the collider alone; ShowSharePopup puts it back into
	/// Global.BackAction.
	/// </summary>
	public void Hide2()
	{
		ShowHideSound.Play();
		iTween.MoveTo(Book, iTween.Hash("position", new Vector3(0f, -845f, 0f), "time", 1f));
		Invoke("FadeOff", 1f);
	}

	private void FadeOff()
	{
		Fade.SetActive(false);
	}

	public void Init()
	{
		if (PlayerPrefs.GetInt("DailyTask1DayFinish", 0) == 0)
		{
			dailyTask1.Name.text = "KILL 100 ZOMBIES";
			dailyTask1.Reward.text = "x1000";
			if (Global.ZombieKilledToday < 100)
			{
				dailyTask1.Progress.gameObject.SetActive(true);
				dailyTask1.Button.SetActive(false);
				dailyTask1.Check.SetActive(false);
				// Truncated percentage: 37 kills gives 37% here and 299 of 300 gives 99% below; at
				// the threshold the text is hidden, so it never reads 100%.
				dailyTask1.Progress.text = ((int)((float)Global.ZombieKilledToday / 100f * 100f)).ToString() + "%";
			}
			else
			{
				dailyTask1.Progress.gameObject.SetActive(false);
				// Threshold met: a check mark if claimed today, otherwise the Reward button.
				if (Daily1RewardStatus())
				{
					dailyTask1.Check.SetActive(true);
					dailyTask1.Button.SetActive(false);
				}
				else
				{
					dailyTask1.Check.SetActive(false);
					dailyTask1.Button.SetActive(true);
					dailyTask1.ButtonText.text = "Reward";
				}
			}
			dailyTask2.Name.text = "KILL 300 ZOMBIES";
			dailyTask2.Reward.text = "x2500";
			if (Global.ZombieKilledToday < 300)
			{
				dailyTask2.Progress.gameObject.SetActive(true);
				dailyTask2.Button.SetActive(false);
				dailyTask2.Check.SetActive(false);
				dailyTask2.Progress.text = ((int)((float)Global.ZombieKilledToday / 300f * 100f)).ToString() + "%";
			}
			else
			{
				dailyTask2.Progress.gameObject.SetActive(false);
				if (Daily2RewardStatus())
				{
					dailyTask2.Check.SetActive(true);
					dailyTask2.Button.SetActive(false);
				}
				else
				{
					dailyTask2.Check.SetActive(false);
					dailyTask2.Button.SetActive(true);
					dailyTask2.ButtonText.text = "Reward";
				}
			}
			// The return keeps the higher-tier setup below from overwriting the first tier.
			return;
		}
		dailyTask1.Name.text = "KILL 300 ZOMBIES";
		dailyTask1.Reward.text = "x2500";
		if (Global.ZombieKilledToday < 300)
		{
			dailyTask1.Progress.gameObject.SetActive(true);
			dailyTask1.Button.SetActive(false);
			dailyTask1.Check.SetActive(false);
			dailyTask1.Progress.text = ((int)((float)Global.ZombieKilledToday / 300f * 100f)).ToString() + "%";
		}
		else
		{
			dailyTask1.Progress.gameObject.SetActive(false);
			if (Daily1RewardStatus())
			{
				dailyTask1.Check.SetActive(true);
				dailyTask1.Button.SetActive(false);
			}
			else
			{
				dailyTask1.Check.SetActive(false);
				dailyTask1.Button.SetActive(true);
				dailyTask1.ButtonText.text = "Reward";
			}
		}
		dailyTask2.Name.text = "KILL 1000 ZOMBIES";
		dailyTask2.Reward.text = "x5000";
		if (Global.ZombieKilledToday < 1000)
		{
			dailyTask2.Progress.gameObject.SetActive(true);
			dailyTask2.Button.SetActive(false);
			dailyTask2.Check.SetActive(false);
			dailyTask2.Progress.text = ((int)((float)Global.ZombieKilledToday / 1000f * 100f)).ToString() + "%";
		}
		else
		{
			dailyTask2.Progress.gameObject.SetActive(false);
			if (Daily2RewardStatus())
			{
				dailyTask2.Check.SetActive(true);
				dailyTask2.Button.SetActive(false);
			}
			else
			{
				dailyTask2.Check.SetActive(false);
				dailyTask2.Button.SetActive(true);
				dailyTask2.ButtonText.text = "Reward";
			}
		}
	}

	public void ButtonDailyTaskClicked(int ID)
	{
		switch (ID)
		{
		case 1:
		{
			// Amounts mirror the labels Init set for the same flag value; the handler relies on
			// Init showing the button only when the task is met and unclaimed.
			int currencyAmount = ((PlayerPrefs.GetInt("DailyTask1DayFinish", 0) == 0) ? 1000 : 2500);
			VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), currencyAmount);
			Daily1RewardTaken();
			break;
		}
		case 2:
		{
			int currencyAmount = ((PlayerPrefs.GetInt("DailyTask1DayFinish", 0) == 0) ? 2500 : 5000);
			VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), currencyAmount);
			Daily2RewardTaken();
			break;
		}
		case 3:
			// The share task counts once per day, keyed by today's date. A pending award is
			// claimed first, otherwise the share popup opens, and once the task is done nothing
			// happens. Claiming does not set that key, so the next click opens the share popup.
			if (PlayerPrefs.GetInt("DoneTaskForDailyTask" + DateTime.Now.Date.ToString(), 0) == 0 && !tjAwardCalimed)
			{
				ClaimTjAward();
			}
			else if (PlayerPrefs.GetInt("DoneTaskForDailyTask" + DateTime.Now.Date.ToString(), 0) == 0)
			{
				ShowSharePopup();
			}
			break;
		}
		Init();
		upperBarcontroller.UpdateStats();
		// Recomputed from scratch: true if any task has reached its threshold and is still
		// unclaimed today.
		ShowDailyTask.ShowNewIco = false;
		if (PlayerPrefs.GetInt("DailyTask1DayFinish", 0) == 0)
		{
			if (Global.ZombieKilledToday >= 100 && !Daily1RewardStatus())
			{
				ShowDailyTask.ShowNewIco = true;
			}
			if (Global.ZombieKilledToday >= 300 && !Daily2RewardStatus())
			{
				ShowDailyTask.ShowNewIco = true;
			}
		}
		else
		{
			if (Global.ZombieKilledToday >= 300 && !Daily1RewardStatus())
			{
				ShowDailyTask.ShowNewIco = true;
			}
			if (Global.ZombieKilledToday >= 1000 && !Daily2RewardStatus())
			{
				ShowDailyTask.ShowNewIco = true;
			}
		}
	}

	private void ClaimTjAward()
	{
		tjAwardCalimed = true;
		VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), 5000);
		menuController.upperBarcontroller.UpdateStats();
		dailyTask3.ButtonText.text = "Go";
	}

	public void TJFromDaily()
	{
		dailyTask3.ButtonText.text = "Claim";
		tjAwardCalimed = false;
	}

	private void ShowSharePopup()
	{
		sharePopupMenu.gameObject.SetActive(true);
		// The callback clears itself after crediting, so one share pays 5000 once, and it marks
		// today's share task done.
		SharePopup.OnShareComplete = delegate
		{
			VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), 5000);
			menuController.upperBarcontroller.UpdateStats();
			SharePopup.OnShareComplete = null;
			PlayerPrefs.SetInt("DoneTaskForDailyTask" + DateTime.Now.Date.ToString(), 1);
			PlayerPrefs.Save();
		};
		// While the popup is open, Back only closes it and then restores Hide2 as the pane's back
		// action.
		Global.BackAction = delegate
		{
			sharePopupMenu.gameObject.SetActive(false);
			Global.BackAction = Hide2;
		};
	}

	public bool Daily1RewardStatus()
	{
		// Claimed today when the stored claim date string equals today's; any earlier date reads
		// as unclaimed.
		return PlayerPrefs.GetString("Daily1", string.Empty) == DateTime.Now.Date.ToString();
	}

	public bool Daily2RewardStatus()
	{
		return PlayerPrefs.GetString("Daily2", string.Empty) == DateTime.Now.Date.ToString();
	}

	private void Daily1RewardTaken()
	{
		PlayerPrefs.SetString("Daily1", DateTime.Now.Date.ToString());
	}

	private void Daily2RewardTaken()
	{
		PlayerPrefs.SetString("Daily2", DateTime.Now.Date.ToString());
	}
}
