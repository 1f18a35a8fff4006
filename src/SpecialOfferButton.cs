using System;
using UnityEngine;

/// <summary>
/// The menu's special offer badge: shown while an offer runs, with the time left on it.
/// </summary>
public class SpecialOfferButton : MonoBehaviour
{
	private static SpecialOfferButton instance;

	public GameObject Offer;
	public TextMesh TimeLeft;

	void Start()
	{
		instance = this;
		UpdateSpecialOffer();
	}

	void Update()
	{
		if (Offer.activeSelf)
		{
			TimeSpan left = SpecialOfferController.TimeToEndOffer();
			if (left == TimeSpan.Zero)
			{
				Offer.SetActive(false);
			}
			else
			{
				TimeLeft.text = string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
			}
		}
	}

	/// <summary>
	/// Shows or hides the badge after an offer started or ended.
	/// </summary>
	public static void UpdateSpecialOffer()
	{
		if (instance != null)
		{
			instance.Offer.SetActive(SpecialOfferController.TimeToEndOffer() > TimeSpan.Zero);
		}
	}
}
