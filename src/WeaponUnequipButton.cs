/*
 * Click handler that tells the linked WeaponController to unequip its weapon.
 */
using UnityEngine;

public class WeaponUnequipButton : MonoBehaviour,IClickable 
{
	public WeaponController weaponController;
	
	public float Clicked()
	{
		weaponController.UnequipWeapon();
		return 0f;
	}
}
