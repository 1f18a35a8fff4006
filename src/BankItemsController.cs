using UnityEngine;

/// <summary>
/// The bank's row of packs (the BANK list of ShopScrollBar). Opening the bank scrolls to the pack
/// in BankFocus: the not-enough-gold popups set it to the first gold pack (1), the not-enough-silver
/// popup to the first silver pack (6).
/// </summary>
public class BankItemsController : ShopPosition
{
	public static BankItemsController instance;
	public static int BankFocus = 0;

	/// <summary>
	/// The pack objects in list order, each Spacing apart along x.
	/// </summary>
	public GameObject[] BankItems;
	public float Spacing = 250f;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Init();
	}

	/// <summary>
	/// Lays the packs out from the first one; the list can scroll until the last
	/// LastItemsShowCount packs are in view.
	/// </summary>
	public void Init()
	{
		items = Mathf.Max(0, BankItems.Length - LastItemsShowCount);
		SetPosition(0f);
	}

	/// <summary>
	/// Brings the focused pack into view. The focus stays: MenuController.ShowShopBank shows the
	/// bank twice (the pane's Show, then the tab).
	/// </summary>
	public void Show()
	{
		items = Mathf.Max(0, BankItems.Length - LastItemsShowCount);
		SetPosition(-BankFocus);
	}

	public override void SetPosition(float f)
	{
		actualPosition = Mathf.Clamp(f, -items, 0f);
		for (int i = 0; i < BankItems.Length; i++)
		{
			Vector3 p = BankItems[i].transform.localPosition;
			BankItems[i].transform.localPosition = new Vector3(Spacing * (actualPosition + i), p.y, p.z);
		}
	}
}
