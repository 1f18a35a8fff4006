/*
 * Keeps player statistics in PlayerPrefs and sends them as user attributes through
 * SwrveComponent.Instance.SDK.UserUpdate. The properties and Get/Set pairs read and write
 * PlayerPrefs keys, and each setter calls PlayerPrefs.Save at once; values kept per mission, game
 * or session use a key prefix followed by that number. UserAtributes builds the main dictionary
 * from Global, the currency balances and the stored values, and while doing so calls several
 * methods that send their own smaller updates. The Unity hooks OnDisable, OnApplicationPause and
 * OnApplicationQuit run UpdateAtributes, so the full set is sent at those moments. Every send is
 * skipped while SwrveComponent.Instance is null.
 */
using UnityEngine;
using System.Collections.Generic;

public class SwrveUserAttributesManager : MonoBehaviour 
{

/// <summary>
/// Stored under the key "Headshots"; it reads as 0 until it has been set.
/// </summary>
public static int HeadShotPercent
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
/// The key is the prefix plus the mission number, so mission 7 uses "HeadShotMission7". Missions
/// that were never stored read as 0.
/// </summary>
public static int GetHeadShotPercentMission(int mission)
{
    return PlayerPrefs.GetInt("HeadShotMission" + mission.ToString(), 0);
}
public static void SetHeadShotPercentMission(int mission, int percent)
{
    PlayerPrefs.SetInt("HeadShotMission" + mission.ToString(), percent);
    PlayerPrefs.Save();
}
/// <summary>
/// Same key scheme with the "HitMission" prefix. The last-10 average below reads these values.
/// </summary>
public static int GetHitPercentMission(int mission)
{
    return PlayerPrefs.GetInt("HitMission" + mission.ToString(), 0);
}
public static void SetHitPercentMission(int mission, int percent)
{
    PlayerPrefs.SetInt("HitMission" + mission.ToString(), percent);
    PlayerPrefs.Save();
}

public static int ZombieHitPercent
{
    get
    {
        return PlayerPrefs.GetInt("ZombieHitPercent", 0);
    }
    set
    {
        PlayerPrefs.SetInt("ZombieHitPercent", value);
        PlayerPrefs.Save();
    }
}

public static int MissionsSinceLvlUp
{
    get
    {
        return PlayerPrefs.GetInt("MissionsSinceLvlUp", 0);
    }
    set
    {
        PlayerPrefs.SetInt("MissionsSinceLvlUp", value);
        PlayerPrefs.Save();
    }
}

/// <summary>
/// Float value that reads as 0 when unset, like AlertWaveDifficulty below.
/// </summary>
public static float NormalWaveDifficulty
{
    get
    {
        return PlayerPrefs.GetFloat("NormalWaveDifficulty", 0);
    }
    set
    {
        PlayerPrefs.SetFloat("NormalWaveDifficulty", value);
        PlayerPrefs.Save();
    }
}

public static float AlertWaveDifficulty
{
    get
    {
        return PlayerPrefs.GetFloat("AlertWaveDifficulty", 0);
    }
    set
    {
        PlayerPrefs.SetFloat("AlertWaveDifficulty", value);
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

public static string MissionGrade
{
    get
    {
        return PlayerPrefs.GetString("MissionGrade", string.Empty);
    }
    set
    {
        PlayerPrefs.SetString("MissionGrade", value);
        PlayerPrefs.Save();
    }
}

public static int HealthPackUsed
{
    get
    {
        return PlayerPrefs.GetInt("HealthPackUsed", 0);
    }
    set
    {
        PlayerPrefs.SetInt("HealthPackUsed", value);
        PlayerPrefs.Save();
    }
}

/// <summary>
/// The getter and setter share the "SetLastSesionBalance" prefix, so they match the same key for a
/// given session number.
/// </summary>
public static int GetLastSesionBalance(int sesison)
{
    return PlayerPrefs.GetInt("SetLastSesionBalance" + sesison.ToString(), 0);
}
public static void SetLastSesionBalance(int sesison, int balance)
{
    PlayerPrefs.SetInt("SetLastSesionBalance" + sesison.ToString(), balance);
    PlayerPrefs.Save();
}

/// <summary>
/// Hp is kept per game number. LastMissionsAvgLife reads it back for the most recent games.
/// </summary>
public static int GetGameHp(int game)
{
    return PlayerPrefs.GetInt("GameHp" + game.ToString(), 0);
}
public static void SetGameHp(int game, int hp)
{
    PlayerPrefs.SetInt("GameHp" + game.ToString(), hp);
    PlayerPrefs.Save();
}

    /// <summary>
    /// When no SwrveComponent instance exists, the attributes are dropped without being stored or
    /// retried.
    /// </summary>
    private static void SendUserAttributes(Dictionary<string, string> attributes)
    {
        if ( SwrveComponent.Instance != null )
        {
            SwrveComponent.Instance.SDK.UserUpdate( attributes ); 
        }
    }

    public static void UpdateAtributes()
    {
		SendUserAttributes (UserAtributes ());
    }
	

   
/// <summary>
/// Sums the values for missions TotalGameCounter down to TotalGameCounter-9 and always divides by
/// 10. Missions that are missing or not yet played count as 0. With only 4 played missions at 80
/// each, the result is 320/10 = 32.
/// </summary>
public static void HitPercentLast10MissionsUpdate()
    {
       int summ = 0;
       for (int i = Global.TotalGameCounter; i > Global.TotalGameCounter - 10; i--)
        {
            summ += GetHitPercentMission(i);
        }
        // Integer division truncates, so a sum of 759 gives 75.
        summ = summ / 10;

        Dictionary<string,string> attributes = new Dictionary<string,string>();

        attributes.Add("zombie_hit_percent_last_10_missions", summ.ToString());

        if ( SwrveComponent.Instance != null )
        {
            SwrveComponent.Instance.SDK.UserUpdate( attributes ); 
        }
    }
/// <summary>
/// Same averaging as the hit-percent version, using the per-mission headshot keys.
/// </summary>
public static void HeadShotPercentLast10MissionsUpdate()
{
    int summ = 0;
    for (int i = Global.TotalGameCounter; i > Global.TotalGameCounter - 10; i--)
    {
        summ += GetHeadShotPercentMission(i);
    }
    summ = summ / 10;

    Dictionary<string,string> attributes = new Dictionary<string,string>();

    attributes.Add("head_shot_percent_last_10_missions", summ.ToString());

    if ( SwrveComponent.Instance != null )
    {
        SwrveComponent.Instance.SDK.UserUpdate( attributes ); 
    }
}

/// <summary>
/// Sends the primary weapon id as a number and its full-upgrade flag as "True" or "False".
/// </summary>
public static void PrimaryWeapon()
{
    Dictionary<string,string> attributes = new Dictionary<string,string>();
    attributes.Add("current_primary_weapon", GunData.GetPrimaryWeapon().ToString());
    attributes.Add("primary_weapon_max_upgrade", GunData.GunIsFullUpgrade(GunData.GetPrimaryWeapon()).ToString());
    if ( SwrveComponent.Instance != null )
    {
        SwrveComponent.Instance.SDK.UserUpdate( attributes ); 
    }
}
/// <summary>
/// all starts true and turns false as soon as any gun from index 1 up has its level lock met but
/// has not been bought. The value sent as "own_highest_unlocked_weapon" therefore covers every
/// unlocked gun, not only the highest.
/// </summary>
public static void WeaponUpdate()
{
    bool all = true;
    string highestUnlocked = string.Empty;
    string nextLocked = string.Empty;

    // Index 0 is never checked. highestUnlocked ends as the name of the highest index whose level
    // lock is met, and nextLocked as the name of the next index. For example, with locks met up to
    // index 3 of 6 guns, the values are names 3 and 4. nextLocked stays empty when the last met
    // index is the final gun.
    for (int i = 1; i < GunData.GetGunCount(); i++)
    {
        if(Global.Lvl >= GunData.GetGunLevelLock(i))
        {
            highestUnlocked = GunData.GetGunName(i);
            if( i+1 < GunData.GetGunCount())
            {
                nextLocked = GunData.GetGunName(i + 1);
            }
        }

        if(Global.Lvl >= GunData.GetGunLevelLock(i) && GunData.GunIsBought(i) == false)
        {
            all = false;
            
        }
    }
    
    Dictionary<string,string> attributes = new Dictionary<string,string>();
    attributes.Add("own_highest_unlocked_weapon", all.ToString());
    attributes.Add("highest_unlocked_weapon", highestUnlocked.ToString());
    attributes.Add("highest_not_unlocked_weapon", nextLocked.ToString());

    if ( SwrveComponent.Instance != null )
    {
        SwrveComponent.Instance.SDK.UserUpdate( attributes ); 
    }
    // Sends a second, separate update with the affordability values after this one.
    WeaponCurrencyUpdate();
        

}
    

/// <summary>
/// Asks MoPub whether the video interstitial for AdManager's unit id is ready and sends "True" or
/// "False". It then also runs WeaponCurrencyUpdate.
/// </summary>
public static void VideoStatus()
    {
        Dictionary<string,string> attributes = new Dictionary<string, string>();
        attributes.Add("video_status", MoPubUniversal.IsVideoInterstitialReady( AdManager._interstitialVideoAdUnitId ).ToString());

        if ( SwrveComponent.Instance != null )
        {
            SwrveComponent.Instance.SDK.UserUpdate( attributes ); 
        }
        WeaponCurrencyUpdate();
    }

    /// <summary>
    /// Each window is averaged only once TotalGameCounter reaches its size; otherwise it stays 0.
    /// With a counter of 4, lastThree averages games 4, 3 and 2, while lastFive and lastTen send 0.
    /// The divisions are integer.
    /// </summary>
    public static void LastMissionsAvgLife()
{
    int lastThree = 0;
    int lastFive = 0;
    int lastTen = 0;

    if (Global.TotalGameCounter >= 3)
    {
        for (int i = Global.TotalGameCounter; i > Global.TotalGameCounter - 3; i--)
        {
            lastThree += GetGameHp(i);

        }
        lastThree = lastThree / 3;
    }
        if (Global.TotalGameCounter >= 5)
        {
            for (int i = Global.TotalGameCounter; i > Global.TotalGameCounter - 5; i--)
            {
                lastFive += GetGameHp(i);

            }
            lastFive = lastFive / 5;
        }
            if (Global.TotalGameCounter >= 10)
            {
                for (int i = Global.TotalGameCounter; i > Global.TotalGameCounter - 10; i--)
                {
                    lastTen += GetGameHp(i);
                }
                lastTen = lastTen / 10;
            }

        Dictionary<string,string> attributes = new Dictionary<string,string>();
    // Reads the hp of the current game number, which is 0 when no value has been stored yet.
    attributes.Add("last_mission_life", GetGameHp(Global.TotalGameCounter).ToString());
    attributes.Add("last_3_missions_avg_life", lastThree.ToString());
    attributes.Add("last_5_mission_avg_life", lastFive.ToString());
    attributes.Add("last_10_missions_avg_life", lastTen.ToString());


    if ( SwrveComponent.Instance != null )
    {
        SwrveComponent.Instance.SDK.UserUpdate( attributes ); 
    }

}


    /// <summary>
    /// "own" stays only when no gun is both unlocked by level and unbought. Each qualifying gun
    /// overwrites affordsHighest, so the final value comes from the highest qualifying index.
    /// missingAmount is set only in the "no" branch, and a later "yes" does not reset it. With 300
    /// coins, gun 2 at 500 gives "no" and 200, then gun 4 at 250 gives "yes" while 200 is still
    /// sent.
    /// </summary>
    public static void WeaponCurrencyUpdate()
    {
        string affordsHighest = "own";
        int missingAmount = 0;



        for (int i = 1; i < GunData.GetGunCount(); i++)
        {
            if (Global.Lvl >= GunData.GetGunLevelLock(i) && GunData.GunIsBought(i) == false)
            {
                if (GunData.GetGunCost(i, 0) <= VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString()))
                {
                    affordsHighest = "yes";
                }
                else
                {
                    missingAmount = (GunData.GetGunCost(i, 0) - VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString()));
                    affordsHighest = "no";
                }

            }
        }

        // Keeps the amount sent at zero or above.
        if (missingAmount < 0)
        {
            missingAmount = 0;
        }


        Dictionary<string,string> attributes = new Dictionary<string,string>();
        attributes.Add("afford_buy_highest_unlocked", affordsHighest.ToString());
        attributes.Add("no_afford_missing_amount", missingAmount.ToString());
       
        if ( SwrveComponent.Instance != null )
        {
            SwrveComponent.Instance.SDK.UserUpdate( attributes ); 
        }
        
    }
    /// <summary>
    /// Checks mercenary indices 1 to 5 inclusive. own_turret is "True" if any of them is bought.
    /// </summary>
    public static void OnMercenaryUnlock()
    {
        bool ownsTurret = false;
        for (int i = 1; i <= 5; i++)
        {
            if (MercenaryData.MercenaryIsBought(i))
            {
                ownsTurret = true;
            }
        }
        Dictionary<string,string> attributes = new Dictionary<string,string>();
        attributes.Add("own_turret", ownsTurret.ToString());
        if ( SwrveComponent.Instance != null )
        {
            SwrveComponent.Instance.SDK.UserUpdate( attributes ); 
        }
    }
    /// <summary>
    /// Sends only the NormalCoins (soft) and GoldCoins (hard) balances, under the same keys
    /// UserAtributes uses.
    /// </summary>
    public static void GameBalanceUserCP()
    {
        Dictionary<string,string> attributes = new Dictionary<string,string>();
        
        attributes.Add("monetization.soft_balance", VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString()).ToString());
        attributes.Add("monetization.hard_balance", VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.GoldCoins.ToString()).ToString());
        
        if ( SwrveComponent.Instance != null )
        {
            SwrveComponent.Instance.SDK.UserUpdate( attributes ); 
        }
    }
	/// <summary>
	/// Returns the main attribute set without sending it. The calls in the middle send their own
	/// updates first, so those attributes reach Swrve in separate UserUpdate calls before the
	/// caller sends this dictionary. Every key is added once, because Dictionary.Add throws on a
	/// duplicate.
	/// </summary>
	public static Dictionary<string, string> UserAtributes()
	{
		Dictionary<string, string>  attributes = new Dictionary<string, string>();
		attributes.Add("monetization.soft_balance", VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString()).ToString());
		attributes.Add("monetization.hard_balance", VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.GoldCoins.ToString()).ToString());
		attributes.Add("gameplay.level", Global.Lvl.ToString());
		attributes.Add ("gameplay.xp", Global.Exp.ToString ());
		attributes.Add ("missions_completed", Global.MissionDone.ToString ());
		attributes.Add ("profile_kills", Global.ZombieKilledTotal.ToString ());
		attributes.Add ("profile_headshots", Global.Headshots.ToString ());
		attributes.Add ("profile_critical_hits", Global.CriticalHits.ToString ());
		// Uses the balance stored for the previous session number, SesionCounter - 1.
		attributes.Add ("last_session_balance", GetLastSesionBalance(Global.SesionCounter - 1).ToString ());
		attributes.Add ("session_win_balance", Global.GameBalance.ToString ());
        attributes.Add ("wins_in_row", Global.WinGameCounterInRow.ToString ());
		attributes.Add ("losts_in_row", Global.LostGameCounterInRow.ToString ());
		attributes.Add ("missions_since_lvl_up", MissionsSinceLvlUp.ToString ());
		attributes.Add ("mission_grade", MissionGrade.ToString ());
        attributes.Add("head_shot_percent", HeadShotPercent.ToString());
		attributes.Add ("grenades_amout", Global.Grenade.ToString ());
		attributes.Add ("medkit_amout", Global.Medkit.ToString ());
		attributes.Add ("zombie_hit_percent", ZombieHitPercent.ToString ());	
		// These four calls, and VideoStatus below, send immediately and add nothing to this
		// dictionary. WeaponCurrencyUpdate ends up running twice per build, once through
		// WeaponUpdate and once through VideoStatus.
		WeaponUpdate ();
		OnMercenaryUnlock ();
		HeadShotPercentLast10MissionsUpdate ();
		HitPercentLast10MissionsUpdate ();
		attributes.Add("misions_played", Global.TotalGameCounter.ToString());
		VideoStatus ();

        // A primary weapon id of 0 leaves out overheat_lvl and upgrades_done entirely.
        int gunID = GunData.GetPrimaryWeapon();
        if (gunID != 0)
        {
            // The 1.0f factor makes the division floating point, and the cast truncates. An
            // overheated value of 30 against a limit of 40 gives 0.75 × 100 = 75.
            int overheatpercentage = (int)(1.0f* GunData.GetGunOVERHEATED(gunID) / GunData.GetGunOVERHEAT(gunID, 0) * 100.0f);

            attributes.Add("overheat_lvl", overheatpercentage.ToString());

            int upgradesdone = GunData.GetGunUpgradeLv(gunID);
            attributes.Add("upgrades_done", upgradesdone.ToString());

        }

        return attributes;
	}

    /// <summary>
    /// Sends the full attribute set when the component is disabled.
    /// </summary>
    void OnDisable()
    {
        UpdateAtributes();
    }
	/// <summary>
	/// Unity calls this on both pause (true) and resume (false), so the attributes are sent both
	/// times. The extra Save flushes any PlayerPrefs changes not written by the setters.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) 
	{
		UpdateAtributes();
        PlayerPrefs.Save();
	}

    /// <summary>
    /// Sends a last full update and flushes PlayerPrefs before the application exits.
    /// </summary>
    void OnApplicationQuit()
    {
        UpdateAtributes();
        PlayerPrefs.Save();
    }
    
}
