/*
 * Runs the armory screen shown before a mission, where the player repairs or upgrades armor, buys
 * boosts and equips them into slots, picks primary and secondary guns, and launches the mission.
 * Show refreshes the slots from PlayerPrefs, the boost counters, the armor panel and the gun
 * sprites, then slides the two book panels in; Hide slides them out. Each purchase opens a
 * popupcontroller confirmation whose callback (ArmorRepairConfirm, ArmorUpgradeConfirm,
 * BoostBought or UnlockSecondaryAction) debits VirtualCurrencyController and refreshes the upper
 * bar. The armor callbacks clear MenuController.CanPlayMission until the FillArmor coroutine has
 * raised Global.Armor to ArmorMAX. PlayMission stores the equipped slots in BoostData and loads
 * the "LoadGame" scene.
 */
using System;
using System.Collections;
using Random = UnityEngine.Random;
using UnityEngine;

/// <summary>
/// Class that implements the armory interface for the missions.
/// </summary>
public class MissionArmory : MonoBehaviour, IPane
{
    #region Members

    /// <summary>
    /// Assigned in Start, so it refers to the last instance started.
    /// </summary>
    public static MissionArmory instance;

    /// <summary>
    /// Catalog searched by GetBoost. BoostSlotUpdate also indexes it directly with stored slot
    /// values and reads the lock texture from index 9, so it needs at least ten entries.
    /// </summary>
    public Boost[] Boosts;
    /// <summary>
    /// Selected boost.
    /// </summary>
    public BoostEnum Boost = BoostEnum.INFINITE_BULLETS;

    /// <summary>
    /// Text for the boost description.
    /// </summary>
    public UnityEngine.TextMesh BoostDesc;

    /// <summary>
    /// Texture for the boost.
    /// </summary>
    public SpriteRenderer BoostPlaceHolder;
    /// <summary>
    /// Array of boost slots.
    /// </summary>
    public BoostSlot[] BoostSlots;
    /// <summary>
    /// Array of boost slots textures;
    /// </summary>
    public GameObject[] BoostSlotTextures;
    /// <summary>
    /// Array of icons.
    /// </summary>
    public GameObject[] BoostIcons;

    /// <summary>
    /// GameObject that contain black fade.
    /// </summary>
    public GameObject Fade;

    public MenuController menucontroller;

    /// <summary>
    /// Texture for the nope sing.
    /// </summary>
    public Sprite Nope;

    /// <summary>
    /// The popup controller.
    /// </summary>
    public PopupController popupcontroller;

    /// <summary>
    /// Primary weapon id.
    /// </summary>
    public int PrimaryGun;

    /// <summary>
    /// Sprite for the primary weapon.
    /// </summary>
    public SpriteRenderer PrimaryGunPlaceHolder;

    /// <summary>
    /// Name of the primary weapon.
    /// </summary>
    public TextMesh PrimaryGunName;

    /// <summary>
    /// The audio sources
    /// </summary>
    public AudioSource ShowHideAudio;

    /// <summary>
    /// Selection panel opened by ChangeGun. UpdateGun indexes its gunsInfo with the gun ID minus
    /// one, so gun 1 maps to gunsInfo[0].
    /// </summary>
    public GunSelect gunselect;
    /// <summary>
    /// Secundary weapon id
    /// </summary>
    public int SecondaryGun;

    /// <summary>
    /// Sprite for the secondary weapon.
    /// </summary>
    public SpriteRenderer SecondaryGunPlaceHolder;

    /// <summary>
    /// Name of the secondary weapon.
    /// </summary>
    public TextMesh SecondaryGunName;
    /// <summary>
    /// Shown by UpdateGun whenever no secondary gun can be displayed.
    /// </summary>
    public GameObject SecondaryGunLock;


    /// <summary>
    /// Weapon slot being changed.
    /// </summary>
    public WeaponEnum weaponFocus;

    /// <summary>
    /// The upper barcontroller.
    /// </summary>
    public UpperBarcontroller upperBarcontroller;

    /// <summary>
    /// LeftBook and RightBook are tweened onto the screen by Show and off it by Hide.
    /// </summary>
    public GameObject LeftBook;
    public GameObject RightBook;
    public GameObject PlayButton;
        
