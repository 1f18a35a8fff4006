/*
 * Builds a vertically scrolling boost shop list and handles buying from it. Init creates one
 * BoostItem row per BoostObjects entry and leaves out permanent boosts that are already owned.
 * Touch down, drag and up arrive at OnTouchDown1, OnTouchDrag1 and OnTouchUp1, which share
 * actualPosition (the scroll offset in rows), startPosition, time and kick (a per-frame velocity).
 * Update lets the list coast on kick, and SetAtNearest snaps the offset to a whole row. A short
 * tap calls Buy instead, which checks level and gold and opens popups; their confirm callbacks
 * debit gold, grant the boost and refresh the labels.
 */
using System.Collections;
using UnityEngine;

public class BoostItemController : MonoBehaviour
{
    /// <summary>
    /// Static handle to the most recently started controller, set in Start.
    /// </summary>
    public static BoostItemController instance;
    public ShopController shopController;
    public PopupController popupController;
    public GameObject BoostItemPrefab;
    public TextMesh DoubleExpAmount;
    public TextMesh FireRateAmount;
    public TextMesh PowerUpAmount;
    public TextMesh DoubleCashAmount;
    public TextMesh DoubleFatal;
    public AudioSource ClickAudio;
    /// <summary>
    /// Scroll velocity in rows per frame, taken from the last drag step on release and decayed each
    /// frame in Update.
    /// </summary>
    private float kick;
    /// <summary>
    /// Scroll offset in row units: 0 puts row 0 at y=160, and -n puts row n there, with rows 120
    /// units apart.
    /// </summary>
    private float actualPosition;
    /// <summary>
    /// Viewport y of the previous touch sample multiplied by -5, so one full screen height of
    /// finger travel equals five rows.
    /// </summary>
    private float startPosition;
    private int OldActualPosition;
    /// <summary>
    /// Time.time at touch-down, used on release to tell a tap or flick from a slow drag.
    /// </summary>
    private float time;
    /// <summary>
    /// True between touch-down and touch-up; while set, Update does not snap a slowed glide.
    /// </summary>
    private bool onTouch;
    /// <summary>
    /// Instantiated rows in display order, with no gaps; shorter than BoostObjects when owned
    /// permanent boosts are skipped.
    /// </summary>
    private BoostItem[] BoostItems;
    /// <summary>
    /// Inspector list of all boosts; Init ties indices 0, 1 and 2 to the infinite-bullets,
    /// no-reload and armour-piercing-bullet ownership checks.
    /// </summary>
    public BoostObject[] BoostObjects;
    /// <summary>
    /// Result of the latest GetBoost lookup made by Buy.
    /// </summary>
    private BoostObject boostObj;

    private void Start()
    {
        instance = this;
        // Rows are built first, then the count labels are filled; both read stored boost amounts
        // from Global.
        Init();
        UpdateBoostAmount();
    }

    /// <summary>
    /// Writes each consumable boost's stored count as "x" plus the number, e.g. "x4", then asks the
    /// upper bar to refresh; every Buy callback ends by calling this.
    /// </summary>
    public void UpdateBoostAmount()
    {
        DoubleExpAmount.text = "x" + Global.GetBoostAmount(BoostEnum.DOUBLE_EXPERIENCE);
        FireRateAmount.text = "x" + Global.GetBoostAmount(BoostEnum.FIRE_RATE_UP);
        PowerUpAmount.text = "x" + Global.GetBoostAmount(BoostEnum.POWER_UP);
        DoubleCashAmount.text = "x" + Global.GetBoostAmount(BoostEnum.DOUBLE_CASH);
        DoubleFatal.text = "x" + Global.GetBoostAmount(BoostEnum.DOUBLE_FATAL);
        shopController.menuController.upperBarcontroller.UpdateStats();
    }

