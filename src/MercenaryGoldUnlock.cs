/*
 * Click forwards to mercenaryController.GoldUnlockMercenary, then returns 0.
 */
using UnityEngine;

public class MercenaryGoldUnlock : MonoBehaviour, IClickable
{
	public MercenaryController mercenaryController;
	public float Clicked()
	{
		this.mercenaryController.GoldUnlockMercenary();
		return 0f;
	}
}
