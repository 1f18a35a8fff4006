/*
 * Shop button for a single in-app purchase. Start resolves the item's id, either from the local
 * value when the backup shop is active or from a remote attribute keyed by IAPKey with the local
 * value as default. It fills the gold and silver labels from PurchaseData and looks up the
 * matching store item. Update keeps the price label in step with the store's localized price.
 * Clicked starts a purchase and subscribes to the purchase events, and both result handlers
 * unsubscribe again.
 */
using UnityEngine;

public class SinglePurchaseItem : MonoBehaviour, IClickable {

    public string ID;
    public string IAPKey;
    public string IAPValue;

    public TextMesh Price;
    public TextMesh Gold;
    public TextMesh Silver;

    PurchasableItem item = null;

    void Start()
    {
        if (ShopController.BackupShop)
        {
            // Backup shop bypasses the remote lookup and uses the serialized value directly.
            ID = IAPValue;
        }
        else
        {
            ID = SwrveABTestController.GetResourceAttribute("IAPS", IAPKey, IAPValue);
        }

        // Either label may be unassigned; a null label is skipped.
        if (Gold != null)
        {
            Gold.text = PurchaseData.GetRealGold(ID).ToString();
        }
        if (Silver != null)
        {
            Silver.text = PurchaseData.GetRealSilver(ID).ToString();
        }

        if (ID != string.Empty)
        {
            for (int i = 0; i < Unibiller.AllPurchasableItems.Length; i++)
            {
                if (Unibiller.AllPurchasableItems[i].Id == PurchaseData.GetIAPID(ID))
                {
                    item = Unibiller.AllPurchasableItems[i];
                }
            }
        }
        if (ID != string.Empty)
        {
            // Runs after the loop, so the item found by id lookup replaces whatever the loop
            // picked.
            item = Unibiller.GetPurchasableItemById(PurchaseData.GetIAPID(ID));
        }
    }

    void Update()
    {
        // Writes only when the store string is non-null and differs, so the label shows its
        // initial text until a price is available.
        if (item != null && item.localizedPriceString != null && Price.text != item.localizedPriceString)
        {
            Price.text = item.localizedPriceString;
        }
    }

    public float Clicked()
    {
        if (ID != string.Empty)
        {
            for (int i = 0; i < Unibiller.AllPurchasableItems.Length; i++)
            {
                if (Unibiller.AllPurchasableItems[i].Id == PurchaseData.GetIAPID(ID))
                {
                    // Handlers are attached only when a matching store item exists, just before
                    // the purchase begins.
                    Unibiller.onPurchaseComplete += onPurchaseComplete;
                    Unibiller.onPurchaseFailed += onPurchaseFailed;
                    Unibiller.initiatePurchase(Unibiller.AllPurchasableItems[i], "");

                    return 0f;
                }
            }
        }
        return 0f;
    }

    private void onPurchaseComplete(PurchasableItem purchasableItem)
    {
        // Maps the store product id back to the game's id before the switch.
        string ID = PurchaseData.GetIDByIAPID(purchasableItem.Id);

        switch (ID)
        {
            case "MEGADOUBLEPACK":
                {
                    break;
                }
            case "GIGADOUBLEPACK":
                {
                    break;
                }
            case "SUPERDOUBLEPACK":
                {
                    break;
                }
        }
        
      
        // Unsubscribing after either result keeps later purchases from calling this button's
        // handlers.
        Unibiller.onPurchaseComplete -= this.onPurchaseComplete;
        Unibiller.onPurchaseFailed -= this.onPurchaseFailed;
    }

    private void onPurchaseFailed(Unibill.PurchaseFailedEvent purchaseFailedEvent)
    {
        Unibiller.onPurchaseComplete -= this.onPurchaseComplete;
        Unibiller.onPurchaseFailed -= this.onPurchaseFailed;
    }
}
