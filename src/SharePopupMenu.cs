/*
 * A menu share popup whose completion handler pays a fixed 5000 silver coins, refreshes the upper
 * bar, marks today's daily share task as done, closes the popup and reinitialises the daily tasks.
 * Installing the handler in Start overwrites any other OnShareComplete owner.
 */
using System;
using UnityEngine;

public class SharePopupMenu : MonoBehaviour {
    public MenuController menuController;
    public TextMesh GoldAmount;
    public TextMesh SilverAmount;
    public static int Gold = 0, Normal = 0;
    public static bool canShare;
    public DailyTaskContoller dailyTaskContoller;

    void Start() {
        SharePopup.OnShareComplete = delegate {
            VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), 5000);
            menuController.upperBarcontroller.UpdateStats();
            SharePopup.OnShareComplete = null;
            // The key embeds today's date, so the flag covers only the current day.
            PlayerPrefs.SetInt("DoneTaskForDailyTask" + DateTime.Now.Date.ToString(), 1);
            PlayerPrefs.Save();
            Close();
            dailyTaskContoller.Init();
        };
    }

    public void Close() {
        SharePopup.OnShareComplete = null;
        Global.BackAction = null;
        gameObject.SetActive(false);
    }
}