    private void Update()
    {
        // Coasting runs only while the velocity is above 0.02 rows per frame; below that, the else
        // branch ends the motion.
        if (Mathf.Abs(kick) > 0.02f)
        {
            OldActualPosition = (int)actualPosition;
            actualPosition += kick;

            // Beyond 0.4 rows of overscroll at the top, the glide stops and snaps back.
            if (actualPosition > 0.4f)
            {
                kick = 0;
                StartCoroutine(SetAtNearest());
            }
            // Lower limit: -(Length-4) brings row Length-4 to the top slot, so the last four rows
            // fill the slots from y=160 down to y=-200; with 7 rows, coasting past -3.4 stops.
            if (actualPosition < -(BoostItems.Length - 4) - 0.4f)
            {
                kick = 0;
                StartCoroutine(SetAtNearest());
            }
            // Friction removes 5% of the velocity each frame, so a kick of 0.1 falls below 0.02
            // after 32 frames (0.1 × 0.95^32 ≈ 0.019).
            kick -= kick / 20f;
            for (int i = 0; i < BoostItems.Length; i++)
            {
                // Lays out every row from the shared offset; the same formula appears in
                // OnTouchDrag1 and SetAtNearest and must stay in step with this one.
                BoostItems[i].gameObject.transform.localPosition = new Vector3(135,
                    160f - 120f * (actualPosition + i), -1);
            }
        }
        else
        {
            // Once a released glide dies out, snap to the nearest row; kick is zeroed first so
            // this fires only once.
            if (kick != 0 && !onTouch)
            {
                kick = 0;
                StartCoroutine(SetAtNearest());
            }
        }
    }

    private void Init()
    {
        // Counts permanent boosts whose stored amount is -1, which the Buy callbacks write after
        // purchase, to size the row array.
        int z = 0;
        if (Global.GetBoostAmountICloude(BoostEnum.INFINITE_BULLETS) == -1)
            z++;
        if (Global.GetBoostAmountICloude(BoostEnum.NO_RELOAD) == -1)
            z++;
        if (Global.GetBoostAmountICloude(BoostEnum.ARMOR_PIERCING_BULLET) == -1)
            z++;

        BoostItems = new BoostItem[BoostObjects.Length - z];
        int j = 0;
        // i walks every BoostObjects entry while j counts only the rows actually created, keeping
        // BoostItems contiguous.
        for (int i = 0; i < BoostObjects.Length; i++)
        {
            // Entries 0, 1 and 2 are dropped when the matching permanent boost reads -1.
            if (Global.GetBoostAmount(BoostEnum.INFINITE_BULLETS) == -1 && i == 0)
                continue;
            if (Global.GetBoostAmount(BoostEnum.NO_RELOAD) == -1 && i == 1)
                continue;
            if (Global.GetBoostAmount(BoostEnum.ARMOR_PIERCING_BULLET) == -1 && i == 2)
                continue;

            // Row j starts at y = 160 - 120j, the layout formula with offset 0; e.g. the third row
            // (j=2) sits at y=-80.
            Vector3 pos = new Vector3(135, 160f - j * 120f, -1);
            var row = (GameObject)Instantiate(BoostItemPrefab, pos, gameObject.transform.rotation);
            // After parenting, the position is set again as a local position so it is measured
            // from this controller.
            row.transform.parent = gameObject.transform;
            row.transform.localPosition = pos;
            BoostItems[j] = row.GetComponent<BoostItem>();
            // Each row receives this controller, its sprite, name, unlimited flag, cost text and
            // boost id before its own Init runs.
            BoostItems[j].boostItemController = this;
            BoostItems[j].BoostPlaceHolder.sprite = BoostObjects[i].BoostTexture;
            BoostItems[j].Name.text = BoostObjects[i].Name;
            BoostItems[j].Infinite = BoostObjects[i].UnlimitedUse;
            BoostItems[j].Cost.text = BoostObjects[i].Cost.ToString();
            BoostItems[j].boost = BoostObjects[i].boost;
            BoostItems[j].Init();
            j++;
        }
    }

    /// <summary>
    /// Destroys all rows and rebuilds them, so a permanent boost that was just bought drops out of
    /// the list.
    /// </summary>
    private void Clear()
    {
        for (int i = 0; i < BoostItems.Length; i++)
        {
            Destroy(BoostItems[i].gameObject);
        }
        Init();
    }

    /// <summary>
    /// Touch-down stops any running snap coroutine, halts the glide and records the start time and
    /// finger position, so the next drag is measured from here.
    /// </summary>
    public void OnTouchDown1()
    {
        StopAllCoroutines();
        kick = 0;
        time = Time.time;
        onTouch = true;
        startPosition = -Camera.main.ScreenToViewportPoint(Input.mousePosition).y * 5;
    }

