using UnityEngine;
public class VirtualCurrencyController : MonoBehaviour
{
	public static int NormalCurrencyForSwrve = 0;
	public VirtualCurrencyController(){
		}
	public static int VirtualCurrencyBalance(string currency)
	{
		return (int)Unibiller.GetCurrencyBalance(currency);
	}

	/// <summary>
	/// Credits the virtual currency abstract for both for unibill & swrve
	/// </summary>
	/// <param name="currency">Currency.</param>
	/// <param name="amount">Amount.</param>
	public static void CreditVirtualCurrency(string currency, int amount)
	{
		Unibiller.CreditBalance(currency, amount);
		// NormalCoins is reported to analytics as SilverCoins; the wallet keeps the NormalCoins
		// name.
		if (currency == "NormalCoins") {
			currency =  "SilverCoins";
			SwrveUserAttributesManager.WeaponCurrencyUpdate();
		}
		SwrveEventsController.CurrencyGiven (currency, amount);
	}

	public static void CreditVirtualCurrencyOnlyUnibill(string currency, int amount)
	{
		Unibiller.CreditBalance(currency, amount);
		if (currency == "NormalCoins") {
			currency =  "SilverCoins";
		}
		// Held back for SendToSwrveCurrency, which reports the total as SilverCoins; other
		// currencies are only credited.
		if (currency == "SilverCoins")
			NormalCurrencyForSwrve += amount;
	}

	public static void SendToSwrveCurrency(){
		SwrveEventsController.CurrencyGiven ("SilverCoins", NormalCurrencyForSwrve);
		// Cleared so the same coins are not reported twice.
		NormalCurrencyForSwrve = 0;
	}

	public static void DebitVirtualCurrency(string currency, int amount, string item, int quantity)
	{
		Unibiller.DebitBalance(currency, amount);
		if (currency == "NormalCoins") {
			currency = "SilverCoins";
		}
		SwrveEventsController.SendPurchaseEvent (item, currency, amount, quantity);
	}
}
