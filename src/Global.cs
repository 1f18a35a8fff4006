/*
 * Keeps game-wide state in static members: a few in-memory counters that reset when the app
 * restarts, and many properties that read and write PlayerPrefs under fixed keys, calling
 * PlayerPrefs.Save after each write. Some setters do more than store: assigning a game result
 * updates win and loss streaks, the game balance, a Swrve user attribute and the MIVEFEN rater
 * SessionInfo counters, while setting experience runs a level-up loop and then fires a callback.
 * Per-day data is keyed or stamped with DateTime.Now.Date converted to a string. Init grants
 * starting currency and items once, guarded by a persisted FirstRun flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Prime31;

using UnityEngine;

public class Global : MonoBehaviour
{
	// THESE GLOBAL VARIABLES KEEP THE VALUES BETWEEN
	// SCENES AND ARE SINGLEON LIKE
	
    public const bool forceAdsAlways = false; // dopo 20 giochi gli ads non vengono piu' mostrati, se true invece li mostra sempre
	public static int WIDTH = 1024;
	public static int HEIGHT = 768;
    public const float AplicationVersion = 1.2f; // use 1.x, if value need to be bigget, you must change type in MileStoneContent --most recent version of content

    public static System.Action BackAction = null;

    public static string SceneName;

    /// <summary>
    /// In-memory only, so it starts at NONE again on every launch and is never persisted.
    /// </summary>
    private static LastGame lastGameStatus = LastGame.NONE;
    public static LastGame LastGameStatus
    {
        get
        {
            return lastGameStatus;
        }
        set
        {
            // Each assignment counts as a new game even if the same value is assigned twice. Trace
            // from a balance of 0: LOST, LOST, WIN leaves Global.GameBalance at -1, but
            // SessionInfo.GameBalance at 1, because its LOST steps are clamped at 0 before the win
            // adds one.
            if (value == LastGame.WIN)
            {
                Global.GameBalance++;
                // SesionCounter is read from PlayerPrefs on every call, so the attribute pairs the
                // balance with the session number stored at that moment.
                SwrveUserAttributesManager.SetLastSesionBalance(Global.SesionCounter, Global.GameBalance);

                Global.WinGameCounterInRow++;

                MIVEFEN.Rater.Example.SessionInfo.GameCounter++;
                MIVEFEN.Rater.Example.SessionInfo.GameBalance++;
                MIVEFEN.Rater.Example.SessionInfo.WonInARow++;
            }
            else
            {
                // Any value other than WIN, including NONE, ends the win streak.
                Global.WinGameCounterInRow = 0;
            }

            if (value == LastGame.LOST)
            {
                Global.GameBalance--;
                SwrveUserAttributesManager.SetLastSesionBalance(Global.SesionCounter, Global.GameBalance);

                Global.LostGameCounterInRow++;

                // Only WIN and LOST reach SessionInfo.GameCounter; assigning NONE leaves it
                // unchanged.
                MIVEFEN.Rater.Example.SessionInfo.GameCounter++;

                MIVEFEN.Rater.Example.SessionInfo.GameBalance--;
                // SessionInfo.GameBalance is kept at zero or above, while Global.GameBalance above
                // has no such floor.
                if (MIVEFEN.Rater.Example.SessionInfo.GameBalance < 0)
                {
                    MIVEFEN.Rater.Example.SessionInfo.GameBalance = 0;
                }

                MIVEFEN.Rater.Example.SessionInfo.WonInARow = 0;
            }
            else
            {
                // Any value other than LOST ends the loss streak, so assigning NONE clears both
                // streaks and changes nothing else.
                Global.LostGameCounterInRow = 0;
            }


            // The field is written only after all side effects, so handlers reading LastGameStatus
            // during them still see the previous result.
            lastGameStatus = value;
        }
    }


    /// <summary>
    /// Maintained by the LastGameStatus setter; after any assignment through it, at most one of the
    /// win and loss streaks is nonzero.
    /// </summary>
    public static int WinGameCounterInRow = 0;
    public static int LostGameCounterInRow = 0;
    public static int GameCounterInRow = 0;

    /// <summary>
    /// Session-only net result of wins minus losses; it can go negative and resets to zero on
    /// restart.
    /// </summary>
    public static int GameBalance = 0;

    /// <summary>
    /// Plain wrapper over an in-memory field; the LastGameStatus setter does not touch it, so only
    /// direct assignments change it.
    /// </summary>
    public static int LostGameCounterInSesion
    {
        get
        {
            return lostGameCounterInSesion;
        }
        set
        {
            lostGameCounterInSesion = value;
        }
    }

    private static int lostGameCounterInSesion = 0;

    /// <summary>
    /// Every assignment logs a Facebook "shop_entry" event carrying the new total, even when the
    /// value is unchanged.
    /// </summary>
    public static int ShopEntry
    {
        get
        {
            return PlayerPrefs.GetInt("ShopEntry", 0);
        }
        set
        {
            PlayerPrefs.SetInt("ShopEntry", value);

            Dictionary<String, object> parameters = new Dictionary<String, object>();
            parameters.Add("total_shop_entries", value);
            FacebookCombo.logEvent("shop_entry", parameters);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Persisted across launches; its current value is sent alongside the balance whenever a game
    /// is won or lost.
    /// </summary>
    public static int SesionCounter
    {
        get
        {
            return PlayerPrefs.GetInt("SesionCounter", 0);
        }
        set
        {
            PlayerPrefs.SetInt("SesionCounter", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Stored as 1 or 0; any stored value other than 1 reads as false.
    /// </summary>
    public static bool NoAds
    {
        get
        {
            return (PlayerPrefs.GetInt("NoAds", 0) == 1);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("NoAds", 1);
            }
            else
            {
                PlayerPrefs.SetInt("NoAds", 0);
            }

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// A boolean on/off switch despite its name; an unset key reads as on because the default is 1.
    /// </summary>
    public static bool MusicVolume
    {
        get
        {
            return (PlayerPrefs.GetInt("MusicVolume", 1) == 1);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("MusicVolume", 1);
            }
            else
            {
                PlayerPrefs.SetInt("MusicVolume", 0);
            }

            PlayerPrefs.Save();

            // The callback runs after saving, so listeners that read MusicVolume already get the
            // new value.
            if (ChangeMusicVolume != null)
                ChangeMusicVolume();
        }
    }

    /// <summary>
    /// Null until something subscribes; the setters check for null before invoking.
    /// </summary>
    public static Action ChangeMusicVolume;

    public static bool SoundVolume
    {
        get
        {
            return (PlayerPrefs.GetInt("SoundVolume", 1) == 1);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("SoundVolume", 1);
            }
            else
            {
                PlayerPrefs.SetInt("SoundVolume", 0);
            }

            PlayerPrefs.Save();

            if (ChangeSoundVolume != null)
                ChangeSoundVolume();
        }
    }

    public static Action ChangeSoundVolume;


    public static bool Notyfication
    {
        get
        {
            return (PlayerPrefs.GetInt("Notyfication", 1) == 1);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("Notyfication", 1);
            }
            else
            {
                PlayerPrefs.SetInt("Notyfication", 0);
            }

            PlayerPrefs.Save();
        }
    }

    private static int senscounter = 0;    

    /// <summary>
    /// Returns 3 when nothing has been stored yet.
    /// </summary>
    public static int Sensitivity
    {
        get
        {
            return PlayerPrefs.GetInt("Sensitivity", 3);
        }
        set
        {
            PlayerPrefs.SetInt("Sensitivity", value);

            PlayerPrefs.Save();
        }
    }

    public static int BossKilled
    {
        get
        {
            return PlayerPrefs.GetInt("BossKilled", 0);
        }
        set
        {
            PlayerPrefs.SetInt("BossKilled", value);

            PlayerPrefs.Save();
        }
    }

    public static int MissionToBoss
    {
        get
        {
            return PlayerPrefs.GetInt("MissionToBoss", 5);
        }
        set
        {
            PlayerPrefs.SetInt("MissionToBoss", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Assigning false writes nothing, so once the flag is set it cannot be cleared through this
    /// property.
    /// </summary>
    public static bool FirstPurchaseBonusRewarded {
        get
        {
            return (PlayerPrefs.GetInt("FirstPurchaseBonusReward", 0) == 1);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("FirstPurchaseBonusReward", 1);            
                PlayerPrefs.Save();
            }            
        }
    }


    /// <summary>
    /// Unlike FirstPurchaseBonusRewarded, assigning false here does clear the stored flag.
    /// </summary>
    public static bool GetStarterPack
    {
        get
        {
            return PlayerPrefs.GetInt("GetStarterPack", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("GetStarterPack", value ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    public static int Lvl
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerLevel", 1);
        }
        set
        {
            PlayerPrefs.SetInt("PlayerLevel", value);

            PlayerPrefs.Save();
        }
    }

    public static int LvlShowPopup
    {
        get
        {
            return PlayerPrefs.GetInt("LvlShowPopup", 1);
        }
        set
        {
            PlayerPrefs.SetInt("LvlShowPopup", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// The getter returns the constant 3 and does not read the key the setter writes, so
    /// assignments do not change what this property returns.
    /// </summary>
    public static int MissionsOnMap
    {
        get { return 3; }
        set
        {
            PlayerPrefs.SetInt("MissionsOnMap", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Setter order matters: the value is saved, levels are resolved, and only then is ChangeExp
    /// fired, so listeners see the updated Lvl and ExpToLvlUp.
    /// </summary>
    public static int Exp
    {
        get
        {
            return PlayerPrefs.GetInt("PlayerExp", 0);
        }
        set
        {
            PlayerPrefs.SetInt("PlayerExp", value);

            PlayerPrefs.Save();

            CheckLvl();

            if (ChangeExp != null)
                ChangeExp();
        }
    }

    public static Action ChangeExp;

    /// <summary>
    /// Cumulative threshold: the total experience at which the next level-up happens, not the
    /// amount needed for that one level.
    /// </summary>
    public static int ExpToLvlUp
    {
        get
        {
            return (PlayerPrefs.GetInt("ExpToLvlUp", 50));
        }
        set
        {
            PlayerPrefs.SetInt("ExpToLvlUp", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Level 1 gives 50, level 2 gives 50 + 300 + 100 = 450, and level 3 gives 50 + 300 + 200 =
    /// 550; each level above 2 adds 100 more.
    /// </summary>
    public static int ExpForNextLv() {        
        int nextPoint = 50;

        if (Global.Lvl >= 2) {
            nextPoint += 300;
        }

        nextPoint += (Global.Lvl - 1) * 100;
       
        return nextPoint;
    }

    /// <summary>
    /// Levels up whenever total experience has reached the stored threshold; through LvlUp this
    /// repeats, so one large gain can raise several levels.
    /// </summary>
    private static void CheckLvl()
    {
        if (ExpToLvlUp <= Exp)
        {
            LvlUp();
        }
    }

    /// <summary>
    /// Lvl is raised before the threshold is extended, so ExpForNextLv sees the new level. Trace
    /// from level 1 with threshold 50: setting Exp to 600 gives level 2 with threshold 500, then
    /// level 3 with threshold 1050, and stops because 600 is below 1050. Each step writes and saves
    /// both values.
    /// </summary>
    private static void LvlUp()
    {
        Lvl++;
        ExpToLvlUp += ExpForNextLv();
        CheckLvl();
    }
    
    public static int PurchaseCounter
    {
        get
        {
            return PlayerPrefs.GetInt("PurchaseCounter", 0);
        }
        set
        {
            PlayerPrefs.SetInt("PurchaseCounter", value);

            PlayerPrefs.Save();
        }
    }
    
    public static int TotalGameCounter
    {
        get
        {
            return PlayerPrefs.GetInt("TotalGameCounter", 0);
        }
        set
        {
            PlayerPrefs.SetInt("TotalGameCounter", value);

            PlayerPrefs.Save();
        }
    }

    public static int MissionDone
    {
        get
        {
            return PlayerPrefs.GetInt("MissionDone", 0);
        }
        set
        {
            PlayerPrefs.SetInt("MissionDone", value);

            PlayerPrefs.Save();
        }
    }

    public static int MissionSDone
    {
        get
        {
            return PlayerPrefs.GetInt("MissionSDone", 0);
        }
        set
        {
            PlayerPrefs.SetInt("MissionSDone", value);

            PlayerPrefs.Save();
        }
    }

    public static int MissionADone
    {
        get
        {
            return PlayerPrefs.GetInt("MissionADone", 0);
        }
        set
        {
            PlayerPrefs.SetInt("MissionADone", value);

            PlayerPrefs.Save();
        }
    }

    public static int MissionBDone
    {
        get
        {
            return PlayerPrefs.GetInt("MissionBDone", 0);
        }
        set
        {
            PlayerPrefs.SetInt("MissionBDone", value);

            PlayerPrefs.Save();
        }
    }

    public static int MissionCDone
    {
        get
        {
            return PlayerPrefs.GetInt("MissionCDone", 0);
        }
        set
        {
            PlayerPrefs.SetInt("MissionCDone", value);

            PlayerPrefs.Save();
        }
    }

    public static int MissionDDone
    {
        get
        {
            return PlayerPrefs.GetInt("MissionDDone", 0);
        }
        set
        {
            PlayerPrefs.SetInt("MissionDDone", value);

            PlayerPrefs.Save();
        }
    }

    public static int HealthLeft
    {
        get
        {
            return PlayerPrefs.GetInt("HealthLeft", 0);
        }
        set
        {
            PlayerPrefs.SetInt("HealthLeft", value);

            PlayerPrefs.Save();
        }
    }

    public static int ZombieKilledTotal
    {
        get
        {
            return PlayerPrefs.GetInt("ZombieKilledTotal", 0);
        }
        set
        {
            PlayerPrefs.SetInt("ZombieKilledTotal", value);

            PlayerPrefs.Save();
        }
    }

    public static int Headshots
    {
        get
        {
            return PlayerPrefs.GetInt("Headshots", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Headshots", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Each assignment calls PlayerPrefs.Save, which writes all prefs to storage, so incrementing
    /// once per shot saves once per shot.
    /// </summary>
    public static int Shots
    {
        get
        {
            return PlayerPrefs.GetInt("Shots", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Shots", value);

            PlayerPrefs.Save();
        }
    }

    public static int Hits
    {
        get
        {
            return PlayerPrefs.GetInt("Hits", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Hits", value);

            PlayerPrefs.Save();
        }
    }

    public static int RevivePurchased
    {
        get
        {
            return PlayerPrefs.GetInt("RevivePurchased", 0);
        }
        set
        {
            PlayerPrefs.SetInt("RevivePurchased", value);

            PlayerPrefs.Save();
        }
    }

    public static int CriticalHits
    {
        get
        {
            return PlayerPrefs.GetInt("CriticalHits", 0);
        }
        set
        {
            PlayerPrefs.SetInt("CriticalHits", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Starts at level 1 when unset; nothing here keeps Armor within ArmorMAX, whose unset default
    /// is 60.
    /// </summary>
    public static int ArmorLv
    {
        get
        {
            return PlayerPrefs.GetInt("ArmorLv", 1);
        }
        set
        {
            PlayerPrefs.SetInt("ArmorLv", value);

            PlayerPrefs.Save();
        }
    }

    public static int Armor
    {
        get
        {
            return PlayerPrefs.GetInt("Armor", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Armor", value);

            PlayerPrefs.Save();
        }
    }

    public static int ArmorMAX
    {
        get
        {
            return PlayerPrefs.GetInt("ArmorMAX", 60);
        }
        set
        {
            PlayerPrefs.SetInt("ArmorMAX", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// The key is built from the enum member's name, so renaming a BoostEnum member reads a
    /// different key and returns 0 for it.
    /// </summary>
    public static int GetBoostAmount(BoostEnum boost)
    {
        return PlayerPrefs.GetInt("Boost" + boost.ToString() + "Amount", 0);
    }

    /// <summary>
    /// Writes only when the stored value is not -1, so once a boost holds -1 this method cannot
    /// change it.
    /// </summary>
    public static void SetBoostAmount(BoostEnum boost, int amount)
    {
        if( PlayerPrefs.GetInt("Boost" + boost.ToString() + "Amount", 0) != -1 ) //-1 zagon jest nieobslugiwany
        {
            PlayerPrefs.SetInt("Boost" + boost.ToString() + "Amount", amount);
            
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Reads the same key as GetBoostAmount and behaves identically.
    /// </summary>
    public static int GetBoostAmountICloude(BoostEnum boost)
    {
        return PlayerPrefs.GetInt("Boost" + boost.ToString() + "Amount", 0);
    }

    /// <summary>
    /// Same key and same -1 guard as SetBoostAmount.
    /// </summary>
    public static void SetBoostAmountICloude(BoostEnum boost, int amount)
    {
        if (PlayerPrefs.GetInt("Boost" + boost.ToString() + "Amount", 0) != -1) //-1 zagon jest nieobslugiwany
        {
            PlayerPrefs.SetInt("Boost" + boost.ToString() + "Amount", amount);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Unlike SetBoostAmount, this does not check for -1: adding 1 to a stored -1 gives 0. The
    /// amount may be negative to subtract.
    /// </summary>
    public static void AddBoostAmount(BoostEnum boost, int amount)
    {
        int value = PlayerPrefs.GetInt("Boost" + boost.ToString() + "Amount", 0);

        value += amount;

        PlayerPrefs.SetInt("Boost" + boost.ToString() + "Amount", value);

        PlayerPrefs.Save();
    }

    public static int Grenade
    {
        get
        {
            return PlayerPrefs.GetInt("Grenade", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Grenade", value);

            PlayerPrefs.Save();
        }
    }

    public static int Medkit
    {
        get
        {
            return PlayerPrefs.GetInt("Medkit", 0);
        }
        set
        {
            PlayerPrefs.SetInt("Medkit", value);

            PlayerPrefs.Save();
        }
    }

    public static int ContentMileStoneVersion
    {
        get
        {
            return PlayerPrefs.GetInt("ContentMileStoneVersion", 1);
        }
        set
        {
            PlayerPrefs.SetInt("ContentMileStoneVersion", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Returns an empty string when no id has been stored.
    /// </summary>
    public static string UDeviceId
    {
        get
        {
            return PlayerPrefs.GetString("UDeviceId", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("UDeviceId", value);

            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Both getter and setter compare the stored LastClean date string with today's; on a mismatch
    /// they zero the count and stamp today, so the first access on a new day starts from zero.
    /// </summary>
    public static int ZombieKilledToday
    {
        get
        {
      

            // The comparison uses DateTime.ToString under the current culture, so a change of
            // culture also changes the string and triggers a reset.
            if (PlayerPrefs.GetString("LastClean", string.Empty) != DateTime.Now.Date.ToString())
            {
                PlayerPrefs.SetInt("GetZombieKilledToday", 0);

                PlayerPrefs.SetString("LastClean", DateTime.Now.Date.ToString());

                PlayerPrefs.Save();
            }

            return PlayerPrefs.GetInt("GetZombieKilledToday", 0);
        }
        set
        {
           

            // Stamping the date before writing means a later read on the same day will not wipe
            // the value written here.
            if (PlayerPrefs.GetString("LastClean", string.Empty) != DateTime.Now.Date.ToString())
            {
                PlayerPrefs.SetInt("GetZombieKilledToday", 0);

                PlayerPrefs.SetString("LastClean", DateTime.Now.Date.ToString());

                PlayerPrefs.Save();
            }

            // Saved again because the reset branch above is skipped on later writes the same day.
            PlayerPrefs.SetInt("GetZombieKilledToday", value);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Each day uses its own key with the date string appended, so yesterday's flag does not carry
    /// over and old keys remain stored.
    /// </summary>
    public static bool DoneTaskForDailyTask() {
        
        return PlayerPrefs.GetInt("DoneTaskForDailyTask" + DateTime.Now.Date.ToString(), 0) == 1;
    }

    public static void TakeTaskForDailyTask()
    {
        PlayerPrefs.GetInt("DoneTaskForDailyTask" + DateTime.Now.Date.ToString(), 1);
        PlayerPrefs.Save();

        //to jest dziwne ale jest po to by baza ustawiala prefsy nowego dnia pomimo ze user ich jeszcze nie wzial (pieniadze za dzienne misje i dzienne misje)
    }

    /// <summary>
    /// Only true is written; passing false leaves today's flag as it is.
    /// </summary>
    public static void DoneTaskForDailyTask(bool done)
    {
        if (done)
        {
            PlayerPrefs.SetInt("DoneTaskForDailyTask" + DateTime.Now.Date.ToString(), 1);
            PlayerPrefs.Save();
        }
    }

    

    /// <summary>
    /// RatingManager.Init runs on every call, while the grants below happen once, on the first run.
    /// </summary>
    public static void Init()
    {
        RatingManager.Init();

        if (PlayerPrefs.GetInt("FirstRun", 0) != 1)
        {
            // The flag is saved before the grants, so if one of them fails, later launches will
            // not retry them.
            PlayerPrefs.SetInt("FirstRun", 1);
            PlayerPrefs.Save();

            VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), SwrveABTestController.GetResourceAttribute<int>("STARTVALUES", "SOFT", 4500));
            VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), SwrveABTestController.GetResourceAttribute<int>("STARTVALUES", "HARD", 10));
            
            // Uses the Grenade and Medkit setters, so each addition is saved immediately and adds
            // to any existing count.
            Grenade += SwrveABTestController.GetResourceAttribute<int>("STARTVALUES", "GRENADE", 5);
            Medkit += SwrveABTestController.GetResourceAttribute<int>("STARTVALUES", "MEDKIT", 5);
        }
    }

    /// <summary>
    /// Stored as 1 or 0 like the other boolean flags; an unset key reads as false.
    /// </summary>
    public static bool no_soft_no_ammo_primary
    {
        get
        {
            return (PlayerPrefs.GetInt("no_soft_no_ammo_primary", 0) == 1);
        }
        set
        {
            if (value)
            {
                PlayerPrefs.SetInt("no_soft_no_ammo_primary", 1);
            }
            else
            {
                PlayerPrefs.SetInt("no_soft_no_ammo_primary", 0);
            }

            PlayerPrefs.Save();
        }
    }
}
