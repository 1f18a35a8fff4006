/*
 * Keeps share text and game progress values in PlayerPrefs so they last across launches. Each one
 * is a static property that saves as soon as it is set. PostMessage stores the text in Message and
 * then invokes whatever Post delegate is set. PostStory builds share-dialog options from the
 * stored Name, Caption and Description. Flags are stored as int 1 or 0.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FacebookUnity : MonoBehaviour {
	
	public static Action Posted;

    /// <summary>
    /// Null by default, so PostMessage only stores the message until a delegate such as PostStory
    /// is assigned.
    /// </summary>
    public static Action Post = null;
    // Shares the story kept in Name, Caption and Description, which outlive a relaunch from Facebook.
    public static Action PostStory = () => {
        var options = new Dictionary<string, object>();
        options.Add("link", "http://share.example/game");
        options.Add("name", Name);
        options.Add("caption", Caption);
        options.Add("description", Description);
        Prime31.FacebookCombo.showFacebookShareDialog(options);
    };
    public static string urlUserImage;
    public static bool RunFromFaceBook;
    
    public static void PostMessage(string msg)
    {
        // Message is written before Post runs, so the delegate can read the new text back.
        Message = msg;
        if(Post != null)
            Post();
    }
    #region Properties

    public static bool FromGame
    {
        get
        {
            // Returns true when the key has never been written; any stored value other than 1
            // reads as false.
            if (PlayerPrefs.GetInt("FromGame", 1) == 1)
                return true;
            else
                return false;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("FromGame", 1);
            else
                PlayerPrefs.SetInt("FromGame", 0);
            // Saving on every set writes the value to disk at once, so it survives even if the app
            // is ended without a normal quit.
            PlayerPrefs.Save();
        }
    }
    public static bool BossMission
    {
        get
        {
            // Unlike FromGame, this flag defaults to false.
            if (PlayerPrefs.GetInt("BossMission", 0) == 1)
                return true;
            else
                return false;
        }
        set
        {
            if (value)
                PlayerPrefs.SetInt("BossMission", 1);
            else
                PlayerPrefs.SetInt("BossMission", 0);
            PlayerPrefs.Save();
        }
    }

    public static string Message
    {
        get
        {
            return PlayerPrefs.GetString("Message", string.Empty);
        }
        set
        {
            PlayerPrefs.SetString("Message", value);
            PlayerPrefs.Save();
        }
    }
    public static string Name
	{
		get
		{
			return PlayerPrefs.GetString("Name", string.Empty);
		}
		set
		{
			
			
			PlayerPrefs.SetString("Name",value);
            PlayerPrefs.Save();
		}
	}

	public static string Caption
	{
		get
		{
			return PlayerPrefs.GetString("Caption", string.Empty);
		}
		set
		{
			
			
			PlayerPrefs.SetString("Caption",value);
            PlayerPrefs.Save();
		}
	}

	public static string Description
	{
		get
		{
			return PlayerPrefs.GetString("Description", string.Empty);
		}
		set
		{ 
			
			
			PlayerPrefs.SetString("Description",value);
            PlayerPrefs.Save();
		}
	}

	public static string LastScene
	{
		get
		{
			// A fixed scene name is returned until a scene is stored.
			return PlayerPrefs.GetString("LastScene", "Level_10_day");
		}
		set
		{
			
			
			PlayerPrefs.SetString("LastScene",value);
            PlayerPrefs.Save();
		}
	}

	public static bool WinLastSesion
	{
		get
		{
			// Defaults to true when the key has never been written.
			if(PlayerPrefs.GetInt("WinLastSesion", 1) == 1)
				return true;
			else
				return false;
		}
		set
		{
			if(value)
				PlayerPrefs.SetInt("WinLastSesion",1);
			else
				PlayerPrefs.SetInt("WinLastSesion",0);
            PlayerPrefs.Save();
        }
	}

	public static int MissionRank
	{
		get
		{
			// The key is "FMissionRank", not the property name. Renaming a key leaves values saved
			// under the old key unread. The same applies to Kills, Headshods and CriticalHits.
			return PlayerPrefs.GetInt("FMissionRank", 1);
		}
		set
		{ 
			PlayerPrefs.SetInt("FMissionRank",value);
            PlayerPrefs.Save();
        }
	}
	public static int Mission
	{
		get
		{
			return PlayerPrefs.GetInt("Mission", 1);
		}
		set
		{ 
			PlayerPrefs.SetInt("Mission",value);
            PlayerPrefs.Save();
        }
	}

	public static int RewardNormal
	{
		get
		{
			// Both reward counts read 0 until they are first set.
			return PlayerPrefs.GetInt("RewardNormal", 0);
		}
		set
		{ 
			PlayerPrefs.SetInt("RewardNormal",value);
            PlayerPrefs.Save();
        }
	} 
	public static int RewardGold
	{
		get
		{
			return PlayerPrefs.GetInt("RewardGold", 0);
		}
		set
		{ 
			PlayerPrefs.SetInt("RewardGold",value);
            PlayerPrefs.Save();
        }
	}
	
	public static int HpSaved
	{
		get
		{
			return PlayerPrefs.GetInt("HpSaved", 0);
		}
		set
		{ 
			PlayerPrefs.SetInt("HpSaved",value);
            PlayerPrefs.Save();
        }
	}

	public static int Kills
	{
		get
		{
			return PlayerPrefs.GetInt("FKills", 0);
		}
		set
		{ 
			PlayerPrefs.SetInt("FKills",value);
            PlayerPrefs.Save();
        }
	} 
	public static int Headshods
	{
		get
		{
			return PlayerPrefs.GetInt("FHeadshods", 0);
		}
		set
		{ 
			PlayerPrefs.SetInt("FHeadshods",value);
            PlayerPrefs.Save();
        }
	} 
	public static int CriticalHits
	{
		get
		{
			return PlayerPrefs.GetInt("FCriticalHits", 0);
		}
		set
		{ 
			PlayerPrefs.SetInt("FCriticalHits",value);
            PlayerPrefs.Save();
        }
	}
	#endregion
}