    /// <summary>
    /// Filled by BoostUpdate from Global.Medkit and Global.Grenade.
    /// </summary>
    public TextMesh Medkit;
    public TextMesh Grenade;

    /// <summary>
    /// ArmorUpdate deactivates this at armor level 10, and nothing here activates it again.
    /// </summary>
    public GameObject ArmorUpgradeButton;
    public GameObject ArmorRepairButton;

    /// <summary>
    /// Tinted grey or green by ArmorUpdate to show whether the action is available.
    /// </summary>
    public SpriteRenderer ArmorUpgradeButtonSR;
    public SpriteRenderer ArmorRepairButtonSR;

    public TextMesh ArmorDesc;

    #endregion Members

    #region Methods


    /// <summary>
    /// Does nothing when armor is already full; otherwise it prices the repair and opens either a
    /// confirm popup or a shop redirect.
    /// </summary>
    public void ArmorRepair()
    {
        if (Global.Armor != Global.ArmorMAX)
        {
            // Missing points cost 20 each, plus 50 per armor level. For example, Armor 70 of 100
            // at level 2 costs 30*20 + 2*50 = 700.
            int cost = (Global.ArmorMAX - Global.Armor) * 20 + (Global.ArmorLv * 50);

            if (VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString()) >= cost)
            {
                popupcontroller.ShowBuyItemNormalPopup(cost, ArmorRepairConfirm, null, "Are you sure you\n want to repair the armor?\n It will cost");
            }
            else
            {
                // The confirm button of this popup only opens the shop; no coins move.
                popupcontroller.ShowBuyItemNoEnoughtNormalPopup(cost, () => { popupcontroller.GoToShop(); }, null, "You don't have enough silver!");
            }

        }
    }
    /// <summary>
    /// Recomputes the price from the current Global values rather than receiving it from
    /// ArmorRepair.
    /// </summary>
    public void ArmorRepairConfirm()
    {

        // Blocks mission launch until FillArmor sets the flag back once the bar is full.
        MenuController.CanPlayMission = false;

        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), (Global.ArmorMAX - Global.Armor) * 20 + (Global.ArmorLv * 50), "ArmrRepr", 1);
        upperBarcontroller.UpdateStats();
        // Refills one point per frame so the HP label counts up.
        this.StartCoroutine(FillArmor());
    }

    /// <summary>
    /// Upgrades stop at level 10. The gold price equals the current level, so upgrading from level
    /// 3 costs 3 gold.
    /// </summary>
    public void ArmorUpgrade()
    {
        if (Global.ArmorLv >= 10)
        {
            return;
        }

        if (VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.GoldCoins.ToString()) >= Global.ArmorLv)
        {
            popupcontroller.ShowBuyItemGoldPopup(Global.ArmorLv, ArmorUpgradeConfirm, null, "Are you sure you\n want to upgrade the armor?\n It will cost");
        }
        else
        {
            popupcontroller.ShowBuyItemNoEnoughtGoldPopup(Global.ArmorLv, () => { popupcontroller.GoToShop(); }, null);
        }

    }
    /// <summary>
    /// Confirm callback for ArmorUpgrade.
    /// </summary>
    private void ArmorUpgradeConfirm()
    {
        MenuController.CanPlayMission = false;

        // Debits before the increment so the charge matches the price shown. The transaction label
        // carries the new maximum, e.g. 100 + 10 = 110.
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), Global.ArmorLv, "ArmrUpg" + (Global.ArmorMAX + 10), 1);
        Global.ArmorLv++;
        // Raising the maximum leaves Armor 10 below it, so FillArmor animates those extra points
        // in.
        Global.ArmorMAX += 10;
        SwrveEventsController.SendEvent("item.upgrade_armor.done");
        upperBarcontroller.UpdateStats();
        this.StartCoroutine(FillArmor());
    }
    /// <summary>
    /// Rebuilds the armor label and button tints. The later checks run after the level-5 branch so
    /// their results win over it.
    /// </summary>
    public void ArmorUpdate()
    {
        // Below level 5 both buttons are greyed and the label shows the unlock level instead of
        // HP.
        if (Global.Lvl < 5)
        {
            ArmorDesc.text = "Unlock at level 5.";
            ArmorRepairButtonSR.color = new Color(0.5f, 0.5f, 0.5f);
            ArmorUpgradeButtonSR.color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            ArmorDesc.text = "HP " + Global.Armor + "/" + Global.ArmorMAX;
            ArmorRepairButtonSR.color = new Color(0.45f, 0.6f, 0.01f);
            ArmorUpgradeButtonSR.color = new Color(0.45f, 0.6f, 0.01f);
        }
        if (Global.ArmorLv >= 10)
        {
            ArmorUpgradeButton.SetActive(false);
        }
        // A full bar greys the repair button even after the green tint above.
        if (Global.Armor == Global.ArmorMAX)
        {
            ArmorRepairButtonSR.color = new Color(0.5f, 0.5f, 0.5f);
        }
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
    public void Start()
    {
        // The play button stays hidden until Show turns it on.
        instance = this;
        PlayButton.SetActive(false);
    }


    /// <summary>
    /// Raises Armor one point per frame and redraws the panel. If armor is already full, the loop
    /// is skipped and missions are re-enabled at once.
    /// </summary>
    private IEnumerator FillArmor()
    {
        while (Global.Armor < Global.ArmorMAX)
        {
            Global.Armor++;
            ArmorUpdate();

            yield return null;
        }
        MenuController.CanPlayMission = true;
    }

    /// <summary>
    /// Registered as Global.BackAction by ChangeGun; clears that action and hides the gun panel.
    /// </summary>
    private void CloseChangeGun()
    {
        Global.BackAction = null;
        gunselect.gameObject.SetActive(false);
    }

    /// <summary>
    /// Confirm callback for the secondary-slot purchase: debits 25 gold, unlocks the slot in
    /// GunData and redraws the guns.
    /// </summary>
    private void UnlockSecondaryAction()
    {
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), 25, "ScryGunUnk", 1);
        GunData.SecondaryGunUnlock();
        UpdateGun();
    }

    /// <summary>
    /// Sets the boost.
    /// </summary>
    /// <param name="boost">Boost to set.</param>
    /// <param name="sprite">Sprite to set.</param>
    public void SetBoost( BoostEnum boost, Sprite sprite )
    {
        Boost = boost;
        BoostPlaceHolder.sprite = sprite;
        // The label comes from the catalog entry, so the boost must be present in Boosts.
        BoostDesc.text = GetBoost(boost).name;
    }

    /// <summary>
    /// A locked boost only shows its unlock level. A boost with a count of zero is ignored, while a
    /// negative (unlimited) count still passes the check.
    /// </summary>
    public void EquipBoost()
    {
        if (GetBoost(Boost).GetLock())
        {
            string str = "This extra item is \n unlocked at Level " + GetBoost(Boost).LvToUnlock + ".\nYour Level is now " + Global.Lvl + ".";
            popupcontroller.ShowInfoPopup(str, null);
        }
        else
        {
            if (GetBoost(Boost).GetCount() == 0)
            {
                return;
            }
            // Slots are walked from index 0 and the first match decides the result. A slot already
            // holding this boost ends the walk unchanged; a NOPE slot receives the boost's enum
            // and sprite. LOCK slots are passed over, and if no slot qualifies nothing changes.
            for (int i = 0; i < BoostSlots.Length; i++)
            {
                if (BoostSlots[i].BoostEnum == Boost)
                {
                    return;
                }
                if (BoostSlots[i].BoostEnum == BoostEnum.NOPE)
                {
                    BoostSlots[i].BoostTexture.sprite = BoostPlaceHolder.sprite;
                    BoostSlots[i].BoostEnum = Boost;
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Empties slot i in memory only; i must be a valid slot index.
    /// </summary>
    public void UnequipBoost(int i)
{
   BoostSlots[i].BoostTexture.sprite = Nope;
    BoostSlots[i].BoostEnum = BoostEnum.NOPE;
}

/// <summary>
/// Locked boosts show their unlock level. With enough gold, a confirm popup calls BoostBought;
/// otherwise a not-enough-gold popup opens.
/// </summary>
public void BuyBoost()
{
 if (GetBoost(Boost).GetLock())
        {
            string str = "This extra item is \n unlocked at Level " + GetBoost(Boost).LvToUnlock + ".\nYour Level is now " + Global.Lvl + ".";
            popupcontroller.ShowInfoPopup(str, null);
        }
        else if (GetBoost(Boost).PriceGold <= VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.GoldCoins.ToString()))
        {
            popupcontroller.ShowBuyItemGoldPopup(GetBoost(Boost).PriceGold, BoostBought, null);
        }
        else
        {
            // Each listed boost opens the shop with its own identifier, and cancelling does
            // nothing. A Boost value not listed here shows no popup.
            switch (Boost)
            {
                case BoostEnum.ARMOR_PIERCING_BULLET: popupcontroller.ShowBuyItemNoEnoughtGoldPopup(GetBoost(Boost).PriceGold, () => { popupcontroller.GoToShop("booststore.ARM_PRC_BL."); }, () => { return; }); break;
                case BoostEnum.DOUBLE_CASH: popupcontroller.ShowBuyItemNoEnoughtGoldPopup(GetBoost(Boost).PriceGold, () => { popupcontroller.GoToShop("booststore.DBLE_CASH."); }, () => { return; }); break;
                case BoostEnum.DOUBLE_EXPERIENCE: popupcontroller.ShowBuyItemNoEnoughtGoldPopup(GetBoost(Boost).PriceGold, () => { popupcontroller.GoToShop("booststore.DBLE_XP."); }, () => { return; }); break;
                case BoostEnum.DOUBLE_FATAL: popupcontroller.ShowBuyItemNoEnoughtGoldPopup(GetBoost(Boost).PriceGold, () => { popupcontroller.GoToShop("booststore.DBLE_FTAL."); }, () => { return; }); break;
                case BoostEnum.FIRE_RATE_UP: popupcontroller.ShowBuyItemNoEnoughtGoldPopup(GetBoost(Boost).PriceGold, () => { popupcontroller.GoToShop("booststore.FRE_RTE_UP."); }, () => { return; }); break;
                case BoostEnum.INFINITE_BULLETS: popupcontroller.ShowBuyItemNoEnoughtGoldPopup(GetBoost(Boost).PriceGold, () => { popupcontroller.GoToShop("booststore.INFNT_BL."); }, () => { return; }); break;
                case BoostEnum.NO_RELOAD: popupcontroller.ShowBuyItemNoEnoughtGoldPopup(GetBoost(Boost).PriceGold, () => { popupcontroller.GoToShop("booststore.NO_RELOAD."); }, () => { return; }); break;
                case BoostEnum.POWER_UP: popupcontroller.ShowBuyItemNoEnoughtGoldPopup(GetBoost(Boost).PriceGold, () => { popupcontroller.GoToShop("booststore.POWER_UP."); }, () => { return; }); break;

            }
        }
}

/// <summary>
/// Reads the selected Boost at confirm time. The three ammo boosts become unlimited; the rest gain
/// two uses. PriceGold is then debited under the enum's name, and the upper bar and counters are
/// refreshed.
/// </summary>
public void BoostBought()
{
 Boost Item = GetBoost(Boost);


        switch (Item.BoostEnum)
        {
            case BoostEnum.INFINITE_BULLETS:

                Item.BuyInfi();
                break;

            case BoostEnum.NO_RELOAD:
                Item.BuyInfi();
                break;

            case BoostEnum.ARMOR_PIERCING_BULLET:
                Item.BuyInfi();
                break;

            case BoostEnum.POWER_UP:
                Item.AddBoosts(2);
                break;

            case BoostEnum.FIRE_RATE_UP:
                Item.AddBoosts(2);
                break;

            case BoostEnum.DOUBLE_CASH:
                Item.AddBoosts(2);
                break;

            case BoostEnum.DOUBLE_EXPERIENCE:
                Item.AddBoosts(2);
                break;

            case BoostEnum.DOUBLE_FATAL:
                Item.AddBoosts(2);
                break;
        }

        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), Item.PriceGold, Boost.ToString(), 1);
        upperBarcontroller.UpdateStats();
        BoostUpdate();
}

/// <summary>
/// Routes a double click: locked boosts show an info popup, boosts with a count of zero go to
/// purchase, and any other count, including unlimited, is equipped.
/// </summary>
public void BoostDoubleClick()
{
 if (GetBoost(Boost).GetLock())
        {
            string str = "This extra item is \n unlocked at Level " + GetBoost(Boost).LvToUnlock + ".\nYour Level is now " + Global.Lvl + ".";
            popupcontroller.ShowInfoPopup(str, null);
        }
        else if (GetBoost(Boost).GetCount() == 0)
        {
            BuyBoost();
        }
        else
        {
            EquipBoost();
        }
}

/// <summary>
/// Rewrites the consumable labels and refreshes every boost's visuals.
/// </summary>
public void BoostUpdate()
{
 Grenade.text = "Grenade x" + Global.Grenade;
    Medkit.text = "Health x" + Global.Medkit;

    for (int i = 0; i < Boosts.Length; i++)
    {
        // The return values are discarded; these calls are made for their side effects of updating
        // the counter and dimming the image.
        Boosts[i].GetCount();

        Boosts[i].GetLock();
    }
}

/// <summary>
/// Each "BoostSlot"+i preference holds an index into Boosts, not an ID, with 8 as the default. For
/// example, a stored 3 in slot 2 gives it the enum and texture of Boosts[3].
/// </summary>
public void BoostSlotUpdate()
{

// Slot 0 is never locked, so a stored 9 (the lock entry) is replaced with the default 8.
if (PlayerPrefs.GetInt("BoostSlot" + 0, 9) == 9)
        {
            PlayerPrefs.SetInt("BoostSlot" + 0, 8);
        }

        for (int i = 0; i < BoostSlots.Length; i++)
{
          BoostSlots[i].BoostEnum = Boosts[PlayerPrefs.GetInt("BoostSlot" + i, 8)].BoostEnum;
          BoostSlots[i].BoostTexture.sprite = Boosts[PlayerPrefs.GetInt("BoostSlot" + i, 8)].BoostTexture;
      
            // Slots other than 0 that BoostData reports as not unlocked become LOCK and show the
            // texture of Boosts[9].
            if(!BoostData.GetBoostSlotUnlocked(i) && i != 0)
             {
              BoostSlots[i].BoostEnum = BoostEnum.LOCK;
              BoostSlots[i].BoostTexture.sprite = Boosts[9].BoostTexture;
             }
        
        }
}

/// <summary>
/// Opening the secondary panel requires the slot to be unlocked; otherwise it offers the 25-gold
/// unlock or a shop redirect. weaponFocus records which slot SetGun will fill.
/// </summary>
public void ChangeGun(WeaponEnum weapon)
{
    if(weapon == WeaponEnum.Secondary)
    {
     
        if(GunData.SecondaryGunIsUnlocked())
        {
            // The secondary path appends CloseChangeGun to the existing back action, while the
            // primary path replaces it.
            Global.BackAction += CloseChangeGun;
            weaponFocus = weapon;
            gunselect.gameObject.SetActive(true);
            gunselect.UpdateGunSelect();
        }
        else if (VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.GoldCoins.ToString()) >= 25)
        {
            popupcontroller.ShowBuyItemGoldPopup(25, UnlockSecondaryAction, () => { return; }, "Do you want buy secondary slot?");
        }
        else
        {
            popupcontroller.ShowBuyItemNoEnoughtGoldPopup(25, () => { popupcontroller.GoToShop(); }, () => { return; }, "You don't have enough gold!");
        }
    }
    else
    {
    Global.BackAction = CloseChangeGun;
    weaponFocus = weapon;
    gunselect.gameObject.SetActive(true);
    gunselect.UpdateGunSelect();
    }
}

    /// <summary>
    /// Shows the window.
    /// </summary>
    /// <returns>
    /// The window.
    /// </returns>
    public float Show()
    {
        ShowHideAudio.Play();
        Fade.SetActive(true);
        PlayButton.SetActive(true);


        // Data is refreshed before the tween so the panels slide in already up to date.
        BoostSlotUpdate();
        BoostUpdate();

        ArmorUpdate();
        
        UpdateGun();

        // Targets are adjusted per screen side by UIFloatingElement. The return value of 1 matches
        // the tween time.
        iTween.MoveTo(LeftBook, iTween.Hash("position", UIFloatingElement.AdjustPosition(new Vector3(-175, 105, 0),
        UIFloatingElement.UIFloatSide.Left,                                      UIFloatingElement.UIFloatType.Relative), "time", 1f));
        iTween.MoveTo(RightBook, iTween.Hash("position", UIFloatingElement.AdjustPosition(new Vector3(0, 0, 0), 
        UIFloatingElement.UIFloatSide.Right,                                     UIFloatingElement.UIFloatType.Relative), "time", 1f));

        return 1f;
    }

