/*
 * Shows full-screen interstitial ads through MoPubUniversal and decides when to show them, sending
 * each outcome to the onAdClose callback. Init reads the A/B-tested thresholds from
 * SwrveABTestController, starts the ad wrapper and subscribes the load, close and failure
 * handlers; LateUpdate reads the thresholds again. A caller sets onAdClose and then calls
 * TryShowInterstitial or one of the Show methods. When no ad is shown, onAdClose runs at once;
 * when one is shown, it runs from the close or show-failed handler. Each path that runs onAdClose
 * clears it afterward.
 */
using UnityEngine;
using System;
using MIVEFEN.Ads.Base;

public class AdManager : AdManagerBase<AdManager> {

    public static AdManager instance;
    public static int CanShowEntry;

    private static int bannercount = 10;
    private static int counteradmob = 15;
    private float timePassed;
    private float timeLimit = 5f;
    private float timeInterstitialLimit = 3;
    bool once;
    public bool showAd;
    public static bool AdMobLoaded;
    public static int adcounter;
    public static float entryInterstitialDelay;
    public static float inGameInterstitialDelay;
    public static float interstitialDelay;

    /// <summary>
    /// The continuation to run once the ad step is over. It is set by the caller before a Show call
    /// and cleared after each call, so a later close event cannot run the same continuation again.
    /// </summary>
    public static Action onAdClose;
    public static Action RealOnAdClose;

    private bool locked;
    //Changable items
    //Entry Interstitial
    public static string _interstitialEntryAdUnitId = "YOUR_ENTRY_INTERSTITIAL_AD_UNIT_ID"; // Enter your ad unit id here
    //Show Interstitial
    public static string _interstitialInGameAdUnitId = "YOUR_INGAME_INTERSTITIAL_AD_UNIT_ID"; // Enter your ad unit id here
    //Video interstitial
    public static string _interstitialVideoAdUnitId = "YOUR_VIDEO_INTERSTITIAL_AD_UNIT_ID"; // Enter your ad unit id here
    /// <summary>
    /// AdCounter is how many eligible calls TryShowInterstitial skips after it shows an ad;
    /// AdCounterTemp counts those skips down.
    /// </summary>
    public static int AdCounter = 1;
    public static int AdCounterTemp = 0;
    public static int GameCounter = 1;
    public static int SesionCounter = 1;
    public static int EntrySesionCounter = 1;
    public static bool Entry = true;

    
    public static void Init()
    {
        // Each attribute passes its current value as the default, so the field keeps its value
        // when the A/B service supplies none.
        Entry = SwrveABTestController.GetResourceAttribute<bool>("ADMANAGER", "Entry", Entry);
        AdCounter = SwrveABTestController.GetResourceAttribute<int>("ADMANAGER", "AdCounter", AdCounter);
        GameCounter = SwrveABTestController.GetResourceAttribute<int>("ADMANAGER", "GameCounter", GameCounter);
        SesionCounter = SwrveABTestController.GetResourceAttribute<int>("ADMANAGER", "SesionCounter", SesionCounter);
        EntrySesionCounter = SwrveABTestController.GetResourceAttribute<int>("ADMANAGER", "EntrySesionCounter", EntrySesionCounter);

        // The wrapper is initialised before the handlers are attached to its events.
        MoPubUniversal.Init();
        MoPubUniversal.InterstitialReceivedEvent += InterstitialAdReceived;
        MoPubUniversal.InterstitialReceiveFailedEvent += InterstitialAdReceiveFailed;
        MoPubUniversal.InterstitialClosedEvent += InterstitialClosed;
        MoPubUniversal.InterstitialShowFailedEvent += InterstitialFail;
        //VIDEO REWARD
        MoPubUniversal.VideoInterstitialReceivedEvent += SwrveUserAttributesManager.VideoStatus;
        MoPubUniversal.VideoInterstitialReceiveFailedEvent += SwrveUserAttributesManager.VideoStatus;
        MoPubUniversal.VideoInterstitialClosedEvent += SwrveUserAttributesManager.VideoStatus;
        MoPubUniversal.VideoInterstitialShowFailedEvent += SwrveUserAttributesManager.VideoStatus;

        // A failed video load is retried through AdHelper's delayed request.
        MoPubUniversal.VideoInterstitialReceiveFailedEvent += () => { AdHelper.instance.RequestAgain(); };

        MoPubUniversal.VideoInterstitialClosedEvent += () => { MoPubUniversal.RequestVideoInterstitial(_interstitialVideoAdUnitId); };

        // Only a case-insensitive "true" state requests all three ad units, so ads are loaded
        // again when the connection comes back.
        MoPubUniversal.ConnectionAvailableStateEvent += (string s) =>
        {
        	if (s.ToLower().Equals("true"))
        	{
        		MoPubUniversal.RequestInterstitial(_interstitialEntryAdUnitId);
                MoPubUniversal.RequestInterstitial(_interstitialInGameAdUnitId);
                MoPubUniversal.RequestVideoInterstitial(_interstitialVideoAdUnitId);
            }
        };
    }

    public static void LateUpdate()
    {
        // Reads the same five attributes as Init, so values the A/B service changes after start
        // are picked up on the next call.
        Entry = SwrveABTestController.GetResourceAttribute<bool>("ADMANAGER", "Entry", Entry);
        AdCounter = SwrveABTestController.GetResourceAttribute<int>("ADMANAGER", "AdCounter", AdCounter);
        GameCounter = SwrveABTestController.GetResourceAttribute<int>("ADMANAGER", "GameCounter", GameCounter);
        SesionCounter = SwrveABTestController.GetResourceAttribute<int>("ADMANAGER", "SesionCounter", SesionCounter);
        EntrySesionCounter = SwrveABTestController.GetResourceAttribute<int>("ADMANAGER", "EntrySesionCounter", EntrySesionCounter);
    }


