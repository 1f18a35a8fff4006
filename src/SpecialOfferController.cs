/*
 * Runs a timed special offer whose trigger event and duration in hours come from remote A/B test
 * resource attributes, and keeps its state in PlayerPrefs. Init starts an offer only when none is
 * running and that event has not been shown before. It then stores the end time, marks the event
 * as shown and saves it as the current event. TimeToEndOffer reports the time left and clears an
 * expired end date, and Start reruns Init and refreshes the offer button each time the resources
 * update.
 */
using UnityEngine;
using System;

public class SpecialOfferController : MonoBehaviour
{

    public static bool showInSesion = false;



    public static void Init()
    {
        if (SpecialOfferController.TimeToEndOffer() == TimeSpan.Zero)
        {
            string specialOffer = SwrveABTestController.GetResourceAttribute<string>("SPECIALOFFER", "trigger_event", string.Empty);
            if (specialOffer != string.Empty && specialOffer != "null")
            {
                if (SpecialOfferController.SpecialOfferNotShowed(specialOffer))
                {
                    // active_time is a whole number of hours; int.Parse throws on any other text,
                    // so a value such as "1.5" stops Init.
                    string timeEnd = SwrveABTestController.GetResourceAttribute<string>("SPECIALOFFER", "active_time", "0");
                    if (!string.IsNullOrEmpty(timeEnd) && timeEnd != "null")
                    {
                        SpecialOfferController.SetTimeToEndOffer(new TimeSpan(int.Parse(timeEnd), 0, 0));
                        SpecialOfferController.SetSpecialOffer(specialOffer);
                        SpecialOfferController.SetCurrentSpecialOfferEvent(specialOffer);
                    }
                }
            }
        }
    }

    public static TimeSpan TimeToEndOffer()
    {
        DateTime endTime = System.DateTime.Now;
        string endOfferTime = PlayerPrefs.GetString("offerEndDate", string.Empty);
        if (endOfferTime != string.Empty)
        {
            // On failure TryParse leaves DateTime.MinValue, so an unreadable stored date counts as
            // expired. Parsing uses the current culture, and SetTimeToEndOffer also writes the
            // date in that culture.
            DateTime.TryParse(endOfferTime, out endTime);
        }
        TimeSpan finalTime = endTime.Subtract(System.DateTime.Now);
        if (finalTime.TotalSeconds > 0)
        {
            return finalTime;
        }
        else
        {
            PlayerPrefs.SetString("offerEndDate", string.Empty);
            return TimeSpan.Zero;
        }
    }

    public static void SetCurrentSpecialOfferEvent(string specialOffer)
    {
        PlayerPrefs.SetString("currentSpecialOfferEvent", specialOffer);
        PlayerPrefs.Save();
    }
    public static void RemoveSpecialOffer()
    {
        // Stores the current moment as the end time, so the next TimeToEndOffer call returns zero
        // and clears it.
        SpecialOfferController.SetTimeToEndOffer(TimeSpan.Zero);
        SpecialOfferController.SetSpecialOffer(string.Empty);
        SpecialOfferController.SetCurrentSpecialOfferEvent(string.Empty);
        SpecialOfferButton.UpdateSpecialOffer();
    }

    public static string GetCurrentSpecialOfferEvent()
    {
        return PlayerPrefs.GetString("currentSpecialOfferEvent", string.Empty);
    }
    public static void SetTimeToEndOffer(TimeSpan timeToEnd)
    {
        DateTime endOfferTime = System.DateTime.Now;
        endOfferTime = endOfferTime.Add(timeToEnd);
        PlayerPrefs.SetString("offerEndDate", endOfferTime.ToString());
        PlayerPrefs.Save();
    }

    public static bool SpecialOfferNotShowed(string specialofer)
    {
        // A flag for each event: 0 means the offer was never shown, and SetSpecialOffer writes 1.
        return PlayerPrefs.GetInt("specialoffer" + specialofer, 0) == 0;
    }

    public static void SetSpecialOffer(string specialofer)
    {
        PlayerPrefs.SetInt("specialoffer" + specialofer, 1);
        PlayerPrefs.Save();
    }

    public static void SendSpecialOfferEvent()
    {
        SwrveEventsController.SendEvent(GetCurrentSpecialOfferEvent());
    }

    void Start()
    {
        SwrveABTestController.ResourcesUpdated += delegate
        {
            Init();
            SpecialOfferButton.UpdateSpecialOffer();
        };
    }
    void Update()
    {

    }
}