/// <summary>
/// Stores the chosen ID in the slot set by the last ChangeGun, in GunData and in the matching
/// field, then closes the panel and redraws.
/// </summary>
public void SetGun(int ID)
{
    
 switch(weaponFocus)
 {
  case WeaponEnum.Primary: GunData.SetPrimaryWeapon(ID); PrimaryGun = ID; break;
  case WeaponEnum.Secondary: GunData.SetSecondaryWeapon(ID); SecondaryGun = ID; break;
 }

gunselect.gameObject.SetActive(false);
UpdateGun();

}

/// <summary>
/// Gun IDs start at 1, and 0 or below means no gun. If no primary is set, the old primary sprite
/// and name stay on screen.
/// </summary>
private void UpdateGun()
{

if(GunData.GetPrimaryWeapon()-1 >= 0)
    {
    PrimaryGunPlaceHolder.sprite = gunselect.gunsInfo[GunData.GetPrimaryWeapon()-1].GunTexture;
    PrimaryGunName.text = GunData.GetGunName(GunData.GetPrimaryWeapon());
    }

    // The secondary is drawn only when its slot is unlocked and holds a gun; otherwise the lock
    // icon replaces it.
    if (GunData.SecondaryGunIsUnlocked() && 0 < GunData.GetSecondaryWeapon())
    {
        SecondaryGunPlaceHolder.gameObject.SetActive(true);
        SecondaryGunName.gameObject.SetActive(true);
        SecondaryGunPlaceHolder.sprite = gunselect.gunsInfo[GunData.GetSecondaryWeapon()-1].GunTexture;
        SecondaryGunName.text = GunData.GetGunName(GunData.GetSecondaryWeapon());
        SecondaryGunLock.SetActive(false);
    }
    else
    {
       SecondaryGunPlaceHolder.gameObject.SetActive(false);
        SecondaryGunName.gameObject.SetActive(false);
        SecondaryGunLock.SetActive(true);

    }
}

