/*
 * Runs the in-game shop screen and the in-app purchase flow through Unibill. Static InitUnibill
 * attaches the purchase callbacks and registers consumable products from PurchaseData and
 * non-consumable ones from SpecialPurchaseData. If the biller reports a critical error, it retries
 * once with a backup catalogue built from PurchaseData alone. On each completed purchase the
 * first-purchase bonus handler runs first, then onPurchaseComplete credits the weapon or currency
 * and sends analytics. The instance side implements IPane: Show slides the book panels in (or the
 * bonus panel first) and opens the bank tab, SwitchMenu and ShopUpdate move between the bank,
 * boost and item tabs, and Hide slides everything out.
 */
using UnityEngine;
using Unibill;
using Prime31;
using System.Collections.Generic;



public class ShopController : MonoBehaviour, IPane
{
    /// <summary>
    /// Set by InitUnibillBackup; it stops onBillerReady from retrying when the backup also fails
    /// critically.
    /// </summary>
    public static bool BackupShop;

    public MenuController menuController;

    public GameObject LeftBook;
    public GameObject RightBook;

    public ShopEnum Shopenum;
    public GameObject ItemIco;
    public GameObject BoostIco;
    public GameObject BankIco;

    public GameObject ItemsMenu;
    public GameObject BoostMenu;
    public GameObject BankMenu;

    public BankItemsController bankItemsController;

    public GameObject Fade;

    public GameObject FirstPurchaseBonus;
    /// <summary>
    /// Once the bonus panel has been shown by this instance, later Show calls skip it; nothing here
    /// resets the flag.
    /// </summary>
    private bool FirstPurchaseBonusShow=false;	
	/// <summary>
	/// Request flag set outside this class's Show; Show consumes it by setting it false when it
	/// displays the bonus panel.
	/// </summary>
	public static bool ShowFPB=false;
  
    public AudioSource ShowHideSound;

    /// <summary>
    /// Analytics prefix for the next purchase outcome. It is concatenated with no separator, so a
    /// prefix P yields P + "currency.not_enough.buy.purchase_done". It is cleared after a success
    /// or failure and by Hide.
    /// </summary>
    public static string Msg;

    public BoostItemController boostItemController;
    public ShopItemController shopItemController;

    public static ShopController instance = null;

    /// <summary>
    /// Set in Start rather than Awake; the static purchase callbacks reach the UI through this
    /// reference.
    /// </summary>
    private void Start()
    {
        instance = this;
    }

    /// <summary>
    /// Delegates added with += run in the order they were added, so FirstPurchaseBonusReward runs
    /// before onPurchaseComplete credits the bought currency.
    /// </summary>
    public static void InitUnibill()
    {
        Unibiller.onPurchaseComplete += FirstPurchaseBonusReward;
        Unibiller.onPurchaseComplete += onPurchaseComplete;
        Unibiller.onBillerReady += onBillerReady;
        Unibiller.onPurchaseFailed += onPurchaseFailed;
        Unibiller.onPurchaseDeferred += onPurchaseDeferred;

        var items = new List<ProductDefinition>();

        // Index 0 is skipped, and entries with an empty IAP ID are not registered. Regular packs
        // are consumable, so they can be bought repeatedly.
        for (int i = 1; i < PurchaseData.GetCount(); i++)
        {
            if (PurchaseData.GetIAPID(i) != string.Empty)
            {
                ProductDefinition itemPurchaseData = new ProductDefinition(PurchaseData.GetIAPID(i), PurchaseType.Consumable);
                items.Add(itemPurchaseData);
            }
        }

        // Special offers also start at index 1 and are registered as non-consumable.
        for (int i = 1; i < SpecialPurchaseData.GetCount(); i++)
        {
            if (SpecialPurchaseData.GetIAPID(i) != string.Empty)
            {
                ProductDefinition itemSpecialPurchaseData = new ProductDefinition(SpecialPurchaseData.GetIAPID(i), PurchaseType.NonConsumable);
                items.Add(itemSpecialPurchaseData);
            }
        }

        Unibiller.Initialise(items);
    }
    /// <summary>
    /// Registers only regular packs. The handlers that InitUnibill attached to the static events
    /// stay attached and are reused. PurchaseData.Initialize(true) runs before the loop, so the
    /// count and IDs are read after it.
    /// </summary>
    public static void InitUnibillBackup()
    {
        BackupShop = true;

        PurchaseData.Initialize(true);
        var items = new List<ProductDefinition>();

        for (int i = 1; i < PurchaseData.GetCount(); i++)
        {
            if (PurchaseData.GetIAPID(i) != string.Empty)
            {
                ProductDefinition itemPurchaseData = new ProductDefinition(PurchaseData.GetIAPID(i), PurchaseType.Consumable);
                items.Add(itemPurchaseData);
            }
        }

        Unibiller.Initialise(items);

    }

