/*
 * Charges Gold for each paid spin of a wheel and shows the price.
 */
using UnityEngine;

public class SpinButton : MonoBehaviour, IClickable {

    public DrumController drumController;
    public UpperBarcontroller upperBarcontroller;
    public PopupController popupController;

    public int Gold;
    public TextMesh Price;

    void Start()
    {
        Price.text = "Spin cost: " + Gold.ToString();
    }

    public float Clicked()
    {
        // While spinBlocked is set, nothing is charged or spun. With too little gold, a popup
        // offers the shop instead. Returns 5 in every case.
        if (VirtualCurrencyController.VirtualCurrencyBalance("GoldCoins") >= Gold)
        {
            if (!drumController.spinBlocked)
            {
                VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.GoldCoins.ToString(), Gold, "DrumSpin", 1);
                drumController.Spin();
                upperBarcontroller.UpdateStats();
            }
        }
        else
        {
            popupController.ShowBuyItemNoEnoughtGoldPopup(Gold, () => { popupController.GoToShop(string.Empty); }, null);
        }
        return 5f;
    }
}