/// <summary>
/// Hides the window.
/// </summary>
/// <returns>
/// The window.
/// </returns>
public float Hide()
{
   ShowHideAudio.Play();
        Fade.SetActive(false);
        PlayButton.SetActive(false);
        // Moves both books 1000 units outward on their sides so they leave the screen within the
        // one-second tween.
        iTween.MoveTo(LeftBook, iTween.Hash("position", UIFloatingElement.AdjustPosition(new Vector3(-1000, 105, 0), UIFloatingElement.UIFloatSide.Left, UIFloatingElement.UIFloatType.Relative), "time", 1f));

        iTween.MoveTo(RightBook, iTween.Hash("position", UIFloatingElement.AdjustPosition(new Vector3(1000, 0, 0), UIFloatingElement.UIFloatSide.Right, UIFloatingElement.UIFloatType.Relative), "time", 1f));

        return 1f;
}

    /// <summary>
    /// Plays the mission.
    /// </summary>
public void PlayMission()
    {
          
        // At least one gun slot must hold an ID above zero; otherwise the player is sent to the
        // primary gun panel.
        if (GunData.GetPrimaryWeapon() <= 0 && GunData.GetSecondaryWeapon() <= 0)
        {
            popupcontroller.ShowInfoPopup("YOU NEED GUN!", null);
            ChangeGun(WeaponEnum.Primary);

            return;
        }
        else
        {
   
            // Every slot is recorded by index, including NOPE and LOCK entries.
            for (int i = 0; i < BoostSlots.Length; i++)
            {
                BoostData.SetBoostEquiped(BoostSlots[i].BoostEnum, i);
                if (BoostSlots[i].BoostEnum == BoostEnum.INFINITE_BULLETS)
                {
                    // Equipping any of the three ammo boosts marks a matching achievement as fully
                    // progressed.
                    AchievementData.SetAchievementCompleteProgress(33, 100);
                }
                if (BoostSlots[i].BoostEnum == BoostEnum.NO_RELOAD)
                {
                    AchievementData.SetAchievementCompleteProgress(31, 100);
                }
                if (BoostSlots[i].BoostEnum == BoostEnum.ARMOR_PIERCING_BULLET)
                {
                    AchievementData.SetAchievementCompleteProgress(32, 100);
                }
            }
           
            // Switches to the "LoadGame" scene with the boosts already saved.
            Application.LoadLevel("LoadGame");
        }
    }

    #endregion Methods

