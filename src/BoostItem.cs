using UnityEngine;

/// <summary>
/// One row of the boost store (BoostItemController). It forwards touches to its controller and
/// passes its boost on release so the controller can decide between a tap and a scroll.
/// </summary>
public class BoostItem : MonoBehaviour
{
	public BoostItemController boostItemController;
	public BoostEnum boost;
	public SpriteRenderer BoostPlaceHolder;
	public TextMesh Name;
	public TextMesh Cost;
	public bool Infinite;
	public GameObject InfiniteIco;

	/// <summary>
	/// Marks the boosts bought once for unlimited use.
	/// </summary>
	public void Init()
	{
		InfiniteIco.SetActive(Infinite);
	}

	void OnMouseDown()
	{
		if (!Clicker.touchLock)
		{
			boostItemController.OnTouchDown1();
		}
	}

	void OnMouseDrag()
	{
		if (!Clicker.touchLock)
		{
			boostItemController.OnTouchDrag1();
		}
	}

	void OnMouseUp()
	{
		if (!Clicker.touchLock)
		{
			boostItemController.OnTouchUp1(boost);
		}
	}
}
