/*
 * Fetches a remote JSON config of feature switches, applies five of its keys, and keeps them in
 * PlayerPrefs as the fallback for later launches. Init starts the download. SetConfig applies a
 * response, while a download error or a parse exception loads the last saved switches instead.
 * Callers then poll IsReady each frame, which also releases them after a timeout with the saved
 * values. The static fields are settled only once IsReady returns true.
 */
using UnityEngine;
using LitJson;
using System;
using Random = UnityEngine.Random;
using MIVEFEN.Rater.Controller;

public class KillSwitchManager : MonoBehaviour {

    private static string link = string.Empty;

    public static bool summary = true;
    public static bool freeWeapon = true;
    public static bool newWeapon = true;
    public static bool survival = true;
    public static bool tutorial = true;
    public static bool newMap = true; 
    public static bool showEntry = true;
    public static int starterGift = 0; 
    private static bool isReady = false;
    public static int privacyPolicy;
    public static float count = 0;
    public static int t = 3;
    private static Action<string> pj;
    private static Action<string> pk;

    public static void Init()
    {
        // The download is skipped once IsReady reports true; this check also advances the IsReady
        // timeout by one frame's time.
        if(!IsReady())
        {
            link = "https://cdn.example/config/kill_switch.txt";

            if (!string.IsNullOrEmpty(link))
            {
                DownloadManager.GetText(new WWW(link), (string json) =>
                {
                    SetConfig(json);
                }, ConfigDownloadFailure);
            }
            else
            {
                ConfigDownloadFailure("Empty url");
            }
        }
    }

    public static void SetConfig(string json)
    {
        try
        {
            // Values are read through ToJson, so a JSON boolean or a bare number parses, while a
            // quoted string keeps its quotes and drops into the fallback.
            JsonData _config = JsonMapper.ToObject(json);
            tutorial = Convert.ToBoolean(_config["tutorial"].ToJson());
            newMap = Convert.ToBoolean(_config["newMap"].ToJson());
            starterGift = int.Parse(_config["starterGift"].ToJson());
            showEntry = Convert.ToBoolean(_config["showEntry"].ToJson());
            privacyPolicy = int.Parse(_config["privacyPolicy"].ToJson());
            // Saving only after all five keys have parsed keeps a partial response out of the
            // stored fallback.
            SaveConfig();
            isReady = true;
        }
        catch (Exception)
        {
            // LoadLastConfig overwrites all five switches, so a failure midway leaves no mix of
            // new and old values.
            LoadLastConfig();
            isReady = true;
        }
        isReady = true;
    }

    public static void ConfigDownloadFailure(string error)
    {
        LoadLastConfig();
        isReady = true;
    }

    public static void SaveConfig()
    {
        PlayerPrefs.SetString("tutorial", tutorial.ToString());
        PlayerPrefs.SetString("newMap", newMap.ToString());
        PlayerPrefs.SetInt("starterGift", starterGift);
        PlayerPrefs.SetString("showEntry", showEntry.ToString());
        PlayerPrefs.SetInt("privacyPolicy", privacyPolicy);
        PlayerPrefs.Save();
    }

    public static void LoadLastConfig()
    {
        // These are the defaults for a first launch with nothing saved: switches on, starterGift 0
        // and privacyPolicy 1.
        tutorial = Convert.ToBoolean(PlayerPrefs.GetString("tutorial", "true"));
        newMap = Convert.ToBoolean(PlayerPrefs.GetString("newMap", "true"));
        starterGift = PlayerPrefs.GetInt("starterGift", 0);
        showEntry = Convert.ToBoolean(PlayerPrefs.GetString("showEntry", "true"));
        privacyPolicy = PlayerPrefs.GetInt("privacyPolicy", 1);
    }

    /// <summary>
    /// Acts as a timeout: each call adds the frame time, and once the total passes t (3 s), this
    /// reports ready with the saved switches even without a response. The timeout only advances
    /// when this is polled every frame.
    /// </summary>
    public static bool IsReady()
    {
        if(count > t)
        {
            if (!isReady) LoadLastConfig();
            isReady = true;
        }
        else
        {
            count += Time.deltaTime;
        }

        return isReady;
    }
}