/// <summary>
/// Linear search returning the first entry with a matching enum, or null. Most callers dereference
/// the result immediately.
/// </summary>
public Boost GetBoost(BoostEnum boost)
{ 
 for (int i = 0; i < Boosts.Length ; i++)
    {
        if (Boosts[i].BoostEnum == boost)
        {
            return Boosts[i];
        }
    }
    return null;
}




}
/// <summary>
/// Serializable so the catalog can be set up as plain data in the Boosts array.
/// </summary>
[Serializable]
public class Boost 
{ 
/// <summary>
/// Shown as the description by SetBoost.
/// </summary>
public string name; 
/// <summary>
/// Used only for the "BoostLock" preference key written by Unlock.
/// </summary>
public int ID;

public BoostEnum BoostEnum;

public Sprite BoostTexture;

/// <summary>
/// Holds a TextMesh for the owned count and is toggled by GetCount.
/// </summary>
public GameObject Count;
/// <summary>
/// Dimmed by GetLock while the boost is still level-locked.
/// </summary>
public GameObject Image;

public int PriceGold;

public int LvToUnlock;

    /// <summary>
    /// Saves the "BoostLock"+ID flag, then redraws the lock state.
    /// </summary>
    public void Unlock()
    {
        PlayerPrefs.SetInt("BoostLock"+ID, 1);
        GetLock();
    }
    /// <summary>
    /// Adds to the stock kept in Global for this boost.
    /// </summary>
    public void AddBoosts(int count)
    {
        Global.AddBoostAmount(BoostEnum, count);
    }

