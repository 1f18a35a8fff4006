/*
 * Drives a promo object that slides in to offer a rewarded video and slides back out. Refresh
 * decides visibility from three conditions: canShow, hasAd and a live internet connection.
 * SetCanShow and SetHasAd each change one flag and then call Refresh, which calls Show or Hide
 * only when isVisible has to change. Show tweens the object to an anchor that Awake creates at an
 * offset from the start position. When the tween finishes, SetVisibleState records the state and
 * starts the child shine effects.
 */
using UnityEngine;

namespace MIVEFEN.Ads.Example{
public class InstantVideo : MonoBehaviour
{
	/// <summary>
	/// Awake sets this to the most recently created object; CanShowPromo does nothing while it is
	/// null.
	/// </summary>
	public static InstantVideo instance;

	public float xMoveOffset = 0.0f;
	public float yMoveOffset = 0.0f;
	public bool shown = false;
    public bool isMoving = false;

    private GameObject targetAnchor = null;
    private Vector3 initPos;

    public bool canShow = false;
    public bool hasAd = false;

    private bool isVisible;

	void Awake(){
		instance = this;

		// Keeps the parent alive across scene loads, not just this object, so a parent must exist
		// when Awake runs.
		GameObject.DontDestroyOnLoad (this.transform.parent.gameObject);

		initPos = this.transform.localPosition;
		// The anchor is a sibling under the same parent, so it shares initPos's local space; a
		// start of (1,0,0) with xMoveOffset 2 gives an anchor at (3,0,0).
		targetAnchor = new GameObject ("TargetAnchor");
		targetAnchor.transform.parent = this.transform.parent.transform;
		targetAnchor.transform.localPosition = new Vector3 (this.transform.localPosition.x + xMoveOffset, this.transform.localPosition.y + yMoveOffset, this.transform.localPosition.z);

		// isVisible is still false here, so Refresh only records the flag and does not move
		// anything.
		SetCanShow (false);

	}
		
	private void ConnectionAvailableState(string connectionAvailable)
	{
		// Only the exact string "true" counts as connected; any other value, including "True",
		// clears hasAd.
		if (connectionAvailable.Equals ("true")) {
			if (AdManager.Instance.IsRewardedVideoReady ()) { 
				SetHasAd (true);
			} else {
				SetHasAd (false);
			}
		} else {
			SetHasAd (false);
		}
	}

	public void SetCanShow (bool canShow){

		if (!canShow) {
			// Disabling drops any pending invoke of CheckStateAfterClose on this component.
			CancelInvoke ("CheckStateAfterClose");
		}

		this.canShow = canShow;
		Refresh ();
    }

    public void SetHasAd(bool hasAd)
    {
        this.hasAd = hasAd;
        Refresh();
    }

    public void Refresh()
    {
        if (canShow && hasAd && MIVEFEN.Connectivity.Connectivity.Instance.IsInternetConnected())
        {
            // isVisible changes when Show or Hide starts, not when the tween ends, so repeated
            // Refresh calls during a tween do not restart it.
            if (!isVisible)
            {
                this.Show();
            }
        }
        else
        {
            if (isVisible)
            {
                this.Hide(true);
            }
        }
    }

    public void Show(){

		// Returns without setting isVisible, so a later Refresh will try again.
		if (!MIVEFEN.Connectivity.Connectivity.Instance.IsInternetConnected ()) {
			return;
		}

        isVisible = true;

        // Stops any running tween first, so a hide that is still in progress does not compete with
        // the new move.
        iTween.Stop(this.gameObject);

        iTween.MoveTo (this.gameObject, iTween.Hash("position", 
            targetAnchor.transform.localPosition, 
            "islocal", true, 
            "time", 
            1f, 
            "easetype", 
            iTween.EaseType.easeOutBack, 
            "oncompletetarget",
            this.gameObject, 
            "oncomplete", "SetVisibleState", 
            "oncompleteparams", true));

        isMoving = true;
    }

	/// <summary>
	/// iTween calls this by name with the oncompleteparams value: true after Show and false after a
	/// non-instant Hide.
	/// </summary>
	void SetVisibleState(bool state ){
		this.shown = state;
		this.isMoving = false;

		if (state) { 
			ShineAdColony[] sdc = this.GetComponentsInChildren<ShineAdColony>();
			for(int i = 0; i < sdc.Length; i++){
				// Skips shine effects that have already started, so showing again does not restart
				// them.
				if(!sdc[i].started){
					sdc[i].StartShining();
				}
			}
		}

    }

    /// <summary>
    /// With instant set, the object jumps to initPos and SetVisibleState is not called, so shown
    /// keeps its last value.
    /// </summary>
    public void Hide(bool instant){

        iTween.Stop(this.gameObject);
        isVisible = false;
        this.isMoving = false;

        if (!instant) {
			
			iTween.Stop (this.gameObject);

			iTween.MoveTo (this.gameObject, iTween.Hash ("position", 
				initPos, 
				"islocal", true, 
				"time", 
				1f, 
				"easetype", 
				iTween.EaseType.easeInBack, 
				"oncompletetarget",  
				this.gameObject, 
				"oncomplete", "SetVisibleState", 
				"oncompleteparams", false)); 

			this.isMoving = true;
		} else {
			this.gameObject.transform.localPosition = initPos;
		}
	}
		
	/// <summary>
	/// Hides the object and disables showing before requesting the rewarded video, so the promo is
	/// gone before the ad appears.
	/// </summary>
	private void PlayVideo(){
        Hide(true);
		this.SetCanShow (false);
        AdManager.Instance.ShowRewardedVideo ();

    }

	public static void CanShowPromo(bool canShow)
	{
		if(InstantVideo.instance)
			InstantVideo.instance.SetCanShow(canShow);
	}

	public static void HandleShowResult (bool result) {
	}
}

}
