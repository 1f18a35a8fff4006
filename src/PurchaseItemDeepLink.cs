/// <summary>
/// One item of a deep link's purchase or gift list: its code, the amount, and x, the gun or
/// turret ID that a weapon or turret item grants.
/// </summary>
public class PurchaseItemDeepLink
{
	public string purchase_item;
	public int amount;
	public int x;
}