    /// <summary>
    /// Stores -1 in the ICloude amount, which GetCount treats as unlimited.
    /// </summary>
    public void BuyInfi()
    {
        Global.SetBoostAmountICloude(BoostEnum, -1);
    }

    /// <summary>
    /// The lock depends only on LvToUnlock against Global.Lvl. For example, LvToUnlock 7 at level 5
    /// is locked and drawn at half alpha. Without an Image the boost always counts as unlocked.
    /// </summary>
    public bool GetLock()
    {
        if (Image != null)
        {
            if (LvToUnlock > Global.Lvl)
            {
                Image.renderer.material.SetColor("_Color",new Color(1, 1, 1,0.5f));
                return true;
            }
            Image.renderer.material.SetColor("_Color", new Color(1, 1, 1, 1));
            return false;
        }
        return false;
    }

    /// <summary>
    /// The three ammo boosts read the ICloude amount; all others read the regular amount.
    /// </summary>
    public int GetCount()
    {
        int amount;
     
        if (BoostEnum == BoostEnum.ARMOR_PIERCING_BULLET || BoostEnum == BoostEnum.INFINITE_BULLETS || BoostEnum == BoostEnum.NO_RELOAD)
            amount = Global.GetBoostAmountICloude(BoostEnum);
        else
            amount = Global.GetBoostAmount(BoostEnum);

        // A count of zero hides the counter. A negative count shows it without changing its text.
        // A positive count shows, for example, "x3".
        if (Count != null)
        {
            if (amount == 0)
            {
                Count.SetActive(false);
            }
            else if (amount <= -1)
            {
                Count.SetActive(true);
            }
            else if (amount > 0)
            {
                Count.SetActive(true);
                Count.GetComponent<TextMesh>().text = "x" + amount;
            }
        }
        return amount;
    }
}

/// <summary>
/// Serializable slot holding the equipped enum (NOPE when empty, LOCK when locked) and the renderer
/// that shows its sprite.
/// </summary>
[Serializable]
public class BoostSlot
{
public BoostEnum BoostEnum;
public SpriteRenderer BoostTexture;


}
