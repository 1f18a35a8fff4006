/*
 * Stores each slot's equipped boost and each slot's unlock flag in PlayerPrefs, keyed by prefix
 * plus slot number; both setters save at once.
 */
using UnityEngine;

public class BoostData : MonoBehaviour
{
   
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }


    public static void SetBoostEquiped(BoostEnum boostenum, int boostslot)
    {
        PlayerPrefs.SetInt("Boost" + boostslot, (int)boostenum);
        PlayerPrefs.Save();
    }

    public static BoostEnum GetBoostEquiped(int boostslot)
    {
        // An unset slot reads as boost value 0.
        return (BoostEnum)PlayerPrefs.GetInt("Boost" + boostslot, 0);
    }

    public static bool GetBoostSlotUnlocked(int id)
    {
        // Slot 0 is always unlocked, even without a stored flag.
        if (id == 0)
            return true;
        if (PlayerPrefs.GetInt("BoostSlotUnlock" + id, 0) == 1)
            return true;
        else
            return false;
    }

    public static void BoostSlotUnlock(int id)
    {
        PlayerPrefs.SetInt("BoostSlotUnlock" + id, 1);
        PlayerPrefs.Save();
    }

}
