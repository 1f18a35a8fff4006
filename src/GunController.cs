using UnityEngine;

/// <summary>
/// An equipped gun during a mission. Ammo is the loaded magazine and AmmoTotal the reserve; GunData
/// keeps both as one number between missions. OVERHEATED is the heat GunData keeps for the gun.
/// </summary>
public class GunController : MonoBehaviour
{
	public int ID;
	// Rounds a magazine holds.
	public int Clip = 30;
	public int Ammo;
	public int AmmoTotal;
	public int OVERHEATED;

	/// <summary>
	/// Takes the saved ammo of gun id as reserve, loads a magazine from it and reads its heat.
	/// </summary>
	public void Load(int id)
	{
		ID = id;
		AmmoTotal = GunData.GetGunAmmo(ID);
		Ammo = Mathf.Min(Clip, AmmoTotal);
		AmmoTotal -= Ammo;
		UpdateOverHeat();
	}

	/// <summary>
	/// Fills the magazine from the reserve; nothing happens when it is full or the reserve is empty.
	/// </summary>
	public void ForceReload()
	{
		int n = Mathf.Min(Clip - Ammo, AmmoTotal);
		if (n <= 0)
			return;
		Ammo += n;
		AmmoTotal -= n;
		GameController.ReloadsDone++;
	}

	/// <summary>
	/// Buys one ammo pack for silver at the menu's price and adds it to the reserve. Short of silver,
	/// the in-game shop opens with the silver HUD and time stops until Back closes them.
	/// </summary>
	public void BuyAmmo()
	{
		int cost = GunData.GetGunAmmmoCost(ID);
		if (VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString()) < cost)
		{
			GameController.instance.guicontroller.InGameShop.SetActive(true);
			GameController.instance.buySilverHUDController.gameObject.SetActive(true);
			Time.timeScale = 0;
			return;
		}
		VirtualCurrencyController.DebitVirtualCurrency(CurrencyEnum.NormalCoins.ToString(), cost, "Amo.InG", 1);
		// The pack is added by GunData as in the menu, on top of the reserve.
		GunData.SetGunAmmo(ID, AmmoTotal);
		GunData.BuyCS(ID);
		AmmoTotal = GunData.GetGunAmmo(ID);
		GameController.AmmoPacksBought++;
	}

	/// <summary>
	/// Reads the heat again from GunData, e.g. after GameController.SkipOverheat cleared it.
	/// </summary>
	public void UpdateOverHeat()
	{
		OVERHEATED = GunData.GetGunOVERHEATED(ID);
	}
}
