/*
 * Runs the boot sequence. It starts the kill switch download, the data tables and the ads, then
 * waits in turn for the switches, the ads, the font cache and the shader warm-up. Only then does
 * it load the first scene in the background, with activation held back. Between load and
 * activation it may show a privacy policy popup and an entry interstitial. The loader object
 * survives the scene change, and ActivateScene releases the held scene, destroys the loader and
 * tells the ad manager it has finished. The static flags fontsLoaded and shadersLoaded are the
 * handshake between Start and its helper coroutines.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MIVEFEN.Ads.Base;
using MIVEFEN.Rater.Example;
using MIVEFEN.Rater.Standard;
using Firebase.Analytics;
using MIVEFEN.Rater.Controller;

public class NewLoader : MonoBehaviour, IClickable
{
    public bool usesCustomPrefs = false;
    public bool prefsReady = false;
    private bool loaderFinished = false;
    private bool entryShowing = false;
    private ExampleSettings settings;

    public TextMesh Loading;
    public GameObject Button;
    public GameObject privacyPolicyPopup;
    public GameObject privacyPolicyActive;
    private System.Action oldBackAction;

    public Font CurrentFont;
    public ShaderVariantCollection[] shaderVariants;
    static bool fontsLoaded = false;
    static bool shadersLoaded = false;

    private AsyncOperation loadOp;
    private float sceneLoadTime = 9;
    private float adLoadTimeout = 9;

    public static NewLoader instance = null;

    void Awake()
    {
    }

    IEnumerator Start () 
    {
        // The object is kept across the scene change because Start and ActivateScene still run on
        // it after the next scene loads.
        DontDestroyOnLoad(gameObject);
        

        StartCoroutine("TextLoading");

        Loading.gameObject.SetActive(true);

        KillSwitchManager.Init();

        Init();

        AdManagerBase<AdManager>.Instance.Init();

        AdManager.CanShowEntry++;

        AdManagerBase<AdManager>.Instance.MarkSceneLoaded();

        // Polling every frame is what advances the kill switch timeout, so this loop ends within a
        // few seconds even when the download never answers.
        while (!KillSwitchManager.IsReady())
        {
            yield return null;
        }

        // A tutorial started on an earlier launch is treated as finished. When the tutorial switch
        // is on, the grenade hint is marked too, and that branch is written to disk only by a
        // later PlayerPrefs.Save.
        if (KillSwitchManager.tutorial == false)
        {
            if (PlayerPrefs.GetInt("TutorialStart", 0) == 1)
            {
                PlayerPrefs.SetInt("TutorialDone", 1);
                PlayerPrefs.Save();
            }
        }
        else
        {
            if (PlayerPrefs.GetInt("TutorialStart", 0) == 1)
            {
                PlayerPrefs.SetInt("TutorialDone", 1);
                PlayerPrefs.SetInt("GrenadeHint", 1);
            }
        }

        ShopData.Init();
        ShopController.InitUnibill();

        instance = this;

        yield return new WaitForSeconds(0.5f);

        StandardRaterBase<StandartAppRaterNew>.Instance.Init();
        AppRaterController.GetDebugString();

        Global.SesionCounter += 1;
        SessionInfo.Session = Global.SesionCounter;

        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        MenuController.RunFromLoader = true;

        Button.SetActive(false);

        LoadingAdHack.Initialize();
        Application.backgroundLoadingPriority = ThreadPriority.Low;

        while (!AdManagerBase<AdManager>.Instance.IsReady())
        {
            yield return null;
        }

        StartCoroutine(CacheFonts());
        while (!NewLoader.fontsLoaded)
        {
            yield return null;
        }

        StartCoroutine(LoadShaders());

        while (!NewLoader.shadersLoaded)
        {
            yield return null;
        }

        Global.Init();
        UpperBarcontroller.UpdateUpperBarStats();

        yield return StartCoroutine(LoadScene());

        // The popup is offered to returning players, or to everyone when the remote privacyPolicy
        // is 1, and only until it has been accepted once.
        if (PlayerPrefs.GetInt("GameSession", 0) > 0 || KillSwitchManager.privacyPolicy == 1)
        {
            if (PlayerPrefs.GetInt("smigielko", 0) == 0)
            {
                Loading.gameObject.SetActive(false);
                privacyPolicyPopup.SetActive(true);
                privacyPolicyActive.SetActive(true);
                // Waits until CloseLoader deactivates privacyPolicyActive; the flag set after the
                // loop is written to disk by the Save below.
                while (privacyPolicyPopup != null && privacyPolicyActive.activeSelf)
                {
                    yield return null;
                }

                PlayerPrefs.SetInt("smigielko", 1);
            }
            else
            {
                Loading.gameObject.SetActive(true);
            }
        }
        else
        {
            Loading.gameObject.SetActive(true);
        }




        FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);
        PlayerPrefs.SetInt("GameSession", 1);
        PlayerPrefs.Save();

        if (AdManagerBase<AdManager>.Instance.CanShowEntryInterstitial())
        {
            // Subscribing before the show attempt means a dismissal cannot be missed; a failed
            // attempt removes the handler again.
            AdManagerBase<AdManager>.InterstitialDismissedEvent += EntryClosed;
            bool success = AdManagerBase<AdManager>.Instance.TryShowEntryInterstitial();
            if (!success)
            {
                AdManagerBase<AdManager>.InterstitialDismissedEvent -= EntryClosed;
            }
            else
            {
                entryShowing = success;
            }
        }

        // Activation starts at once, whether or not the interstitial is showing.
        StartCoroutine(ActivateScene());
    }

    public float Clicked()
    {
        return 0f;
    }

    IEnumerator TextLoading()
    {
        Loading.text = "Loading";

        // Realtime waits keep the dots moving even when timeScale is 0.
        yield return new WaitForSecondsRealtime(0.5f);
        Loading.text = Loading.text + ".";
        yield return new WaitForSecondsRealtime(0.5f);
        Loading.text = Loading.text + ".";
        yield return new WaitForSecondsRealtime(0.5f);
        Loading.text = Loading.text + ".";
        yield return new WaitForSecondsRealtime(0.5f);
        // Restarting by name repeats the cycle until the object is disabled or destroyed, which
        // stops its coroutines.
        StartCoroutine("TextLoading");
    }

    public IEnumerator CacheFonts()
    {
        var ListOfAllFontSizes = new int[] { 55, 35, 70, 45, 65, 85, 60, 40, 47, 30, 50, 94, 75, 100, 69, 95, 25, 80, 32, 110, 225, 130, 90, 240, 76, 120, 220 };
        string characters = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz1234567890,./+-";

        int cnt = 0;
        // This makes 27 sizes × 67 characters = 1809 requests.
        // A yield every 30 spreads them over about 60 frames.
        for (var j = 0; j < ListOfAllFontSizes.Length; j++)
        {
            for (int i = 0; i < characters.Length; i++)
            {
                CurrentFont.RequestCharactersInTexture(characters[i].ToString(), ListOfAllFontSizes[j], FontStyle.Normal);
                cnt++;
                if (cnt % 30 == 0)
                {
                    yield return null;
                }
            }
        }


        // The flag is static, so it stays true for later loader instances and their wait in Start
        // ends immediately.
        fontsLoaded = true;
    }

    public IEnumerator LoadShaders()
    {
        foreach (var shad in shaderVariants)
        {
            // Warming one collection per frame spreads the cost.
            shad.WarmUp();
            yield return null;
        }

        shadersLoaded = true;
        yield return null;
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if(!MenuController.BackButtonActive)
            {
                return;
            }

            // The back action runs once and is then cleared, so each press needs a new handler to
            // be set.
            if(Global.BackAction != null)
            {
                Global.BackAction();
                Global.BackAction = null;
            }
        }
    }

    public void Init()
    {
        // Static data tables are loaded before Start initialises the ad manager; Global.Init runs
        // here and again before the scene load.
        MissionData.Initialize();
        WeatherData.Initialize();
        AIData.Initialize();
        EnemysData.Initialize();
        StartValuesData.Initialize();
        SensitivityData.Initialize();
        FreeWeaponData.Initialize();
        PurchaseData.Initialize();
        SpecialPurchaseData.Initialize();
        GunData.Initialize();
        Global.Init();
        SpecialPacksData.Initialize();
    }

    public IEnumerator ActivateScene()
    {
        // While this stays false the load cannot finish and isDone remains false, so the scene
        // waits for this call.
        loadOp.allowSceneActivation = true;

        while (!loadOp.isDone)
        {
            yield return null;
        }

        gameObject.SetActive(false);
        Autodestruct();

        AdManagerBase<AdManager>.Instance.MarkLoaderFinished();
    }

    IEnumerator LoadScene()
    {
        loadOp = new AsyncOperation();

        // No finished tutorial means the tutorial flow runs; TutorialStart then limits the
        // first-run setup to a single launch.
        if (PlayerPrefs.GetInt("TutorialDone", 0) == 0)
        {
            MenuController.IsTutorial = true;
        }

        if(MenuController.IsTutorial && PlayerPrefs.GetInt("TutorialStart") == 0)
        {
            PlayerPrefs.SetInt("TutorialStart", 1);
            PlayerPrefs.Save();

            // A first run grants gun 1 and equips it as primary when neither slot holds a weapon.
            GunData.GunBuy(1);

            if(GunData.GetPrimaryWeapon() <= 0 && GunData.GetSecondaryWeapon() <= 0)
            {
                GunData.SetPrimaryWeapon(1);
            }

            // With the tutorial switch off, a first run still gets the setup above but loads
            // Menu3.0 instead of LoadGame.
            if (KillSwitchManager.tutorial == true)
            {

                MenuController.TutorialPage = 0;
                loadOp = SceneManager.LoadSceneAsync("LoadGame");
            }
            else
            {

                MenuController.TutorialPage = 0;
                loadOp = SceneManager.LoadSceneAsync("Menu3.0");
            }

        }
        else
        {
            loadOp = SceneManager.LoadSceneAsync("Menu3.0");
        }




        // Activation is held back so Start can show the popup and the ad first; ActivateScene
        // lifts this.
        loadOp.allowSceneActivation = false;
        float sceneLoadStartTime = Time.realtimeSinceStartup;



        yield return null;
    }

    IEnumerator MarkPrefsAsReadyWhenReady()
    {
        while (!prefsReady)
        {
            yield return null;
        }
    }

    private void EntryClosed()
    {
        ActivateScene();

        AdManagerBase<AdManager>.InterstitialDismissedEvent -= EntryClosed;

        entryShowing = false;
    }

    void Autodestruct()
    {
        Destroy(this.gameObject);
    }

    void CustomSave(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
        PlayerPrefs.Save();
    }

    public void CloseLoader()
    {
        FirebaseAnalytics.LogEvent("ok_privacy_policy");
        // Deactivating this object ends the wait loop in Start.
        privacyPolicyActive.SetActive(false);
    }

    string CustomLoad(string key)
    {
        return PlayerPrefs.GetString(key);
    }

    void OnEnable()
    {
        SceneManager.sceneLoaded += OnLevelFinishedLoading;

    }

    void OnDisable()
    {
        SceneManager.sceneLoaded -= OnLevelFinishedLoading;

    }

    void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode)
    {
        AudioListener audioListener = this.gameObject.GetComponent<AudioListener>();

        if(audioListener != null)
        {
            // The loader persists into each loaded scene, so its own listener is switched off and
            // audio is left to the scene's listeners.
            audioListener.enabled = false;
        }
    }
}