    //Interstitial Callbacks
    static void InterstitialAdReceived()
    {
    }

    /// <summary>
    /// A failed load is retried through AdHelper's delayed RequestAgain instead of a new request
    /// straight away.
    /// </summary>
    static void InterstitialAdReceiveFailed()
    {
        AdHelper.instance.RequestAgain();
    }

    static bool entry;
    /// <summary>
    /// Resumes the caller, then loads a new in-game interstitial. It requests the in-game unit
    /// whichever unit was shown; the entry unit is requested again only by the connection handler
    /// and LoadInterstitialAdMob1.
    /// </summary>
    static void InterstitialClosed()
    {
        if (onAdClose != null)
        {
            onAdClose();
            onAdClose = null;
        }

        MoPubUniversal.RequestInterstitial(_interstitialInGameAdUnitId);
    }

    /// <summary>
    /// An ad that fails to show resumes the caller but does not request a new ad.
    /// </summary>
    static void InterstitialFail()
    {
        if (onAdClose != null)
        {
            onAdClose();
            onAdClose = null;
        }
    }

    /// <summary>
    /// The locked flag turns repeated calls into one Invoke of "Req" 30 seconds later; calls made
    /// while it is set are ignored.
    /// </summary>
    public void RequestAgain()
    {
        if (locked)
            return;
        locked = true;
        Invoke("Req", 30);
    }

    public void ShowInGameAd()
    {
        if (showAd)
        {
            showAd = false;
        }
        else
        {
            showAd = true;
        }
    }

    /// <summary>
    /// Counts only once the session count and the games-in-a-row count both reach their thresholds;
    /// otherwise the caller resumes at once. For example, with AdCounter 1 and AdCounterTemp
    /// starting at 0, the first eligible call shows an ad and sets AdCounterTemp to 1, the second
    /// call lowers it to 0 and skips, and the third shows again. So every second eligible call
    /// shows an ad.
    /// </summary>
    public static void TryShowInterstitial()
    {
        if (Global.SesionCounter >= AdManager.SesionCounter && Global.GameCounterInRow >= AdManager.GameCounter)
        {
            if (AdManager.AdCounterTemp <= 0)
            {
                AdManager.AdCounterTemp = AdManager.AdCounter;
                AdManager.ShowInterstitialInGame();
            }
            else
            {
                AdManager.AdCounterTemp--;
                onAdClose();
                onAdClose = null;
            }
        }
        else
        {
            onAdClose();
            onAdClose = null;
        }
    }

    /// <summary>
    /// Uses the entry unit if it is loaded. Otherwise it falls back to the in-game unit when the
    /// device is online and that unit is loaded. With NoAds set, no ad is shown and the caller
    /// resumes.
    /// </summary>
    public static void ShowInterstitial()
    {
        if (Global.NoAds)
        {
            onAdClose();
            onAdClose = null;
            return;
        }

        // A loaded entry ad is shown only while the device is online; offline, the caller resumes
        // without an ad.
        if (MoPubUniversal.IsInterstitialReady(_interstitialEntryAdUnitId))
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                SwrveEventsController.SendEvent("appStart.ad_show");
                entry = true;
                MoPubUniversal.ShowInterstitial(_interstitialEntryAdUnitId);
            }
            else
            {
                if (onAdClose != null)
                {
                    onAdClose();
                    onAdClose = null;
                }
            }

        }
        else if (Application.internetReachability != NetworkReachability.NotReachable && MoPubUniversal.IsInterstitialReady(_interstitialInGameAdUnitId))
        {
            MoPubUniversal.ShowInterstitial(_interstitialInGameAdUnitId);
        }
        else
        {
            if (onAdClose != null)
            {
                onAdClose();
                onAdClose = null;
            }
        }
    }

    /// <summary>
    /// Does the same as ShowInterstitial but has no in-game fallback: if the entry unit is not
    /// loaded, the caller simply resumes.
    /// </summary>
    public static void ShowInterstitialEntry()
    {
        if (Global.NoAds)
        {
            onAdClose();
            onAdClose = null;
            return;
        }

        if (MoPubUniversal.IsInterstitialReady(_interstitialEntryAdUnitId))
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                SwrveEventsController.SendEvent("appStart.ad_show");
                entry = true;
                MoPubUniversal.ShowInterstitial(_interstitialEntryAdUnitId);
            }
            else
            {
                if (onAdClose != null)
                {
                    onAdClose();
                    onAdClose = null;
                }
            }

        }

        else
        {
            if (onAdClose != null)
            {
                onAdClose();
                onAdClose = null;
            }
        }
    }

    /// <summary>
    /// Shows the in-game unit only when the device is online and the unit is loaded; otherwise the
    /// caller resumes.
    /// </summary>
    public static void ShowInterstitialInGame()
    {
        if (Global.NoAds)
        {
            onAdClose();
            onAdClose = null;
            return;
        }

        if (Application.internetReachability != NetworkReachability.NotReachable && MoPubUniversal.IsInterstitialReady(_interstitialInGameAdUnitId))
        {
            MoPubUniversal.ShowInterstitial(_interstitialInGameAdUnitId);
        }
        else
        {
            if (onAdClose != null)
            {
                onAdClose();
                onAdClose = null;
            }
        }
    }




    /// <summary>
    /// Requests the entry and video units only; the in-game unit is loaded by InterstitialClosed
    /// and the connection handler.
    /// </summary>
    public static void LoadInterstitialAdMob1()
    {
        MoPubUniversal.RequestInterstitial(_interstitialEntryAdUnitId);
        MoPubUniversal.RequestVideoInterstitial(_interstitialVideoAdUnitId);
    }

    
}
