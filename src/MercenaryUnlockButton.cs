/*
 * Click forwards to mercenaryController.UnlockMercenary, then returns 0.
 */
using UnityEngine;

public class MercenaryUnlockButton : MonoBehaviour, IClickable
{
	public MercenaryController mercenaryController;
	public float Clicked()
	{
		this.mercenaryController.UnlockMercenary();
		return 0f;
	}
}