    public void OnTouchDrag1()
    {
        // Applies the finger movement since the last sample: the offset drops by 5 × Δy, so moving
        // up by 0.1 of the screen lowers it by 0.5 rows and the rows follow the finger upward.
        actualPosition -= startPosition + Camera.main.ScreenToViewportPoint(Input.mousePosition).y * 5;
        // Dragging is clamped hard to the same 0.4-row overscroll band that Update uses.
        if (actualPosition > 0.4f)
        {
            actualPosition = 0.4f;
        }
        else if (actualPosition < -(BoostItems.Length-4) - 0.4f)
        {
            actualPosition = -(BoostItems.Length-4) - 0.4f;
        }
        // Re-sampling here makes each drag step incremental; OnTouchUp1 relies on this to read the
        // last step as the release velocity.
        startPosition = -Camera.main.ScreenToViewportPoint(Input.mousePosition).y * 5;
        for (int i = 0; i < BoostItems.Length; i++)
        {
            BoostItems[i].gameObject.transform.localPosition = new Vector3(135,
                160f - 120f * (actualPosition + i), -1);
        }
    }

    /// <summary>
    /// Release handler; id is the boost of the row that received the touch-up.
    /// </summary>
    public void OnTouchUp1(BoostEnum id)
    {
        // A release within 0.4 s turns the last drag step into the glide velocity; slower releases
        // keep the zero kick set at touch-down.
        if ((Time.time - time < 0.4f))
        {
            kick = -(startPosition + Camera.main.ScreenToViewportPoint(Input.mousePosition).y * 5);
        }
        // A release within 0.3 s whose last step moved under about 0.08 rows counts as a tap and
        // starts buying that row's boost.
        if ((Time.time - time < 0.3f) && Mathf.Abs(kick) < 0.0801f)
        {
            Buy(id);
        }
        // With almost no velocity, snap now, because Update only snaps when kick is non-zero.
        if (Mathf.Abs(kick) < 0.01f)
        {
            kick = 0;
            StartCoroutine(SetAtNearest());
        }
        // Cleared last so Update can snap the glide once it slows.
        onTouch = false;
    }

    /// <summary>
    /// Moves the offset 0.08 rows per frame toward the nearest whole row within [-(Length-4), 0]
    /// until it is within 0.05, then rounds; e.g. 0.3 steps to 0.22, 0.14, 0.06 and -0.02, then
    /// rounds to 0.
    /// </summary>
    public IEnumerator SetAtNearest()
    {
        if (actualPosition - Mathf.RoundToInt(Mathf.Clamp( actualPosition, -(BoostItems.Length-4), 0)) > 0.05f)
        {
            actualPosition -= 0.08f;
            yield return null;
            // Each step starts a fresh coroutine instead of looping; StopAllCoroutines in
            // OnTouchDown1 ends the chain.
            StartCoroutine(SetAtNearest());
        }
        else
        {
            if (actualPosition - Mathf.RoundToInt(Mathf.Clamp(actualPosition, -(BoostItems.Length-4), 0)) < -0.05f)
            {
                actualPosition += 0.08f;
                yield return null;
                StartCoroutine(SetAtNearest());
            }
            else
            {
                kick = 0;
                actualPosition = Mathf.RoundToInt(actualPosition);
            }
        }
        // Rows are repositioned after every step so the snap is animated.
        for (int i = 0; i < BoostItems.Length; i++)
        {
            BoostItems[i].gameObject.transform.localPosition = new Vector3(135,
                160f - 120f * (actualPosition + i), -1);
        }
    }

