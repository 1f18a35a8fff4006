/*
 * Opens the slot pane and shows a new-icon whose flag persists in PlayerPrefs.
 */
using UnityEngine;
using System;

public class SlotButton : MonoBehaviour, IClickable {

    public MenuController menuController;
    public GameObject NewIco;
    

    /// <summary>
    /// Stored as 1 or 0 under SlotShowNewIco; setting it saves and fires ShowNewIcoAction, so a
    /// started button updates its icon at once.
    /// </summary>
    public static bool ShowNewIco
    {
        get
        {
            return PlayerPrefs.GetInt("SlotShowNewIco", 0) == 1 ? true : false; // default Show = false
        }
        set
        {
            if (value == true)
            {
                PlayerPrefs.SetInt("SlotShowNewIco", 1); // 1 = true
            }
            else
            {
                PlayerPrefs.SetInt("SlotShowNewIco", 0); // 0 = false
            }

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
        if (NewIco != null)
        {
            NewIco.SetActive(ShowNewIco);
        }

        // The static action holds one delegate, so only the most recently started button receives
        // updates.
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
        if (NewIco != null)
        {
            NewIco.SetActive(ShowNewIco);
        }
        menuController.ShowSlotPane();
        return 0f;
    }
}
