using UnityEngine;

/// <summary>
/// The player during a mission: health, armour and the two equipped guns. GameController checks HP
/// for death and the grade, and saves ARMOR and the guns' ammo and heat when the mission ends.
/// </summary>
public class PlayerController : MonoBehaviour
{
	// Full health; a win with exactly this much is graded S.
	const float MaxHP = 100;

	public float HP = MaxHP;
	public float ARMOR;
	public WeaponEnum weaponenum = WeaponEnum.Primary;
	public GunController PrimaryGun;
	public GunController SecondaryGun;
	public MedkitController MedkitGO;

	void Awake()
	{
		// Armour carries over from mission to mission through Global.Armor.
		ARMOR = Global.Armor;
		PrimaryGun = AddGun(GunData.GetPrimaryWeapon());
		if (GunData.SecondaryGunIsUnlocked())
			SecondaryGun = AddGun(GunData.GetSecondaryWeapon());
		if (PrimaryGun == null && SecondaryGun != null)
			weaponenum = WeaponEnum.Secondary;
	}

	// A slot holding 0 has no gun.
	GunController AddGun(int id)
	{
		if (id <= 0)
			return null;
		GameObject go = new GameObject("Gun" + id);
		go.transform.parent = transform;
		GunController gun = go.AddComponent<GunController>();
		gun.Load(id);
		return gun;
	}

	/// <summary>
	/// Given with a paid revive: one grenade added to the player's stock.
	/// </summary>
	public void FreeGrenade()
	{
		Global.Grenade++;
	}

	/// <summary>
	/// Brings the player back at full health after GameController.ReviveOk took the gold.
	/// </summary>
	public void Revive()
	{
		HP = MaxHP;
		GameController.RevivePurchased++;
		Global.RevivePurchased++;
	}
}
