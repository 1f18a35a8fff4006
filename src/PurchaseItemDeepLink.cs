/// <summary>
/// One item of a deep link's purchase or gift list: its code, amount and X value.
/// </summary>
public class PurchaseItemDeepLink
{
	public string purchase_item;
	public int amount;
	public int x;
}
