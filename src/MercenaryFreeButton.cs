/*
 * Click forwards to mercenaryController.FreeMercenary, then returns 0.
 */
using UnityEngine;

public class MercenaryFreeButton : MonoBehaviour, IClickable
{
	public MercenaryController mercenaryController;
	public float Clicked()
	{
		this.mercenaryController.FreeMercenary();
		return 0f;
	}
}
