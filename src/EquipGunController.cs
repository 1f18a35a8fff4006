/*
 * Shows the primary and secondary weapon slots and equips the focused weapon into either one.
 * UpdateView syncs both sprites and the secondary-slot lock with GunData. PrimaryGun and
 * SecondaryGun store WeaponController.IDFocus and refresh the view; 0.5 s later X refreshes weapon
 * stats and hides the panel. UnlockSecondary sells the secondary slot for 25 gold through a
 * confirmation popup.
 */
using UnityEngine;

public class EquipGunController : MonoBehaviour {

    public WeaponController weaponController;
    public PopupController popupController;

    public GameObject WeaponSecondary;
    public GameObject SecondaryUnlock;

    public SpriteRenderer PrimaryGunPlaceHolder;
    public SpriteRenderer SecondaryGunPlaceHolder;

    void Start()
    {
        Init();
    }

    void Init()
    {
        UpdateView();
    }

    public void UpdateView()
    {
        // Weapon ids are 1-based: id n uses WeaponsTexture[n-1], and an id of 0 or below hides the
        // placeholder.
        if (GunData.GetPrimaryWeapon() - 1 >= 0)
        {
            PrimaryGunPlaceHolder.gameObject.SetActive(true);
            PrimaryGunPlaceHolder.sprite = weaponController.gunSwipe.WeaponsTexture[GunData.GetPrimaryWeapon() - 1];
        }
        else
        {
            PrimaryGunPlaceHolder.gameObject.SetActive(false);
        }

        if (GunData.GetSecondaryWeapon() - 1 >= 0)
        {
            SecondaryGunPlaceHolder.gameObject.SetActive(true);
            SecondaryGunPlaceHolder.sprite = weaponController.gunSwipe.WeaponsTexture[GunData.GetSecondaryWeapon() - 1];
        }
        else
        {
            SecondaryGunPlaceHolder.gameObject.SetActive(false);
        }

        if (GunData.SecondaryGunIsUnlocked())
        {
            SecondaryUnlock.SetActive(false);
            WeaponSecondary.SetActive(true);
        }
        else
        {
            SecondaryUnlock.SetActive(true);
            WeaponSecondary.SetActive(false);
        }
    }

    public void PrimaryGun()
    {
        if (MenuController.IsTutorial)
        {
            // During the tutorial, equipping a primary weapon moves the tutorial to page 10.
            MenuController.TutorialPage = 10;
        }

        GunData.SetPrimaryWeapon(WeaponController.IDFocus);
        UpdateView();
        Invoke("X", 0.5f);
    }

    public void SecondaryGun()
    {
        GunData.SetSecondaryWeapon(WeaponController.IDFocus);
        UpdateView();
        Invoke("X", 0.5f);
    }

    public void X()
    {
        weaponController.UpdateStats();
        gameObject.SetActive(false);
    }

    public void UnlockSecondary()
    {
        // The balance is checked here, but the 25 gold is debited only in UnlockSecondaryAction,
        // when the popup's confirm callback runs it.
        if (VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins") >= 25)
        {
            popupController.ShowBuyItemGoldPopup(25, UnlockSecondaryAction, () => { }, "Do you want buy secondary slot?");
        }
        else
        {
            // Short on gold, the popup offers a trip to the shop; its cancel callback does
            // nothing.
            popupController.ShowBuyItemNoEnoughtGoldPopup(25, () => { popupController.GoToShop(string.Empty); }, () => { }, "You don't have enough gold!");
        }
    }

    private void UnlockSecondaryAction()
    {
        VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), 25, "SecondaryGunUnlock", 1);
        GunData.SecondaryGunUnlock();
        UpdateView();
    }
}
