/*
 * Stores the daily-task icon flag in PlayerPrefs and shows the icon to match; a click only opens
 * the daily task pane and leaves the flag as it is.
 */
using UnityEngine;

/// <summary>
/// Menu button that opens the daily tasks pane; DailyTaskContoller sets the icon.
/// </summary>
public class ShowDailyTask : MonoBehaviour, IClickable
{
    public MenuController menuController;
    public GameObject NewIco;

    public static bool ShowNewIco
    {
        get
        {
            return PlayerPrefs.GetInt("DailyTaskShowNewIco", 0) == 1;
        }
        set
        {
            // The setter writes the value, refreshes the icon through the callback, then saves
            // PlayerPrefs to disk.
            PlayerPrefs.SetInt("DailyTaskShowNewIco", value ? 1 : 0);

            if (ShowNewIcoAction != null)
            {
                ShowNewIcoAction();
            }

            PlayerPrefs.Save();
        }
    }

    public static System.Action ShowNewIcoAction;

    void Start()
    {
        NewIco.SetActive(ShowNewIco);

        ShowNewIcoAction = () =>
        {
            if (NewIco != null)
            {
                NewIco.SetActive(ShowNewIco);
            }
        };
    }

    public float Clicked()
    {
        menuController.ShowDailyTask();
        return 0f;
    }
}
