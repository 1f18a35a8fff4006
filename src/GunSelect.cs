using UnityEngine;

/// <summary>
/// The armory's gun chooser. gunsInfo[ID-1] is gun ID's picture; each stamp shows one gun, and a
/// bought gun that is picked goes into the slot the armory is choosing for.
/// </summary>
public class GunSelect : MonoBehaviour
{
	public MissionArmory missionArmory;
	public Gun[] gunsInfo;
	public GunChoosenStamp[] stamps;

	public void UpdateGunSelect()
	{
		for (int i = 0; i < stamps.Length; i++)
		{
			stamps[i].gunselect = this;
			stamps[i].GunName.text = GunData.GetGunName(stamps[i].GunNum);
			stamps[i].GunTexture.sprite = gunsInfo[stamps[i].GunNum - 1].GunTexture;
			stamps[i].Init();
		}
	}

	public void GunChoosen(int id)
	{
		missionArmory.SetGun(id);
	}
}
