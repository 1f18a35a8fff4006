/*
 * Click handler that upgrades the linked controller's weapon. In tutorial mode it first moves the
 * tutorial to page 6.
 */
using UnityEngine;

public class WeaponUpgradeButton : MonoBehaviour, IClickable
{
	public WeaponController weaponController;
	
	public float Clicked()
	{
		if(MenuController.IsTutorial)
		{
			MenuController.TutorialPage = 6;//to Tutorial
		}
		weaponController.UpgradeWeapon();
		return 0f;
	}
}
