/*
 * Shows the first-purchase bonus panel. On Start, each label gets "x" plus an amount read from the
 * FIRSTPURCHASEBONUS A/B test resource, with a default passed per key: 3 for each boost, 50 for
 * HARD, 10000 for SOFT and 5 each for GRENADE and MEDKIT. Clicking the panel opens the shop and
 * slides the panel to (0, -790, 0) over 0.6 s with a cubic ease-out.
 */
using UnityEngine;

public class ShopFirstPurchaseBonus : MonoBehaviour, IClickable
{
    public TextMesh DOUBLE_CASH;
    public TextMesh DOUBLE_EXPERIENCE;
    public TextMesh DOUBLE_FATAL;
    public TextMesh FIRE_RATE_UP;
    public TextMesh POWER_UP;
    public TextMesh GoldCoins;
    public TextMesh SilverCoins;
    public TextMesh Grenade;
    public TextMesh Medkit;
    public ShopController shopController;

    public float Clicked()
    {
        shopController.Show();
        // The slide starts alongside shopController.Show, moving this panel down toward y=-790.
        iTween.MoveTo(gameObject, iTween.Hash("position", new Vector3(0, -790, 0), "time", 0.6f, "easetype", iTween.EaseType.easeOutCubic));
        return 0;
    }

    void Start()
    {
        DOUBLE_CASH.text = "x" + SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "DOUBLE_CASH", 3);
        DOUBLE_EXPERIENCE.text = "x" + SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "DOUBLE_EXPERIENCE", 3);
        DOUBLE_FATAL.text = "x" + SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "DOUBLE_FATAL", 3);
        FIRE_RATE_UP.text = "x" + SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "FIRE_RATE_UP", 3);
        POWER_UP.text = "x" + SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "POWER_UP", 3);

        GoldCoins.text = "x" + SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "HARD", 50);
        SilverCoins.text = "x" + SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "SOFT", 10000);
        Grenade.text = "x" + SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "GRENADE", 5);
        Medkit.text = "x" + SwrveABTestController.GetResourceAttribute<int>("FIRSTPURCHASEBONUS", "MEDKIT", 5);
    }

}