    /// <summary>
    /// The success states need no action. On CRITICAL_ERROR the backup catalogue is tried once; if
    /// BackupShop is already true, a second critical error is ignored.
    /// </summary>
    private static void onBillerReady(UnibillState state) {
		switch(state) {
		case UnibillState.SUCCESS:
			break;
		case UnibillState.SUCCESS_WITH_ERRORS:
			break;
            case UnibillState.CRITICAL_ERROR:
                {
                    if (!BackupShop)
                    {
                        InitUnibillBackup();
                    }
                    break;
                }
		}
	}


	/// <summary>
	/// Sends the shortfall outcome event first if Msg is set and then clears it. The cancel event
	/// is named after PurchaseData's internal ID for the failed product.
	/// </summary>
	private static void onPurchaseFailed (PurchaseFailedEvent purchaseFailedEvent) 
	{ 
           if(!string.IsNullOrEmpty(Msg))
           {
               SwrveEventsController.SendEvent(Msg + "currency.not_enough.buy.purchase_not_done");
               Msg = string.Empty;
           }
           SwrveEventsController.SendEvent("bankstore." + PurchaseData.GetIDByIAPID(purchaseFailedEvent.PurchasedItem.Id) + ".purchase_cancelled");
		
    }

    /// <summary>
    /// The event name embeds the product ID, and the current user attributes are attached to it.
    /// </summary>
    private static void onPurchaseDeferred(PurchasableItem purchasableItem)
    {
        SwrveEventsController.SendEvent("Unibiller.onPurchaseDeferred." + purchasableItem.Id.ToString(), SwrveUserAttributesManager.UserAtributes());
    }

	/// <summary>
	/// Every completed purchase increments Global.PurchaseCounter and sets Global.NoAds, whatever
	/// the product.
	/// </summary>
	private static void onPurchaseComplete (PurchasableItem purchasableItem)
	{
        Global.PurchaseCounter++;
        Global.NoAds = true;

        // Any lookup result other than the literal "ID" marks a weapon offer. The ID is parsed as
        // an int; a failed parse or 0 grants nothing, but the analytics below still run.
        if (SpecialPurchaseData.GetWeaponIDByIAPID(purchasableItem.Id) != "ID")
        {
            int weaponid = 0;
            
            int.TryParse(SpecialPurchaseData.GetWeaponIDByIAPID(purchasableItem.Id), out weaponid);

            if (weaponid != 0)
            {
                GunData.GunBuy(weaponid);
                WeaponController.instance.UpdateStats();
                SwrveUserAttributesManager.WeaponUpdate();
            }
        }
        // Regular packs credit gold and then silver using the amounts PurchaseData gives for the
        // internal ID, refresh the top bar if one exists, log the USD price through
        // FacebookAndroid and send the success event. Any other product is reported as a
        // weapon-offer success using the weapon ID string.
        if (PurchaseData.NormalPurchaseSKU(purchasableItem.Id))
        {
            int Gold = PurchaseData.GetRealGold(PurchaseData.GetIDByIAPID(purchasableItem.Id));

            VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), Gold);

