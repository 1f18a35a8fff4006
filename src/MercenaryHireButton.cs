/*
 * Click forwards to mercenaryController.HireMercenary, then returns 0.
 */
using UnityEngine;

public class MercenaryHireButton : MonoBehaviour, IClickable
{
	public MercenaryController mercenaryController;
	public float Clicked()
	{
		this.mercenaryController.HireMercenary();
		return 0f;
	}
}
