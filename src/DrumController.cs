/*
 * Builds a vertical strip of prize entries for one wheel from the slot table, draws a
 * weighted-random row, scrolls the strip to it and credits the prize. Init fills Items once. Spin
 * draws a row with RandItem and hands it to GoToItem, which sets spinBlocked and starts the fade
 * and scroll tweens. The scroll tween's oncomplete calls CorrectPos, which credits the prize
 * through AddReward, clears spinBlocked and jumps the strip back by two copies. Reward and
 * spinBlocked carry state from GoToItem to CorrectPos.
 */
using UnityEngine;

public class DrumController : MonoBehaviour {

    public SlotController slotController;
    public UpperBarcontroller upperBarcontroller;

    public GameObject RewardItemPrefab;
    
    /// <summary>
    /// Wheel number; only table rows whose column-1 value equals it belong to this drum.
    /// </summary>
    public int Weel;

    public GameObject SpinFade;

    /// <summary>
    /// Strip of 3*Count+2 entries. Index 0 repeats the wheel's last row, and indexes 1 to 3*Count
    /// hold three full copies of the wheel in table order. The final index repeats its first row.
    /// Entry j sits at local y = -400 + 200*j.
    /// </summary>
    public RewardItem[] Items;
    /// <summary>
    /// Entry in the first copy that matches the last drawn row; set by GoToItem and credited by
    /// CorrectPos.
    /// </summary>
    RewardItem Reward;

    /// <summary>
    /// True from GoToItem until the scroll tween's CorrectPos callback; Spin and SpinButton do
    /// nothing while it is set.
    /// </summary>
    public bool spinBlocked = false;
    int Count;
    /// <summary>
    /// Position (0-based) on this wheel of the prize the last spin picked.
    /// </summary>
    public int item;

    public AudioSource spinSound;

    void Start()
    {
        Init();
    }