            int Silver = PurchaseData.GetRealSilver(PurchaseData.GetIDByIAPID(purchasableItem.Id));
            VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), Silver);

            if (UpperBarcontroller.instance != null)
            {
                UpperBarcontroller.instance.UpdateStats();
            }

            FacebookAndroid.logPurchaseEvent(PurchaseData.GetRealPriceInUSD(PurchaseData.GetIDByIAPID(purchasableItem.Id)), "USD", null);

            SwrveEventsController.SendEvent("bankstore." + PurchaseData.GetIDByIAPID(purchasableItem.Id) + ".purchase_success");
        }
        else
        {
            SwrveEventsController.SendEvent("weaponspecialoffer." + SpecialPurchaseData.GetWeaponIDByIAPID(purchasableItem.Id) + ".purchase_success");
        }


        // Clearing Msg here makes the prefix apply to only one purchase outcome.
        if (!string.IsNullOrEmpty(Msg))
        {
            SwrveEventsController.SendEvent(Msg + "currency.not_enough.buy.purchase_done");
            Msg = string.Empty;
        }

    }

    /// <summary>
    /// Maps a value to a fixed tier by checking inclusive upper bounds in ascending order and
    /// reports that tier to AdWordsPlugin and RemarketingManager. For example, 9.99 exceeds 8.50
    /// but not 11.50, so it reports "10.00"; exactly 2.00 reports "1.00", and anything above 95
    /// reports "100.00".
    /// </summary>
    private static void ReportAdWordsConversion(float purchaseValue)
    {
        if (purchaseValue <= 2.00f)
        {   //each purchase
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_1", "1.00", true);
            RemarketingManager.SendPurchaseEvent("1.00");
        }
        else if (purchaseValue <= 4.00f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_3", "3.00", true);
            RemarketingManager.SendPurchaseEvent("3.00");
        }
        else if (purchaseValue <= 6.00f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_5", "5.00", true);
            RemarketingManager.SendPurchaseEvent("5.00");
        }
        else if (purchaseValue <= 8.50f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_7", "7.00", true);
            RemarketingManager.SendPurchaseEvent("7.00");
        }
        else if (purchaseValue <= 11.50f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_10", "10.00", true);
            RemarketingManager.SendPurchaseEvent("10.00");
        }
        else if (purchaseValue <= 15.0f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_13", "13.00", true);
            RemarketingManager.SendPurchaseEvent("13.00");
        }
        else if (purchaseValue <= 18.50f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_17", "17.00", true);
            RemarketingManager.SendPurchaseEvent("17.00");
        }
        else if (purchaseValue <= 22.50f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_20", "20.00", true);
            RemarketingManager.SendPurchaseEvent("20.00");
        }
        else if (purchaseValue <= 27.50f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_25", "25.00", true);
            RemarketingManager.SendPurchaseEvent("25.00");
        }
        else if (purchaseValue <= 32.50f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_30", "30.00", true);
            RemarketingManager.SendPurchaseEvent("30.00");
        }
        else if (purchaseValue <= 37.50f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_35", "35.00", true);
            RemarketingManager.SendPurchaseEvent("35.00");
        }
        else if (purchaseValue <= 42.50f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_40", "40.00", true);
            RemarketingManager.SendPurchaseEvent("40.00");
        }
        else if (purchaseValue <= 47.50f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_45", "45.00", true);
            RemarketingManager.SendPurchaseEvent("45.00");
        }
        else if (purchaseValue <= 55f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_50", "50.00", true);
            RemarketingManager.SendPurchaseEvent("50.00");
        }
        else if (purchaseValue <= 65f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_60", "60.00", true);
            RemarketingManager.SendPurchaseEvent("60.00");
        }
        else if (purchaseValue <= 75f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_70", "70.00", true);
            RemarketingManager.SendPurchaseEvent("70.00");
        }
        else if (purchaseValue <= 85f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_80", "80.00", true);
            RemarketingManager.SendPurchaseEvent("80.00");
        }
        else if (purchaseValue <= 95f)
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_90", "90.00", true);
            RemarketingManager.SendPurchaseEvent("90.00");
        }
        else
        {
            AdWordsPlugin.ReportConversion("YOUR_CONVERSION_ID", "YOUR_CONVERSION_LABEL_100", "100.00", true);
            RemarketingManager.SendPurchaseEvent("100.00");
        }
        
    }

    /// <summary>
    /// Grants the one-time bonus only when it has not been rewarded yet and the ResourceManager
    /// flag is on; the rewarded flag is set before the grants. Amounts are read from
    /// SwrveABTestController under "FIRSTPURCHASEBONUS", and each call is given a literal: 3 for
    /// each boost, 5 grenades, 5 medkits, 10000 normal coins and 50 gold coins.
    /// </summary>
    private static void FirstPurchaseBonusReward(PurchasableItem purchasableItem)
    {
        if(!Global.FirstPurchaseBonusRewarded)
        {
            if(ResourceManager.instance.first_purchase_bonus)
            {
				Global.FirstPurchaseBonusRewarded = true;
                Global.AddBoostAmount(BoostEnum.DOUBLE_FATAL,SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS","DOUBLE_FATAL",3));
                Global.AddBoostAmount(BoostEnum.FIRE_RATE_UP,SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS","FIRE_RATE_UP",3));
                Global.AddBoostAmount(BoostEnum.POWER_UP, SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "POWER_UP", 3));
                Global.AddBoostAmount(BoostEnum.DOUBLE_CASH, SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "DOUBLE_CASH", 3));
                Global.AddBoostAmount(BoostEnum.DOUBLE_EXPERIENCE, SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "DOUBLE_EXPERIENCE", 3));
                Global.Grenade += SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "GRENADE", 5);
                Global.Medkit += SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "MEDKIT", 5);
                VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "SOFT", 10000));
                VirtualCurrencyController.CreditVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "HARD", 50));
			}
		}

        // This UI refresh runs on every purchase, bonus or not. Because this handler runs first,
        // it happens before onPurchaseComplete credits the purchase.
        if (instance.menuController != null)
        {
            instance.menuController.upperBarcontroller.UpdateStats();
        }

        if (instance.boostItemController != null)
        {
            instance.boostItemController.UpdateBoostAmount();
        }

        if (instance.shopItemController != null)
        {
            instance.shopItemController.UpdateAmount();
        }
    }

    /// <summary>
    /// Stores the tab and redraws; ShopUpdate reads only the stored Shopenum.
    /// </summary>
    public void SwitchMenu(ShopEnum shopenum)
    {
        Shopenum = shopenum;
        ShopUpdate(); 
    }

    /// <summary>
    /// Hides all three menus and then shows the chosen one. Its icon scales to 1.15 over 1 s and
    /// fades to full alpha over 0.5 s, while the other two return to scale 1 and alpha 0.5. Only
    /// the bank tab also calls bankItemsController.Show, and any other enum value leaves every menu
    /// hidden.
    /// </summary>
    public void ShopUpdate()
    {
        OffAllMenu();
        switch(Shopenum)
        {
			case ShopEnum.BANK:
                SwrveEventsController.SendEvent("bankstore.view");
				BankMenu.SetActive(true);
				iTween.ScaleTo (BankIco, iTween.Hash ("scale", Vector3.one * 1.15f, "time" ,1f));
				iTween.ScaleTo (BoostIco, iTween.Hash ("scale", Vector3.one, "time" ,1f));
				iTween.ScaleTo (ItemIco, iTween.Hash ("scale", Vector3.one, "time" ,1f));
				iTween.FadeTo (BankIco, iTween.Hash ("alpha", 1.0f, "time" ,0.5f));
				iTween.FadeTo (BoostIco, iTween.Hash ("alpha", 0.5f, "time" ,0.5f));
				iTween.FadeTo (ItemIco, iTween.Hash ("alpha", 0.5f, "time" ,0.5f));
				
				bankItemsController.Show ();
				break;
			case ShopEnum.BOOSTS:
                SwrveEventsController.SendEvent("booststore.view");
				BoostMenu.SetActive(true);
				iTween.ScaleTo (BankIco, iTween.Hash ("scale", Vector3.one, "time" ,1f));
				iTween.ScaleTo (BoostIco, iTween.Hash ("scale", Vector3.one * 1.15f, "time" ,1f));
				iTween.ScaleTo (ItemIco, iTween.Hash ("scale", Vector3.one, "time" ,1f));
				iTween.FadeTo (BankIco, iTween.Hash ("alpha", 0.5f, "time" ,0.5f));
				iTween.FadeTo (BoostIco, iTween.Hash ("alpha", 1.0f, "time" ,0.5f));
				iTween.FadeTo (ItemIco, iTween.Hash ("alpha", 0.5f, "time" ,0.5f));
				break;
			case ShopEnum.ITEMS:
                SwrveEventsController.SendEvent("itemsstore.view");
				ItemsMenu.SetActive(true);
				iTween.ScaleTo (BankIco, iTween.Hash ("scale", Vector3.one, "time" ,1f));
				iTween.ScaleTo (BoostIco, iTween.Hash ("scale", Vector3.one, "time" ,1f));
				iTween.ScaleTo (ItemIco, iTween.Hash ("scale", Vector3.one * 1.15f, "time" ,1f));
				iTween.FadeTo (BankIco, iTween.Hash ("alpha", 0.5f, "time" ,0.5f));
				iTween.FadeTo (BoostIco, iTween.Hash ("alpha", 0.5f, "time" ,0.5f));
				iTween.FadeTo (ItemIco, iTween.Hash ("alpha", 1.0f, "time" ,0.5f));
				break;
        }
    }

    private void OffAllMenu()
    {
        
        ItemsMenu.SetActive(false);
        BoostMenu.SetActive(false);
        BankMenu.SetActive(false);
    }

    /// <summary>
    /// When a bonus panel is pending (ShowFPB set, not yet shown by this instance, not yet
    /// rewarded, feature on), slides it to the origin instead of the books. Back then slides it
    /// down to y -790 and calls Show again; by then ShowFPB is false and the shown flag is set, so
    /// the second call slides the books in. Both paths open the bank tab and enable Fade, and every
    /// call returns 1.
    /// </summary>
    public float Show()
    {
		if(ShowFPB && !FirstPurchaseBonusShow && !Global.FirstPurchaseBonusRewarded && ResourceManager.instance.first_purchase_bonus)
		{
                ShowHideSound.Play();
				ShowFPB = false;
                FirstPurchaseBonusShow = true;

                Global.BackAction = () =>
                {
                    iTween.MoveTo(FirstPurchaseBonus, iTween.Hash("position", new Vector3(0f, -790f, 0f), "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic));
                    Show();
                };
                iTween.MoveTo(FirstPurchaseBonus, iTween.Hash("position", new Vector3(0f, 0f, 0f), "time", 0.8f, "easetype", iTween.EaseType.easeOutCubic));
                
                
		}
        else
        {
			ShowHideSound.Play();
            // UIFloatingElement adjusts the targets for the left and right screen edges: x -280
            // for the left book and 0 for the right.
            iTween.MoveTo(LeftBook, iTween.Hash("position", UIFloatingElement.AdjustPosition(new Vector3(-280f, 0f, 0f), UIFloatingElement.UIFloatSide.Left, UIFloatingElement.UIFloatType.Relative), "time", 0.8f, "easetype", iTween.EaseType.easeOutCubic));
            iTween.MoveTo(RightBook, iTween.Hash("position", UIFloatingElement.AdjustPosition(new Vector3(0f, 0f, 0f), UIFloatingElement.UIFloatSide.Right, UIFloatingElement.UIFloatType.Relative), "time", 0.8f, "easetype", iTween.EaseType.easeOutCubic));

        }
		SwitchMenu (ShopEnum.BANK);
        Fade.SetActive(true);

        return 1f;
    }

    /// <summary>
    /// Sends the exit event for each active tab and clears Msg so a pending shortfall prefix does
    /// not carry over. It then moves the books to x -520 and 800 using the same edge adjustment
    /// that Show uses.
    /// </summary>
    public float Hide()
    {
        if (BankMenu.activeSelf)
        {
            SwrveEventsController.SendEvent("bankstore.exit");
        }
        if (ItemsMenu.activeSelf)
        {
            SwrveEventsController.SendEvent("itemsstore.exit");
        }
        if (BoostMenu.activeSelf)
        {
            SwrveEventsController.SendEvent("booststore.exit");
        }

        Msg = string.Empty;
		ShowHideSound.Play();
        Fade.SetActive(false);
        iTween.MoveTo(LeftBook, iTween.Hash("position",UIFloatingElement.AdjustPosition(new Vector3(-520f, 0f, 0f),UIFloatingElement.UIFloatSide.Left,UIFloatingElement.UIFloatType.Relative), "time", 0.8f, "easetype", iTween.EaseType.easeOutCubic));
        iTween.MoveTo(RightBook, iTween.Hash("position", UIFloatingElement.AdjustPosition(new Vector3(800f, 0f, 0f), UIFloatingElement.UIFloatSide.Right, UIFloatingElement.UIFloatType.Relative), "time", 0.8f, "easetype", iTween.EaseType.easeOutCubic));
        SwrveEventsController.SendEvent("navigation.mapview");

        return 1f;
    }
}
