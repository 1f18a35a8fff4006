/*
 * Stores the weapon icon flag in PlayerPrefs and shows the icon to match; a click clears the flag,
 * then opens the weapons pane.
 */
using UnityEngine;

/// <summary>
/// Menu button that opens the weapons pane; the icon goes once the pane is opened.
/// </summary>
public class ShowWeaponPaneButton : MonoBehaviour, IClickable
{
    public MenuController menuController;
    public GameObject NewIco;

    public static bool ShowNewIco
    {
        get
        {
            return PlayerPrefs.GetInt("WeaponShowNewIco", 0) == 1;
        }
        set
        {
            PlayerPrefs.SetInt("WeaponShowNewIco", value ? 1 : 0);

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

        // Each Start replaces the shared callback; the null check skips a refresh once the icon
        // object is destroyed.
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
        // Clearing first hides the icon through the setter's callback before the pane opens.
        ShowNewIco = false;
        menuController.ShowWeaponPane();
        return 0f;
    }
}