    public void Init()
    {
        SpinFade.renderer.material.color = new Color(1, 1, 1, 0f);
        
        Count = SlotsData.GetSlotsCountOnSPINWHEEL(Weel);
        // Sized for three copies plus one padding entry at each end; a wheel with 4 rows gets 14
        // entries.
        Items = new RewardItem[Count * 3 + 2];
        
        int IntColum = 0;
        // Scans downward and breaks at the first match, so entry 0 is the wheel's highest-numbered
        // row, placed before the first copy as wrap-around padding.
        for (int i = SlotsData.GetSlotsCount() - 1; i >= 0; i--)
        {
            if (SlotsData.GetSlotSPINWHEEL(i) == Weel)
            {
                Vector3 tarPos = new Vector3(0, -400 + 200 * IntColum, 1);
                GameObject go = (GameObject)Instantiate(RewardItemPrefab, transform.position, transform.rotation);
                go.transform.parent = transform;
                go.transform.localPosition = tarPos;
                Items[IntColum] = go.GetComponent<RewardItem>();
                Items[IntColum].ID = i;
                Items[IntColum].Amount.text = SlotsData.GetSlotQUANTITY(i).ToString();
                Items[IntColum].Separator.transform.parent = transform;
                // GetSlotQUANTITY returns -1 for an n/a quantity; such entries show the Infini
                // object instead of a number.
                if (Items[IntColum].Amount.text == "-1")
                {
                    Items[IntColum].Amount.gameObject.SetActive(false);
                    Items[IntColum].Infini.SetActive(true);
                }
                if (Weel == 3)
                {
                    Items[IntColum].texture.gameObject.transform.localScale = Vector3.one;
                }
                Items[IntColum].texture.sprite = slotController.GetSpriteByEnum(SlotsData.GetSlotITEMENUM(i), SlotsData.GetSlotQUANTITY(i));
                IntColum++;
                break;
            }
        }
        // This loop and the next two each add every row of the wheel once, filling the three
        // copies at entries 1 to 3*Count.
        for (int i = 1; i < SlotsData.GetSlotsCount(); i++)
        {
            if (SlotsData.GetSlotSPINWHEEL(i) == Weel)
            {
                Vector3 tarPos = new Vector3(0, -400 + 200 * IntColum, 1);
                GameObject go = (GameObject)Instantiate(RewardItemPrefab, transform.position, transform.rotation);
                go.transform.parent = transform;
                go.transform.localPosition = tarPos;
                Items[IntColum] = go.GetComponent<RewardItem>();
                Items[IntColum].ID = i;
                Items[IntColum].Amount.text = SlotsData.GetSlotQUANTITY(i).ToString();
                Items[IntColum].Separator.transform.parent = transform;
                if (Items[IntColum].Amount.text == "-1")
                {
                    Items[IntColum].Amount.gameObject.SetActive(false);
                    Items[IntColum].Infini.SetActive(true);
                }
                if (Weel == 3)
                {
                    Items[IntColum].texture.gameObject.transform.localScale = Vector3.one;
                }
                Items[IntColum].texture.sprite = slotController.GetSpriteByEnum(SlotsData.GetSlotITEMENUM(i), SlotsData.GetSlotQUANTITY(i));
                IntColum++;
            }
        }
        for (int i = 1; i < SlotsData.GetSlotsCount(); i++)
        {
            if (SlotsData.GetSlotSPINWHEEL(i) == Weel)
            {
                Vector3 tarPos = new Vector3(0, -400 + 200 * IntColum, 1);
                GameObject go = (GameObject)Instantiate(RewardItemPrefab, transform.position, transform.rotation);
                go.transform.parent = transform;
                go.transform.localPosition = tarPos;
                Items[IntColum] = go.GetComponent<RewardItem>();
                Items[IntColum].ID = i;
                Items[IntColum].Amount.text = SlotsData.GetSlotQUANTITY(i).ToString();
                Items[IntColum].Separator.transform.parent = transform;
                if (Items[IntColum].Amount.text == "-1")
                {
                    Items[IntColum].Amount.gameObject.SetActive(false);
                    Items[IntColum].Infini.SetActive(true);
                }
                if (Weel == 3)
                {
                    Items[IntColum].texture.gameObject.transform.localScale = Vector3.one;
                }
                Items[IntColum].texture.sprite = slotController.GetSpriteByEnum(SlotsData.GetSlotITEMENUM(i), SlotsData.GetSlotQUANTITY(i));
                IntColum++;
            }
        }
        for (int i = 1; i < SlotsData.GetSlotsCount(); i++)
        {
            if (SlotsData.GetSlotSPINWHEEL(i) == Weel)
            {
                Vector3 tarPos = new Vector3(0, -400 + 200 * IntColum, 1);
                GameObject go = (GameObject)Instantiate(RewardItemPrefab, transform.position, transform.rotation);
                go.transform.parent = transform;
                go.transform.localPosition = tarPos;
                Items[IntColum] = go.GetComponent<RewardItem>();
                Items[IntColum].ID = i;
                Items[IntColum].Amount.text = SlotsData.GetSlotQUANTITY(i).ToString();
                Items[IntColum].Separator.transform.parent = transform;
                if (Items[IntColum].Amount.text == "-1")
                {
                    Items[IntColum].Amount.gameObject.SetActive(false);
                    Items[IntColum].Infini.SetActive(true);
                }
                if (Weel == 3)
                {
                    Items[IntColum].texture.gameObject.transform.localScale = Vector3.one;
                }
                Items[IntColum].texture.sprite = slotController.GetSpriteByEnum(SlotsData.GetSlotITEMENUM(i), SlotsData.GetSlotQUANTITY(i));
                IntColum++;
            }
        }
        // Breaks at the first match, so the last entry is the wheel's lowest-numbered row, padding
        // the far end.
        for (int i = 1; i < SlotsData.GetSlotsCount(); i++)
        {
            if (SlotsData.GetSlotSPINWHEEL(i) == Weel)
            {
                Vector3 tarPos = new Vector3(0, -400 + 200 * IntColum, 1);
                GameObject go = (GameObject)Instantiate(RewardItemPrefab, transform.position, transform.rotation);
                go.transform.parent = transform;
                go.transform.localPosition = tarPos;
                Items[IntColum] = go.GetComponent<RewardItem>();
                Items[IntColum].ID = i;
                Items[IntColum].Separator.transform.parent = transform;
                Items[IntColum].Amount.text = SlotsData.GetSlotQUANTITY(i).ToString();
                if (Items[IntColum].Amount.text == "-1")
                {
                    Items[IntColum].Amount.gameObject.SetActive(false);
                    Items[IntColum].Infini.SetActive(true);
                }
                if (Weel == 3)
                {
                    Items[IntColum].texture.gameObject.transform.localScale = Vector3.one;
                }
                Items[IntColum].texture.sprite = slotController.GetSpriteByEnum(SlotsData.GetSlotITEMENUM(i), SlotsData.GetSlotQUANTITY(i));
                IntColum++;
                break;
            }
        }
    }

    
    public void Spin()
    {
        // The event is sent before the spinBlocked check, so it goes out on every call.
        SwrveEventsController.SendEvent("slots.roll");
        if (!spinBlocked)
        {
            spinSound.Play();
            GoToItem(RandItem());
        }
    }

    /// <summary>
    /// Returns a table row index, not a strip position. It walks this wheel's rows in order,
    /// subtracting each chance from rand until a chance exceeds what is left. Example: with chances
    /// 0.5, 0.3 and 0.2 and rand 0.65, the first chance fits and leaves 0.15. Then 0.3 &gt; 0.15,
    /// so the second row is picked.
    /// </summary>
    public int RandItem()
    {
        float rand = Random.Range(0f, 1f);
        int last = SlotsData.GetSlotsCount() - 1;
        
        for (int i = 1; i < SlotsData.GetSlotsCount(); i++)
        {
            if (SlotsData.GetSlotSPINWHEEL(i) == Weel)
            {
                last = i;
                if (SlotsData.GetSlotCHANCE(i) <= rand)
                {
                    rand -= (SlotsData.GetSlotCHANCE(i));
                }
                else
                {
                    return i;
                }
            }
        }    
        // Reached only if rand is left over after all of this wheel's chances, for example when
        // they sum to less than 1: this wheel's last slot.
        return last;
    }

