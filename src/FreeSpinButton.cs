/*
 * Offers one free spin per calendar day for each wheel, storing the date of the last free spin
 * under the PlayerPrefs key "Drum" plus the wheel number. Clicked and OnMouseUp do the same work:
 * spin, record today, recompute the slot button's new-icon flag and hide this button.
 */
using UnityEngine;
using System;

public class FreeSpinButton : MonoBehaviour {
  
    public DrumController drumController;

    void Start()
    {
        // The button is shown unless the stored date string equals today's, including when no date
        // is stored.
        if (PlayerPrefs.GetString("Drum" + drumController.Weel.ToString(), string.Empty) != DateTime.Now.Date.ToString())
        {
            gameObject.SetActive(true);
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public float Clicked()
    {
        drumController.FreeSpin();
        PlayerPrefs.SetString("Drum" + drumController.Weel.ToString(), DateTime.Now.Date.ToString());
        PlayerPrefs.Save();

        // The new-icon flag stays on while any of wheels 1 to 3 still has today's free spin
        // unused.
        if (PlayerPrefs.GetString("Drum1", string.Empty) != DateTime.Now.Date.ToString())
        {
            SlotButton.ShowNewIco = true;
        }
        else if (PlayerPrefs.GetString("Drum2", string.Empty) != DateTime.Now.Date.ToString())
        {
            SlotButton.ShowNewIco = true;
        }
        else if (PlayerPrefs.GetString("Drum3", string.Empty) != DateTime.Now.Date.ToString())
        {
            SlotButton.ShowNewIco = true;
        }
        else 
        {
            SlotButton.ShowNewIco = false;
        }

        gameObject.SetActive(false);
        // Returns 5, the same value OnMouseUp writes into Clicker.lockTime.
        return 5f;
    }

    public void OnMouseUp()
    {
        if (!Clicker.touchLock)
        {
            drumController.FreeSpin();
            PlayerPrefs.SetString("Drum" + drumController.Weel.ToString(), DateTime.Now.Date.ToString());
            PlayerPrefs.Save();

            if (PlayerPrefs.GetString("Drum1", string.Empty) != DateTime.Now.Date.ToString())
            {
                SlotButton.ShowNewIco = true;
            }
            else if (PlayerPrefs.GetString("Drum2", string.Empty) != DateTime.Now.Date.ToString())
            {
                SlotButton.ShowNewIco = true;
            }
            else if (PlayerPrefs.GetString("Drum3", string.Empty) != DateTime.Now.Date.ToString())
            {
                SlotButton.ShowNewIco = true;
            }
            else 
            {
                SlotButton.ShowNewIco = false;
            }

            gameObject.SetActive(false);
            Clicker.lockTime = 5f;
        }
    }
}
