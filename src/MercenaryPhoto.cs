/*
 * Clicking the photo focuses the mercenary controller on this photo's mercenaryEnum, then returns
 * 0.
 */
using UnityEngine;

public class MercenaryPhoto : MonoBehaviour, IClickable
{
	public MercenaryController mercenaryController;
	public GameObject MercenaryPlaceHolder;
	public GameObject Lock;
	public MercenaryEnum mercenaryEnum;
	public float Clicked()
	{
		this.mercenaryController.SetFocus(this.mercenaryEnum);
		return 0f;
	}
}
