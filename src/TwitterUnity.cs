/*
 * Builds share text from the current mission result, or a general promotion text when no game
 * controller is assigned. It stores that text in the shared FacebookUnity fields and the persisted
 * Message, then tweets it. When a share reward is open (SharePopup.canShare), it also invokes the
 * static Post hook.
 */
using UnityEngine;

public class TwitterUnity : MonoBehaviour, IClickable {
    public GameController gameController;

    public static System.Action Post = null, Posted = null;

    public string msg = string.Empty;

    /// <summary>
    /// Backed by PlayerPrefs and saved on every set, so the last message survives restarts.
    /// </summary>
    public static string Message {
        get { return PlayerPrefs.GetString("Message", ""); }
        set { 
			PlayerPrefs.SetString("Message", value);
			PlayerPrefs.Save();
		}
    }

    public static void PostMessage(string msg) {
        // Stored before Post is invoked, so a handler reads this message back from Message.
        Message = msg;
        if (Post != null)
            Post();
    }

    public float Clicked() {
        if (gameController != null) {
            // Non-boss modes announce the mission number and boss mode announces the boss killed.
            // Both include the headshot count.
            if (MissionData.GameModeToRun != GameModeEnum.KillBoss) {
                FacebookUnity.Name = "Mission " + MissionData.MissionToRun + " Done!";
                FacebookUnity.Description = "I've Shot " + gameController.Headshots + " Demons in the Head! Think You're Better? Get for Android share.example/android  #ZBFSGame";
                FacebookUnity.Caption = "Zombie: Best Free Shooter Game (Zensazo Entertainment)";
            } else {
                FacebookUnity.Name = "Finally! I've Killed Boss " + MissionData.MissionToRun + "!";
                FacebookUnity.Description = "I've Shot " + gameController.Headshots + " Demons in the Head! Think you're better? share.example/android";
                FacebookUnity.Caption = "Zombie: Best Free Shooter Game (Zensazo Entertainment)";
            }
        } else {
            FacebookUnity.Name = "Time for Relax!";
            FacebookUnity.Description = "I'm playing an awsome game full of World War II ZOMBIES. You can check it out here! share.example/game";
            FacebookUnity.Caption = "Zombie Call (Zensazo Entertainment)";
        }
        
		Message = FacebookUnity.Name + " " + FacebookUnity.Description;
		TwitterAppsManager.instance.SendTwit(Message);
		
		// Post runs only when canShare is set and a handler exists; otherwise only the tweet is
		// sent.
		if (SharePopup.canShare)
        	if (Post != null)
            	Post();
        
        return 0;
    }
}