    public void GoToItem(int ID)
    {
        spinBlocked = true;
        // If ID matches no entry, tarp stays zero, and Reward and item keep their previous values.
        Vector3 tarp = Vector3.zero;
        // Starts at Length-2 to skip the trailing pad entry, so the match is always in the third
        // copy, at i = 2*Count + k, where k is the row's 1-based place on the wheel. Example: with
        // Count 4 and the wheel's second row, the match is at 10, Reward = Items[2], item = 1 and
        // tarp.y = 1600. Matching the pad entry instead would give item = Count, outside 0 to
        // Count-1.
        for (int i = Items.Length - 2; i >= 0; i--)
        {
            if (Items[i].ID == ID)
            {
                Reward = Items[i - 2 * Count];
                item = i - 2 * Count - 1;
                tarp = Items[i].gameObject.transform.localPosition;
                break;
            }
        }
        // Fades SpinFade in between 1 s and 2 s and out between 2.5 s and 3.5 s, within the 4 s
        // scroll.
        iTween.FadeTo(SpinFade, iTween.Hash("alpha", 1f, "time", 1f, "delay", 1f));
        iTween.FadeTo(SpinFade, iTween.Hash("alpha", 0f, "time", 1f, "delay", 2.5f));

        // Target y is the negated local y of the matched entry; CorrectPos runs when the move
        // ends.
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(gameObject.transform.localPosition.x, -tarp.y, 0), "time", 4f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "CorrectPos"));
    }

    public void CorrectPos()
    {
        if (Reward != null)
        {
            // Both spring tweens act on this entry: this one, delayed 0.3 s, aims back at the
            // scale captured now, while the next aims at 1.15 times it.
            iTween.ScaleTo(Reward.gameObject, iTween.Hash("scale", Reward.gameObject.transform.localScale, "time", 0.3f, "delay", 0.3f, "easetype", iTween.EaseType.spring));
            iTween.ScaleTo(Reward.gameObject, iTween.Hash("scale", Reward.gameObject.transform.localScale * 1.15f, "time", 0.3f, "easetype", iTween.EaseType.spring));

            AddReward(Reward);
        }
        spinBlocked = false;
        // Adds 400*Count, the span of two copies (2 * Count * 200), so the strip jumps from the
        // third copy back to the same row in the first copy at the same spot. This leaves room for
        // the next scroll forward.
        gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y + 400f * SlotsData.GetSlotsCountOnSPINWHEEL(Weel), 0);
    }

    void AddReward(RewardItem Reward)
    {
        // Type and quantity are re-read from the table row, not from the entry's text; an n/a
        // quantity arrives as -1.
        ItemEnum item = SlotsData.GetSlotITEMENUM(Reward.ID);
        int Amount = SlotsData.GetSlotQUANTITY(Reward.ID);

        switch (item)
        {
            case ItemEnum.CASH: { VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), Amount); }
                break;
            case ItemEnum.GOLD: { VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), Amount); }
                break;
            case ItemEnum.GRANADE: { Global.Grenade += Amount; }
                break;
            case ItemEnum.MEDKIT: { Global.Medkit += Amount; }
                break;
            // These three boosts are set to -1 whatever the row's quantity, while the boosts below
            // add Amount.
            case ItemEnum.INFINITE_BULLETS: { Global.SetBoostAmountICloude(BoostEnum.INFINITE_BULLETS, -1); }
                break;
            case ItemEnum.NO_RELOAD: { Global.SetBoostAmountICloude(BoostEnum.NO_RELOAD, -1); }
                break;
            case ItemEnum.ARMOR_PIERCING_BULLET: { Global.SetBoostAmountICloude(BoostEnum.ARMOR_PIERCING_BULLET, -1); }
                break;
            case ItemEnum.POWER_UP: { Global.AddBoostAmount(BoostEnum.POWER_UP, Amount); }
                break;
            case ItemEnum.FIRE_RATE_UP: { Global.AddBoostAmount(BoostEnum.FIRE_RATE_UP, Amount); }
                break;
            case ItemEnum.DOUBLE_CASH: { Global.AddBoostAmount(BoostEnum.DOUBLE_CASH, Amount); }
                break;
            case ItemEnum.DOUBLE_EXPERIENCE: { Global.AddBoostAmount(BoostEnum.DOUBLE_EXPERIENCE, Amount); }
                break;
            case ItemEnum.DOUBLE_FATAL: { Global.AddBoostAmount(BoostEnum.DOUBLE_FATAL, Amount); }
                break;
        }
        upperBarcontroller.UpdateStats();
    }
  
    public bool CanSpin()
    {
        return !spinBlocked;
    }

    /// <summary>
    /// Charges nothing; SpinButton debits gold before it calls Spin, and FreeSpinButton uses this
    /// path.
    /// </summary>
    public void FreeSpin()
    {
        Spin();
    }
}
