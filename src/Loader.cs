/*
 * Drives app start-up from the first scene. Start does one-time setup and then starts the Load
 * coroutine. Load waits for remote content, stops for good on a forced update, and loads the
 * "Menu3.0" scene asynchronously. It may wait for the entry interstitial ad, initializes shop and
 * global state, and then opens the privacy popup. Closing that popup runs CloseLoaderReally, which
 * either shows the entry ad and destroys the loader when the ad closes, or destroys it at once.
 * The loader survives the scene change so its coroutines keep running.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using MIVEFEN.Rater.Standard;
using MIVEFEN.Other.Info;

public class Loader : MonoBehaviour {

    public TextMesh Loading;
    public GameObject Button;
    public PrivacyPolicy privacyPolicyPopup;
    public static Loader instance = null;
    private Action oldBackAction;

    public static float privacy_policy_show_time = 0f;
    public static float privacy_policy_approve_time = 0f;
    public static float ad_show_time = 0f;
    public static float ad_closed_time = 0f;

    /// <summary>
    /// Seconds of frame time spent waiting for the entry interstitial before giving up.
    /// </summary>
    private float adLoadTimeout = 9f;

    void Awake()
    {
        // The popup must outlive the scene switch to "Menu3.0" because it is shown only after that
        // scene loads.
        DontDestroyOnLoad(privacyPolicyPopup.gameObject);
    }

    private void Update()
    {
        // Escape runs the current back action once and clears it, so a second press does nothing
        // until a new action is set.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!MenuController.BackButtonActive)
                return;

            if (Global.BackAction != null)
            {
                Global.BackAction();
                Global.BackAction = null;
            }
        }
    }

    IEnumerator Start()
    {
        instance = this;
        yield return null;

        // A player who has not finished the tutorial gets every saved preference wiped at each
        // launch.
        if (PlayerPrefs.GetInt("TutorialDone", 0) == 0)
        {
            PlayerPrefs.DeleteAll();
        }

        // Polls once per frame and moves on only once the attribute lookup returns non-null.
        while (SwrveABTestController.GetResourceAttribute("APPRATER", "ContentUrl", string.Empty) == null)
            yield return null;


        yield return new WaitForSeconds(0.5f);

        StandartAppRaterNew.Instance.Init();

        // Incremented before being copied to the rater's session info and before the entry-ad
        // check compares against it.
        Global.SesionCounter++;

        MIVEFEN.Rater.Example.SessionInfo.Session = Global.SesionCounter;
        // Without this the non-additive menu load would destroy the loader mid-coroutine.
        DontDestroyOnLoad(this.gameObject);
        this.StartCoroutine("TextLoading");

        AdManager.Init();

        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        
        MenuController.RunFromLoader = true;       
        
        Notifications.Set();

        Button.SetActive(false);

        Loading.gameObject.SetActive(true);     
        
        LoadingAdHack.Initialize();
        
        Application.backgroundLoadingPriority = ThreadPriority.Low;

        StartCoroutine("Load");
    }

    IEnumerator Load()
    {
        while (MilestoneContentManager.instance == null)
        {
            yield return null;
        }

        yield return StartCoroutine(MilestoneContentManager.instance.GetContent());

        // Any forced version above this build's version blocks the launch. The popup only opens the
        // store page, and the loop below never ends, so the menu never loads.
        if (MilestoneContentManager.ForcedAplicationVersion > Global.AplicationVersion)
        {
            while (PopupController.instance == null)
            {
                yield return null;
            }

            PopupController.instance.ShowInfoPopupNoBack("New version of the game is available.\nPlease update before playing.", delegate()
            {
                Application.OpenURL("market://details?id=com.syrivex.and.zombie_shooter");
                return;
            });

            while (true)
            {
                yield return null;
            }
        }

        yield return StartCoroutine(ABTestManager.instance.LoadContents());

        // Control stays in this loop, yielding one frame at a time, until the menu scene has fully
        // loaded.
        AsyncOperation asyncOp = Application.LoadLevelAsync("Menu3.0");
        while (!asyncOp.isDone)
        {
            yield return null;
        }

        AdManager.LateUpdate();
        ShopController.InitUnibill();

        // Only when entry ads are enabled; WaitForInterstitialCache returns at once when offline
        // or after a purchase flag is saved.
        if (AdManager.Entry)
            yield return StartCoroutine(WaitForInterstitialCache());

        BankItemsController.instance.Init();
        Global.Init();
        UpperBarcontroller.UpdateUpperBarStats();
        Shader.WarmupAllShaders();
        SwrveUserAttributesManager.UpdateAtributes();

        // The saved action is restored in CloseLoaderReallyC. Until then, Escape closes the
        // privacy popup.
        oldBackAction = Global.BackAction;
        Global.BackAction = privacyPolicyPopup.Close;

        // The handler ignores whether the popup was actually shown; any close moves on to shutting
        // the loader down.
        PrivacyPolicy.onClosed += delegate (bool wasShown)
        {
            CloseLoaderReally();
        };

        privacyPolicyPopup.ShowPopup();
    }

    IEnumerator WaitForInterstitialCache()
    {
        float timeout = adLoadTimeout;
        // The wait is capped: at 60 fps the 9-second budget runs out after about 540 frames even
        // if no ad ever becomes ready.
        if (Application.internetReachability != NetworkReachability.NotReachable && PlayerPrefs.GetInt("Buy", 0) == 0)
        {
            // Wait for ad to load!
            while (!MoPubUniversal.IsInterstitialReady(AdManager._interstitialEntryAdUnitId) && timeout > 0f)
            {
                timeout -= Time.deltaTime;
                yield return null;
            }
        }
    }

    IEnumerator TextLoading()
    {
        Loading.text= "Loading";
        yield return new WaitForSeconds(0.5f);
        // Cycles "Loading", "Loading.", "Loading..", "Loading..." every half second, then restarts
        // itself. It stops only when the object is destroyed.
        Loading.text += ".";
        yield return new WaitForSeconds(0.5f);
        Loading.text += ".";
        yield return new WaitForSeconds(0.5f);
        Loading.text += ".";
        yield return new WaitForSeconds(0.5f);
        this.StartCoroutine("TextLoading");
    }

    public void CloseLoader()
    {

    }

    public void CloseLoaderReally()
    {
        StartCoroutine(CloseLoaderReallyC());
    }

    IEnumerator CloseLoaderReallyC()
    {
        yield return new WaitForSeconds(0.3f);

        Global.BackAction = oldBackAction;

        // The close handler is set before the ad is shown so that closing the ad tears down the
        // loader and sends the start events.
        AdManager.onAdClose = delegate ()
        {
            SwrveEventsController.SendEvent("navigation.mapview_appstart");

            DestroyObject(this.gameObject);

            SwrveEventsController.SendEvent("appStart.ad_closed");
            this.gameObject.SetActive(false);

            // A stored push event id is sent and the queued events are flushed in both branches.
            if (SwrvePushNotificationsController.PushEventId != string.Empty)
            {
                SwrveEventsController.SendEvent(SwrvePushNotificationsController.PushEventId);
                SwrveEventsController.SendQueuedEventsToSwrve();
            }
        };

        // Entry ad needs the feature enabled, a ready ad, and a session count that has reached
        // EntrySesionCounter. With that counter at 3, sessions 1 and 2 skip the ad.
        if (AdManager.Entry &&
            MoPubUniversal.IsInterstitialReady(AdManager._interstitialEntryAdUnitId) &&
            AdManager.EntrySesionCounter <= Global.SesionCounter)
        {
            AdManager.ShowInterstitialEntry();
        }
        else
        {
            DestroyObject(this.gameObject);
            // Destroy takes effect at the end of the frame, so deactivating hides the loader right
            // away.
            this.gameObject.SetActive(false);

            if (SwrvePushNotificationsController.PushEventId != string.Empty)
            {
                SwrveEventsController.SendEvent(SwrvePushNotificationsController.PushEventId);
                SwrveEventsController.SendQueuedEventsToSwrve();
            }
        }
    }

    public static void SendEvent()
    {
        Dictionary<string, string> Atributes = new Dictionary<string, string>();
        Atributes.Add("entry_hour", System.DateTime.Now.Hour.ToString());

    }

    static string GetTimeToSend()
    {
        // Hours 0–3 map to "0-3" and hours 4–5 to "3-5". From 6 on, hour h maps to "(h-1)-h", so
        // hour 14 gives "13-14".
        if (System.DateTime.Now.Hour <= 3)
        {
            return "0-3";
        }
        if (System.DateTime.Now.Hour <= 5)
        {
            return "3-5";
        }
        if (System.DateTime.Now.Hour <= 6)
        {
            return "5-6";
        }
        if (System.DateTime.Now.Hour <= 7)
        {
            return "6-7";
        }
        if (System.DateTime.Now.Hour <= 8)
        {
            return "7-8";
        }
        if (System.DateTime.Now.Hour <= 9)
        {
            return "8-9";
        }
        if (System.DateTime.Now.Hour <= 10)
        {
            return "9-10";
        }
        if (System.DateTime.Now.Hour <= 11)
        {
            return "10-11";
        }
        if (System.DateTime.Now.Hour <= 12)
        {
            return "11-12";
        }
        if (System.DateTime.Now.Hour <= 13)
        {
            return "12-13";
        }
        if (System.DateTime.Now.Hour <= 14)
        {
            return "13-14";
        }
        if (System.DateTime.Now.Hour <= 15)
        {
            return "14-15";
        }
        if (System.DateTime.Now.Hour <= 16)
        {
            return "15-16";
        }
        if (System.DateTime.Now.Hour <= 17)
        {
            return "16-17";
        }
        if (System.DateTime.Now.Hour <= 18)
        {
            return "17-18";
        }
        if (System.DateTime.Now.Hour <= 19)
        {
            return "18-19";
        }
        if (System.DateTime.Now.Hour <= 20)
        {
            return "19-20";
        }
        if (System.DateTime.Now.Hour <= 21)
        {
            return "20-21";
        }
        if (System.DateTime.Now.Hour <= 22)
        {
            return "21-22";
        }
        if (System.DateTime.Now.Hour <= 23)
        {
            return "22-23";
        }
        if (System.DateTime.Now.Hour <= 24)
        {
            return "23-0";
        }
        return "error";
    }
}
