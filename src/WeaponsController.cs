/*
 * Switches the equipment menu between three panes: weapons, bombs and armors. Each pane is a left
 * and right book object with a dark and a light tab button. UpdateEnum resets everything through
 * OffAll, which hides all books and makes every tab dark, then turns on only the chosen pane's
 * books and light tab. Start applies the PaneEnum set in the inspector, and SwitchEnum changes it
 * at runtime.
 */
using UnityEngine;

public class WeaponsController : MonoBehaviour {
	
	/// <summary>
	/// The books.
	/// </summary>
	public GameObject BookRGun;
	public GameObject BookLGun;
	public GameObject BookRBombs;
	public GameObject BookLBombs;
	public GameObject BookRArmor;
	public GameObject BookLArmor;
	
	public WeaponsPaneEnum PaneEnum;

	
	//buttons
	public GameObject WeaponsButtonDark;
	public GameObject WeaponsButtonLight;
	
	public GameObject BombsButtonDark;
	public GameObject BombsButtonLight;
	
	public GameObject ArmorsButtonDark;
	public GameObject ArmorsButtonLight;
	// Use this for initialization
	void Start () {
		UpdateEnum();
	}
	
	private void UpdateEnum()
	{
		OffAll();
		// A PaneEnum value other than these three leaves all books hidden and every tab dark.
		switch (PaneEnum) {
			case WeaponsPaneEnum.Weapons:
				BookRGun.SetActive(true);
				BookLGun.SetActive(true);
				WeaponsButtonDark.SetActive(false);
				WeaponsButtonLight.SetActive(true);
				break;
			case WeaponsPaneEnum.Bombs:
				BookRBombs.SetActive(true);
				BookLBombs.SetActive(true);
				BombsButtonDark.SetActive(false);
				BombsButtonLight.SetActive(true);
				break;
			case WeaponsPaneEnum.Armors:
				BookRArmor.SetActive(true);
				BookLArmor.SetActive(true);
				ArmorsButtonDark.SetActive(false);
				ArmorsButtonLight.SetActive(true);
				break;
		}
	}
	
	public void SwitchEnum(WeaponsPaneEnum paneenum)
	{
		// The pane is stored before the redraw, so later calls to UpdateEnum keep showing it.
		PaneEnum = paneenum;
		UpdateEnum();
	}
	
	private void OffAll()
	{
		BookRGun.SetActive(false);
		BookLGun.SetActive(false);
		
		BookRBombs.SetActive(false);
		BookLBombs.SetActive(false);
		
		BookRArmor.SetActive(false);
		BookLArmor.SetActive(false);
		
		WeaponsButtonDark.SetActive(true);
		WeaponsButtonLight.SetActive(false);
		
		BombsButtonDark.SetActive(true);
		BombsButtonLight.SetActive(false);
		
		ArmorsButtonDark.SetActive(true);
		ArmorsButtonLight.SetActive(false);
	}
}
