/*
 * Clicking the rate button marks RateGame on the popup controller, reports a high action to the
 * rater and invokes the optional GoRate hook. After that click, any resume closes the rater popup
 * and fires the one-shot close callback. RatingBinding forwards Init and Show to natively linked
 * functions.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;
using MIVEFEN.Rater.Standard;


public class RateAppButton : MonoBehaviour, IClickable {

    public PopupController popupController;


    #region IClickable implementation

    public static System.Action GoRate = null;
    public float Clicked()
    {
        PopupController.instance.RateGame = true;
		StandartAppRaterNew.Instance.HighAction();
        if(GoRate!=null)GoRate();
		
		
        return 0;
    }

    #endregion

    private void OnApplicationPause(bool pauseStatus)
	{
		// pauseStatus false means the app is resuming. RateGame is not reset here, so every later
		// resume repeats this close.
		if(PopupController.instance.RateGame&&!pauseStatus)
		{
			Global.BackAction = null;
			PopupController.instance.AppRater.SetActive(false);
			if(StandartAppRaterNew.OnCloseApprater!=null)StandartAppRaterNew.OnCloseApprater();
			StandartAppRaterNew.OnCloseApprater = null;
		}
	}
}


public static class RatingBinding {
    private const string iOSAppID = "YOUR_IOS_APP_ID";

    [DllImport("__Internal")]
    private static extern void _RatingInit(string appID);

    [DllImport("__Internal")]
    private static extern void _RatingShow();

    public static void Init() {
        // DllImport __Internal binds to code linked into the player build, so the calls are
        // skipped in the macOS editor.
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _RatingInit(iOSAppID);
        }
    }

    public static void Show() {
        if (Application.platform != RuntimePlatform.OSXEditor) {
            _RatingShow();
        }
    }
}
