/*
 * Shows the coin reward for sharing a mission result and pays it once a share succeeds. Start
 * computes Gold and Normal for MissionData.MissionToRun, subscribes the Twitter callbacks and puts
 * a paying delegate in the static OnShareComplete slot. The Facebook callback is attached once in
 * the static constructor, so every completion reaches whichever handler occupies the slot. Close
 * empties the slot.
 */
using System;
using UnityEngine;

public class SharePopup : MonoBehaviour {

    public TextMesh GoldAmount;
    public TextMesh SilverAmount;

    public static int Gold = 0, Normal = 0;

    public static System.Action OnShareComplete = null;
    // The dialog's completion reaches whoever set OnShareComplete: this popup, FakeScript or the menu.
    static SharePopup() { Prime31.FacebookManager.dialogCompletedWithUrlEvent += ManualFBComplete; }

    
    public static bool canShare = false;
    public GameObject goldIcon;
    public GameObject silverIcon;
    void Start() {
        FacebookUnity.Mission = MissionData.MissionToRun;
        // Boss missions pay both currencies. Other modes pay silver only, so the gold label and
        // icon are hidden and the silver pair moves into their place.
        if (GameController.instance.gamemode == GameModeEnum.KillBoss) {
			Gold = BossMissionsData.GetMissionShareGold(MissionData.MissionToRun);
			Normal = BossMissionsData.GetMissionShareNormal(MissionData.MissionToRun);
		}else {
            Gold = 0;
            GoldAmount.gameObject.SetActive(false);
            goldIcon.SetActive(false);
            silverIcon.transform.localPosition = new Vector3(-26.2f, 55, -4);
            SilverAmount.transform.localPosition = new Vector3(28.8f, 55, -3);
            Normal = MissionData.GetMissionShareNormal(MissionData.MissionToRun);
        }
        GoldAmount.text = Gold.ToString();
        SilverAmount.text = Normal.ToString();
		
		Prime31.TwitterManager.tweetSheetCompletedEvent += ManualTWComplete;
		Prime31.TwitterManager.requestDidFinishEvent += ManualTWComplete2;
		// Credits the static Gold and Normal values as they are at completion time. It then clears
		// the slot and canShare so a repeated callback pays nothing, and hides this popup.
		OnShareComplete = delegate {
            VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), Gold);
            VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), Normal);
            OnShareComplete = null;
			canShare = false;
            // next lines are added to destroy popup window
            if(this.gameObject != null)
            {
                this.gameObject.SetActive(false);
            }
		};
    }

	private void ManualTWComplete(bool succeed)
	{
		if(succeed && OnShareComplete != null)
		{
			OnShareComplete();
		}
	}
	
	private void ManualTWComplete2(System.Object result)
	{
		if(result!=null && OnShareComplete != null)
		{
			OnShareComplete();
		}
	}
	
	private static void ManualFBComplete(string url)
	{
		// Only a returned URL containing "post" counts as a completed Facebook share.
		if(url.Contains("post") && OnShareComplete != null)
		{
			OnShareComplete();
		}
	}
	
	
    public void Close() {
        OnShareComplete = null;
        Global.BackAction = null;
        gameObject.SetActive(false);
    }
	
	public static bool Share = false;
	public static void EventForShare()
	{
		if(Share)
		{
		}
	}
}
