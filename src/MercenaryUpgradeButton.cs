/*
 * Click forwards to mercenaryController.UpgradeMercenary, then returns 0.
 */
using UnityEngine;

public class MercenaryUpgradeButton : MonoBehaviour, IClickable
{
	public MercenaryController mercenaryController;
	public float Clicked()
	{
		this.mercenaryController.UpgradeMercenary();
		return 0f;
	}
}