    /// <summary>
    /// Returns the first BoostObjects entry with the given boost, or null if none matches.
    /// </summary>
    public BoostObject GetBoost(BoostEnum boost)
    {
        for (int i = 0; i < BoostObjects.Length; i++)
        {
            if (BoostObjects[i].boost == boost)
            {
                return BoostObjects[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Every case follows one pattern. Below the entry's LvLock level, an info popup explains the
    /// lock. Otherwise an analytics select event is sent and the GoldCoins balance is compared with
    /// a fixed price written in the case, not BoostObject.Cost. Enough gold opens a confirm popup
    /// whose accept runs the matching Buy callback; too little opens a popup that can lead to the
    /// shop. Each choice sends its own event.
    /// </summary>
    public void Buy(BoostEnum boost)
    {
        ClickAudio.Play();
        boostObj = GetBoost(boost);
        switch (boost)
        {
            case BoostEnum.ARMOR_PIERCING_BULLET:
                {
                    if (boostObj.LvLock > Global.Lvl)
                    {
                        var text = "This extra item is \n unlocked at Level " + boostObj.LvLock + ".\nYour Level is now " + Global.Lvl + ".";
                        popupController.ShowInfoPopup(text,null);
                    }
                    else
                    {
                        SwrveEventsController.SendEvent("booststore.ARM_PRC_BL.select");
                        // The 500 here must match the amount debited in BuyArmorPiercingBullet.
                        if (VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins") >= 500)
                        {
                            popupController.ShowBuyItemGoldPopup(500, BuyArmorPiercingBullet, () => SwrveEventsController.SendEvent("booststore.ARM_PRC_BL.currency.enough.purchase_cancelled"));
                        }
                        else
                        {
                            popupController.ShowBuyItemNoEnoughtGoldPopup(500, () =>
                                {
                                    SwrveEventsController.SendEvent("booststore.ARM_PRC_BL.currency.not_enough.buy");
                                    popupController.GoToShop("booststore.ARM_PRC_BL.");
                                }, () => SwrveEventsController.SendEvent("booststore.ARM_PRC_BL.currency.not_enough.cancel"));
                        }
                    }
                    break;
                }

            case BoostEnum.DOUBLE_CASH:
                {
                    if (boostObj.LvLock > Global.Lvl)
                    {
                        var text = "This extra item is \n unlocked at Level " + boostObj.LvLock + ".\nYour Level is now " + Global.Lvl + ".";
                        popupController.ShowInfoPopup(text, null);
                    }
                    else
                    {
                        SwrveEventsController.SendEvent("booststore.DBLE_CASH.select");
                        // The 10 here must match the amount debited in BuyDoubleCash.
                        if (VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins") >= 10)
                        {
                            popupController.ShowBuyItemGoldPopup(10, BuyDoubleCash, () => SwrveEventsController.SendEvent("booststore.DBLE_CASH.currency.enough.purchase_cancelled"));
                        }
                        else
                        {
                            popupController.ShowBuyItemNoEnoughtGoldPopup(10, () =>
                            {
                                SwrveEventsController.SendEvent("booststore.DBLE_CASH.currency.not_enough.buy");
                                popupController.GoToShop("booststore.DBLE_CASH.");
                            }, () => SwrveEventsController.SendEvent("booststore.DBLE_CASH.currency.not_enough.cancel"));
                        }
                    }
                    break;
                }
            case BoostEnum.DOUBLE_EXPERIENCE:
                {
                    if (boostObj.LvLock > Global.Lvl)
                    {
                        var text = "This extra item is \n unlocked at Level " + boostObj.LvLock + ".\nYour Level is now " + Global.Lvl + ".";
                        popupController.ShowInfoPopup(text, null);
                    }
                    else
                    {
                        SwrveEventsController.SendEvent("booststore.DBLE_XP.select");
                        if (VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins") >= 8)
                        {
                            popupController.ShowBuyItemGoldPopup(8, BuyDoubleExp, () => SwrveEventsController.SendEvent("booststore.DBLE_XP.currency.enough.purchase_cancelled"));
                        }
                        else
                        {
                            popupController.ShowBuyItemNoEnoughtGoldPopup(8, () =>
                            {
                                SwrveEventsController.SendEvent("booststore.DBLE_XP.currency.not_enough.buy");
                                popupController.GoToShop("booststore.DBLE_XP.");
                            }, () => SwrveEventsController.SendEvent("booststore.DBLE_XP.currency.not_enough.cancel"));
                        }
                    }
                    break;
                }
            case BoostEnum.DOUBLE_FATAL:
                {
                    if (boostObj.LvLock > Global.Lvl)
                    {
                        var text = "This extra item is \n unlocked at Level " + boostObj.LvLock + ".\nYour Level is now " + Global.Lvl + ".";
                        popupController.ShowInfoPopup(text, null);
                    }
                    else
                    {
                        SwrveEventsController.SendEvent("booststore.DBLE_FTAL.select");
                        if (VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins") >= 5)
                        {
                            popupController.ShowBuyItemGoldPopup(5, BuyDoubleFatal, () => SwrveEventsController.SendEvent("booststore.DBLE_FTAL.currency.enough.purchase_cancelled"));
                        }
                        else
                        {
                            popupController.ShowBuyItemNoEnoughtGoldPopup(5, () =>
                            {
                                SwrveEventsController.SendEvent("booststore.DBLE_FTAL.currency.not_enough.buy");
                                popupController.GoToShop("booststore.DBLE_FTAL.");
                            }, () => SwrveEventsController.SendEvent("booststore.DBLE_FTAL.currency.not_enough.cancel"));
                        }
                    }
                    break;
                }
            case BoostEnum.FIRE_RATE_UP:
                {
                    if (boostObj.LvLock > Global.Lvl)
                    {
                        var text = "This extra item is \n unlocked at Level " + boostObj.LvLock + ".\nYour Level is now " + Global.Lvl + ".";
                        popupController.ShowInfoPopup(text, null);
                    }
                    else
                    {
                        SwrveEventsController.SendEvent("booststore.FRE_RTE_UP.select");
                        if (VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins") >= 6)
                        {
                            popupController.ShowBuyItemGoldPopup(6, BuyFireRateUp, () => SwrveEventsController.SendEvent("booststore.FRE_RTE_UP.currency.enough.purchase_cancelled"));
                        }
                        else
                        {
                            popupController.ShowBuyItemNoEnoughtGoldPopup(6, () =>
                            {
                                SwrveEventsController.SendEvent("booststore.FRE_RTE_UP.currency.not_enough.buy");
                                popupController.GoToShop("booststore.FRE_RTE_UP.");
                            }, () => SwrveEventsController.SendEvent("booststore.FRE_RTE_UP.currency.not_enough.cancel"));
                        }
                    }
                    break;
                }
            case BoostEnum.INFINITE_BULLETS:
                {
                    if (boostObj.LvLock > Global.Lvl)
                    {
                        var text = "This extra item is \n unlocked at Level " + boostObj.LvLock + ".\nYour Level is now " + Global.Lvl + ".";
                        popupController.ShowInfoPopup(text, null);
                    }
                    else
                    {
                        SwrveEventsController.SendEvent("booststore.INFNT_BL.select");
                        if (VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins") >= 1000)
                        {
                            popupController.ShowBuyItemGoldPopup(1000, BuyInfiBullets, () => SwrveEventsController.SendEvent("booststore.INFNT_BL.currency.enough.purchase_cancelled"));
                        }
                        else
                        {
                            popupController.ShowBuyItemNoEnoughtGoldPopup(1000, () =>
                            {
                                SwrveEventsController.SendEvent("booststore.INFNT_BL.currency.not_enough.buy");
                                popupController.GoToShop("booststore.INFNT_BL.");
                            }, () => SwrveEventsController.SendEvent("booststore.INFNT_BL.currency.not_enough.cancel"));
                        }
                    }
                    break;
                }
            case BoostEnum.NO_RELOAD:
                {
                    if (boostObj.LvLock > Global.Lvl)
                    {
                        var text = "This extra item is \n unlocked at Level " + boostObj.LvLock + ".\nYour Level is now " + Global.Lvl + ".";
                        popupController.ShowInfoPopup(text, null);
                    }
                    else
                    {
                        SwrveEventsController.SendEvent("booststore.NO_RELOAD.select");
                        // The 300 here must match the amount debited in BuyNoReload.
                        if (VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins") >= 300)
                        {
                            popupController.ShowBuyItemGoldPopup(300, BuyNoReload, () => SwrveEventsController.SendEvent("booststore.NO_RELOAD.currency.enough.purchase_cancelled"));
                        }
                        else
                        {
                            popupController.ShowBuyItemNoEnoughtGoldPopup(300, () =>
                            {
                                SwrveEventsController.SendEvent("booststore.NO_RELOAD.currency.not_enough.buy");
                                popupController.GoToShop("booststore.NO_RELOAD.");
                            }, () => SwrveEventsController.SendEvent("booststore.NO_RELOAD.currency.not_enough.cancel"));
                        }
                    }
                    break;
                }
            case BoostEnum.POWER_UP:
                {
                    if (boostObj.LvLock > Global.Lvl)
                    {
                        var text = "This extra item is \n unlocked at Level " + boostObj.LvLock + ".\nYour Level is now " + Global.Lvl + ".";
                        popupController.ShowInfoPopup(text, null);
                    }
                    else
                    {
                        SwrveEventsController.SendEvent("booststore.POWER_UP.select");
                        if (VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins") >= 8)
                        {
                            popupController.ShowBuyItemGoldPopup(8, BuyPowerUp, () => SwrveEventsController.SendEvent("booststore.POWER_UP.currency.enough.purchase_cancelled"));
                        }
                        else
                        {
                            popupController.ShowBuyItemNoEnoughtGoldPopup(8, () =>
                            {
                                SwrveEventsController.SendEvent("booststore.POWER_UP.currency.not_enough.buy");
                                popupController.GoToShop("booststore.POWER_UP.");
                            }, () => SwrveEventsController.SendEvent("booststore.POWER_UP.currency.not_enough.cancel"));
                        }
                    }
                    break;
                }
        }
    }

    /// <summary>
    /// Confirmed consumable purchase: logs success, debits 5 gold, adds 2 uses, then refreshes the
    /// labels.
    /// </summary>
    private void BuyDoubleFatal()
    {
        SwrveEventsController.SendEvent("booststore.DBLE_FTAL.currency.enough.purchase_success");
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), 5, "DBLE_FTAL", 1);
        Global.AddBoostAmount(BoostEnum.DOUBLE_FATAL, 2);
        UpdateBoostAmount();
    }

    /// <summary>
    /// Same steps for 8 gold; the price mirrors the DOUBLE_EXPERIENCE case in Buy.
    /// </summary>
    private void BuyDoubleExp()
    {
        SwrveEventsController.SendEvent("booststore.DBLE_XP.currency.enough.purchase_success");
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), 8, "DBLE_XP", 1);
        Global.AddBoostAmount(BoostEnum.DOUBLE_EXPERIENCE, 2);
        UpdateBoostAmount();
    }

    private void BuyFireRateUp()
    {
        SwrveEventsController.SendEvent("booststore.FRE_RTE_UP.currency.enough.purchase_success");
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), 6, "FRE_RTE_UP", 1);
        Global.AddBoostAmount(BoostEnum.FIRE_RATE_UP, 2);
        UpdateBoostAmount();
    }

    private void BuyPowerUp()
    {
        SwrveEventsController.SendEvent("booststore.POWER_UP.currency.enough.purchase_success");
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), 8, "POWER_UP", 1);
        Global.AddBoostAmount(BoostEnum.POWER_UP, 2);
        UpdateBoostAmount();
    }

    private void BuyDoubleCash()
    {
        SwrveEventsController.SendEvent("booststore.DBLE_CASH.currency.enough.purchase_success");
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), 10, "DBLE_CASH", 1);
        Global.AddBoostAmount(BoostEnum.DOUBLE_CASH, 2);
        UpdateBoostAmount();
    }

    /// <summary>
    /// Permanent boosts are stored as -1 instead of a count; Clear then rebuilds the list without
    /// this entry.
    /// </summary>
    private void BuyArmorPiercingBullet()
    {
        SwrveEventsController.SendEvent("booststore.ARM_PRC_BL.currency.enough.purchase_success");
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), 500, "ARM_PRC_BL", 1);  
        Global.SetBoostAmountICloude(BoostEnum.ARMOR_PIERCING_BULLET, -1);
        Clear();
        UpdateBoostAmount();
    }

    private void BuyNoReload()
    {
        SwrveEventsController.SendEvent("booststore.NO_RELOAD.currency.enough.purchase_success");
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), 300, "NO_RELOAD", 1);
        Global.SetBoostAmountICloude(BoostEnum.NO_RELOAD, -1);
        Clear();
        UpdateBoostAmount();
    }

    private void BuyInfiBullets()
    {
        SwrveEventsController.SendEvent("booststore.INFNT_BL.currency.enough.purchase_success");
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), 1000, "INFNT_BL", 1);
        Global.SetBoostAmountICloude(BoostEnum.INFINITE_BULLETS, -1);
        Clear();
        UpdateBoostAmount();
    }
}
