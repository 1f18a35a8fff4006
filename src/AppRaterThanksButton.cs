/*
 * Click handler for the rater's thanks button. It hides the rater, runs the standard rater's
 * LowAction and marks the game as rated. It also shows a thanks popup whose dismissal fires
 * OnCloseApprater and then clears it.
 */
using UnityEngine;

public class AppRaterThanksButton : MonoBehaviour,IClickable
{

	public PopupController popupController;
   	public float Clicked()
	{
		Global.BackAction = null;
		PopupController.instance.ShowInfoPopup("Thanks for rate.",() => 
		{
			if(StandartAppRaterNew.OnCloseApprater != null)
				StandartAppRaterNew.OnCloseApprater();
			StandartAppRaterNew.OnCloseApprater = null;
		});

		PopupController.instance.AppRater.SetActive (false);
		MIVEFEN.Rater.Standard.StandardRaterBase<StandartAppRaterNew>.Instance.LowAction ();
        PopupController.instance.RateGame = true;
        return 0;
	} 
}
