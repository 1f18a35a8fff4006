/*
 * Drives a three-window rating prompt. From the main window the player either opens a feedback
 * form or, with the five-star choice, goes straight to a claim window. Both routes log an
 * analytics event, report a high or low choice to the standard rater singleton, credit the reward
 * amounts, open the claim window and mark the prompt as claimed. Each window change replaces
 * Global.BackAction with a delegate that hides the window just shown. CloseRater clears that
 * delegate, hides every window and logs a skip only if nothing was claimed.
 */
using UnityEngine;
using MIVEFEN.Rater.Controller;
using MIVEFEN.Rater.Standard;
using TMPro;

public class NewRaterController : MonoBehaviour
{
    private int hardAmount = 100; // rewards wortj 100 coins each

    private int softAmount = 100; // rewards wortj 100 coins each

    public GameObject MainWindow;
    public GameObject FeedWindow;
    public GameObject ClaimWindow;

    public TextMesh giftSoftTextMain;
    public TextMesh giftSoftTextClaim;

    public TextMesh giftHardTextMain;
    public TextMesh giftHardTextClaim;

    public TextMeshProUGUI feedbackText;

    private string mailSubject = "zombie_shooting_game_feedback";

    private bool claimed = false;

    private string mailAddress, mailMessage;

    private void Start()
    {
        // The amounts from AppRaterController replace the defaults of 100, so SetGiftText has to
        // run after these two assignments for the labels to match what GiveGifts credits.
        this.hardAmount = AppRaterController.RateRewardHard;
        this.softAmount = AppRaterController.RateRewardSoft;
        this.SetGiftText();
    }

    public void MainSend()
    {
        this.MainWindow.SetActive(false);
        this.FeedWindow.SetActive(true);
        // MainWindow is already hidden at this point, so this back action only closes the feedback
        // form.
        Global.BackAction = delegate
        {
            this.FeedWindow.SetActive(false);
        };
    }

    public void MainStars()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("rater_5star");
        MIVEFEN.Rater.Standard.StandardRaterBase<StandartAppRaterNew>.Instance.HighAction();
        this.GiveGifts();
        this.MainWindow.SetActive(false);
        Global.BackAction = delegate
        {
            this.ClaimWindow.SetActive(false);
        };
        this.ClaimWindow.SetActive(true);
        this.claimed = true;
    }

    public void FeedSend()
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent("rater_feedback");
        this.mailAddress = AppRaterController.RaterFeedbackMail;
        this.mailMessage = this.feedbackText.text;
        // Sends whatever was typed in the feedback box to the configured address, with a fixed
        // subject, through the share plugin; the low action and the reward follow right after this
        // call.
        SharePlugin.Share(this.mailAddress, this.mailSubject, this.mailMessage, null, true);
        MIVEFEN.Rater.Standard.StandardRaterBase<StandartAppRaterNew>.Instance.LowAction();
        this.GiveGifts();
        this.FeedWindow.SetActive(false);
        Global.BackAction = delegate
        {
            this.ClaimWindow.SetActive(false);
        };
        this.ClaimWindow.SetActive(true);
        this.claimed = true;
    }

    public void Claim()
    {
        this.CloseRater();
    }

    private void SetGiftText()
    {
        var soft = softAmount + "x";
        // An amount of 100 makes each label read "100x".
        var hard = hardAmount + "x";

        this.giftHardTextMain.text = hard;
        this.giftHardTextClaim.text = hard;

        this.giftSoftTextMain.text = soft;
        this.giftSoftTextClaim.text = soft;
    }

    private void GiveGifts()
    {
        // The hard amount is credited as gold coins and the soft amount as normal coins, and the
        // upper bar is then refreshed to show the new balances.
        VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), this.hardAmount);
        VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), this.softAmount);
        UpperBarcontroller.UpdateUpperBarStats();
    }

    public void SetRater()
    {
        Global.BackAction = delegate ()
        {
            this.MainWindow.SetActive(false);
        };
        this.MainWindow.SetActive(true);
    }

    public void CloseRater()
    {
        Global.BackAction = null;
        this.MainWindow.SetActive(false);
        this.FeedWindow.SetActive(false);
        this.ClaimWindow.SetActive(false);

        // Nothing in this class sets claimed back to false, so once a reward has been given, no
        // later close on this instance logs a skip.
        if (!this.claimed)
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("rater_skip");
        }
    }
}
