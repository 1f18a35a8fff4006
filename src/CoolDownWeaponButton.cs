using UnityEngine;

/// <summary>
/// The weapons pane's cool-down button: how hot the focused gun is and what cooling it costs.
/// </summary>
public class CoolDownWeaponButton : MonoBehaviour
{
	public Transform HeatBar;
	public TextMesh Cost;

	public void UpdateCoolDown()
	{
		int id = WeaponController.IDFocus;
		// The same ratio WeaponController.CoolDownWeapon tests against one half.
		float heat = 1f * GunData.GetGunOVERHEATED(id) / GunData.GetGunOVERHEAT(id, 0);
		HeatBar.localScale = new Vector3(Mathf.Clamp01(heat), 1f, 1f);
		Cost.text = GunData.GetGunOVERHEATCost(id, 0).ToString();
	}
}
