/*
 * Click handler that unlocks the linked controller's weapon. In tutorial mode it first moves the
 * tutorial to page 4.
 */
using UnityEngine;

public class WeaponUnlockButton : MonoBehaviour, IClickable
{
	public WeaponController weaponController;
	
	public float Clicked()
	{
		if(MenuController.IsTutorial)
		{
			MenuController.TutorialPage = 4;//to Tutorial
		}
		weaponController.UnlockWeapon();
		return 0f;
	}
}
