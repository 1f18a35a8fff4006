/*
 * Keeps a consecutive-day login streak, clamped to 0–4, in PlayerPrefs and shows it as stars on a
 * sliding book panel. Show advances the streak through GetRewardNo, greys past stars, pulses the
 * current one and reddens later ones. The pulse loops through iTween completion callbacks until
 * Hide clears CanPulse. The claim date is stored apart from the streak.
 */
using System;
using UnityEngine;

public class DailyRewardController : MonoBehaviour, IPane
{
	public SpriteRenderer[] Stars;

	private GameObject StarToPulse;

	private bool CanPulse;

	public GameObject Fadetutorial;

	public AudioSource ShowHideAudio;

	public GameObject Book;

	public GameObject Fade;

	/// <summary>
	/// Reads are clamped, so a stored 5 written by incrementing 4 still reads back as 4.
	/// </summary>
	public static int RewardNo
	{
		get
		{
			return Mathf.Clamp(PlayerPrefs.GetInt("RewardNo", 0), 0, 4);
		}
		set
		{
			PlayerPrefs.SetInt("RewardNo", value);
			PlayerPrefs.Save();
		}
	}

	public float Show()
	{
		if (MenuController.IsTutorial)
		{
			Fadetutorial.SetActive(true);
		}
		int rewardNo = GetRewardNo();
		for (int i = 0; i < Stars.Length; i++)
		{
			if (rewardNo > i)
			{
				Stars[i].color = new Color(0.5f, 0.5f, 0.5f);
			}
			if (rewardNo == i)
			{
				Stars[i].color = new Color(0.8f, 0.61f, 0.01f);
				StarToPulse = Stars[i].gameObject;
				CanPulse = true;
				StartPulse();
			}
			if (rewardNo < i)
			{
				Stars[i].color = new Color(0.45f, 0.02f, 0.01f);
			}
		}
		ShowHideAudio.Play();
		Fade.SetActive(true);
		iTween.MoveTo(Book, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 1f));
		return 1f;
	}

	public float Hide()
	{
		iTween.MoveTo(Book, iTween.Hash("position", new Vector3(0f, -845f, 0f), "time", 1f));
		ShowHideAudio.Play();
		StopPulse();
		Fade.SetActive(false);
		if (StandartAppRaterNew.Instance.CanShow("show_apprater_2"))
		{
			StandartAppRaterNew.Instance.Show("show_apprater_2");
		}
		return 1f;
	}

	private void FadeOff()
	{
		Fade.SetActive(false);
	}

	public static bool CanGetDailyReward()
	{
		DateTime lastTaken;
		// If the key is missing or cannot be parsed, lastTaken stays DateTime.MinValue, so the
		// check returns true.
		DateTime.TryParse(PlayerPrefs.GetString("LastTakenDailyReward", string.Empty), out lastTaken);
		if (DateTime.Now.Date.CompareTo(lastTaken) > 0 && lastTaken != DateTime.Now.Date)
		{
			return true;
		}
		return false;
	}

	public static int GetRewardNo()
	{
		DateTime lastLogin;
		// Defaults to today, so a first call neither increments nor resets; the write below means
		// a second call on the same day also changes nothing.
		DateTime.TryParse(PlayerPrefs.GetString("LastLoginDailyReward", DateTime.Now.Date.ToString()), out lastLogin);
		PlayerPrefs.SetString("LastLoginDailyReward", DateTime.Now.Date.ToString());
		PlayerPrefs.Save();
		if (lastLogin.AddDays(1.0).Date == DateTime.Now.Date)
		{
			RewardNo++;
		}
		// A gap of exactly 2 days leaves the streak unchanged; 3 or more days, or an unparsable
		// date read as MinValue, resets it.
		if (DateTime.Now.Date.Subtract(lastLogin).TotalDays > 2.0)
		{
			RewardNo = 0;
		}
		return RewardNo;
	}

	public static void GetReward()
	{
		PlayerPrefs.SetString("LastTakenDailyReward", DateTime.Now.Date.ToString());
		PlayerPrefs.Save();
	}

	public void StartPulse()
	{
		if (CanPulse)
		{
			PulseIn();
		}
	}

	private void StopPulse()
	{
		// The loop ends only at the next StartPulse, so a running PulseIn still finishes through
		// PulseOut and leaves the star at scale 1.
		CanPulse = false;
	}

	private void PulseIn()
	{
		iTween.ScaleTo(StarToPulse, iTween.Hash("scale", Vector3.one * 1.2f, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic, "oncomplete", "PulseOut", "oncompletetarget", base.gameObject));
	}

	public void PulseOut()
	{
		iTween.ScaleTo(StarToPulse, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "StartPulse", "oncompletetarget", base.gameObject));
	}
}
