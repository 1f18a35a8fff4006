using UnityEngine;
using System;
using MIVEFEN.Rater.Standard;

//apprater.high_impression <- player sees the rate dialog (level 2 offer)
//apprater.high_action <- player clicks the rate button (leads to app store)
//apprater.low_impression <- player sees the low dialog
//apprater.low_action <- player clicks the Submit or No thanks button in the low dialog
public class StandartAppRaterNew : StandardRaterBase<StandartAppRaterNew>
{

    public static System.Action OnCloseApprater = null;

    // override base implementation to return session info
    public override void Init()
    {
        // A remote content URL replaces the default only when one is set; the text "null" counts
        // as unset.
        var configUrlOverride = SwrveABTestController.GetResourceAttribute<string>("APPRATER", "ContentUrl", string.Empty);
        if (!string.IsNullOrEmpty(configUrlOverride) && configUrlOverride != "null")
        {
            base.SetConfigUrlOverride(configUrlOverride);
        }

        // The lambdas hand the base class live session values rather than values copied now.
        base.Init(
            () => { return MIVEFEN.Rater.Example.SessionInfo.Session; },
            () => { return MIVEFEN.Rater.Example.SessionInfo.GameCounter; },
            () => { return MIVEFEN.Rater.Example.SessionInfo.GameBalance; },
            () => { return MIVEFEN.Rater.Example.SessionInfo.WonInARow; },
            () => { return this.CanShowRaterWindow(); },
            () => { this.ShowRaterWindow(); });
        base.SetAnalyticsAction(this.ReportToAnalytics);
    }

    /// <summary>
    /// The rater can show only once the popup controller and its AppRater object exist.
    /// </summary>
    bool CanShowRaterWindow()
    {
        return PopupController.instance != null && PopupController.instance.AppRater != null;
    }

    void ShowRaterWindow()
    {
        PopupController.instance.ShowAppRater();
    }
	
    /// <summary>
    /// Event names take the form apprater.&lt;category&gt;_&lt;action&gt;, for example
    /// apprater.high_action, matching the list above.
    /// </summary>
    void ReportToAnalytics(string category, string action)
    {
        SwrveEventsController.SendEvent("apprater." + category + "_" + action);
    }
}
