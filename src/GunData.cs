using UnityEngine;

/// <summary>
/// Reads weapon stats from the GUNS table, one line per row, row 0 a header. Each gun owns
/// consecutive rows, one per upgrade level from 0, with the gun ID in column 0 and the level in
/// column 1. Guns are numbered 1 to N in table order. The base row (level 0) also holds 2 name,
/// 3 level lock, 4 gold unlock price, 5 premium flag (1 = premium), 6 upgrade count, 7 ammo per
/// pack, 8 silver price of a pack. Every row holds 9 silver cost (level 0: the unlock price),
/// 10 damage, 11 accuracy, 12 fire rate, 13 reload, 14 fatal, 15 overheat limit (never 0, it is a
/// divisor) and 16 cool-down cost. What the player owns is kept in PlayerPrefs.
/// </summary>
public class GunData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!GunData.Init)
		{
			// Downloaded content takes precedence over the bundled Data/GUNS asset.
			string text = ContentManager.LoadContent("GUNS");
			if (text != string.Empty)
			{
				GunData.lines = text.Split('\n');
			}
			else
			{
				GunData.tsv = (Resources.Load("Data/GUNS") as TextAsset);
				GunData.lines = GunData.tsv.text.Split('\n');
			}
			GunData.Init = true;
		}
	}
	/// <summary>
	/// Guns are numbered from 1, so this is the number of guns plus one: callers loop from 1 while
	/// below it.
	/// </summary>
	public static int GetGunCount()
	{
		if (!GunData.Init)
		{
			GunData.Initialize();
		}
		int count = 1;
		for (int i = 1; i < GunData.lines.Length; i++)
		{
			if (GunData.lines[i].Split('\t')[1] == "0")
			{
				count++;
			}
		}
		return count;
	}
	public static string GetGunName(int ID)
	{
		return GunData.GetCell(ID, 0, 2);
	}
	public static int GetGunLevelLock(int ID)
	{
		return int.Parse(GunData.GetCell(ID, 0, 3));
	}
	public static int GetGunGoldUnlock(int ID)
	{
		return int.Parse(GunData.GetCell(ID, 0, 4));
	}
	public static bool GunIsPremium(int ID)
	{
		return GunData.GetCell(ID, 0, 5) == "1";
	}
	public static int GetGunUpgradeCount(int ID)
	{
		return int.Parse(GunData.GetCell(ID, 0, 6));
	}
	public static int GetGunAmmmoCost(int ID)
	{
		return int.Parse(GunData.GetCell(ID, 0, 8));
	}
	/// <summary>
	/// Silver price of a level: level 0 is the unlock, level n the upgrade to n.
	/// </summary>
	public static int GetGunCost(int ID, int Upgrade)
	{
		return int.Parse(GunData.GetCell(ID, Upgrade, 9));
	}
	public static int GetGunDMG(int ID, int Upgrade)
	{
		return int.Parse(GunData.GetCell(ID, Upgrade, 10));
	}
	public static int GetGunACC(int ID, int Upgrade)
	{
		return int.Parse(GunData.GetCell(ID, Upgrade, 11));
	}
	public static int GetGunFRATE(int ID, int Upgrade)
	{
		return int.Parse(GunData.GetCell(ID, Upgrade, 12));
	}
	public static int GetGunRELOAD(int ID, int Upgrade)
	{
		return int.Parse(GunData.GetCell(ID, Upgrade, 13));
	}
	public static int GetGunFATAL(int ID, int Upgrade)
	{
		return int.Parse(GunData.GetCell(ID, Upgrade, 14));
	}
	public static int GetGunOVERHEAT(int ID, int Upgrade)
	{
		return int.Parse(GunData.GetCell(ID, Upgrade, 15));
	}
	public static int GetGunOVERHEATCost(int ID, int Upgrade)
	{
		return int.Parse(GunData.GetCell(ID, Upgrade, 16));
	}
	public static bool GunIsBought(int ID)
	{
		return PlayerPrefs.GetInt("Gun" + ID + "IsBought", 0) == 1;
	}
	public static void GunBuy(int ID)
	{
		PlayerPrefs.SetInt("Gun" + ID + "IsBought", 1);
		PlayerPrefs.Save();
	}
	public static int GetGunUpgradeLv(int ID)
	{
		return PlayerPrefs.GetInt("Gun" + ID + "Upgrade", 0);
	}
	public static void SetGunUpgradeLv(int ID, int lv)
	{
		PlayerPrefs.SetInt("Gun" + ID + "Upgrade", lv);
		PlayerPrefs.Save();
	}
	public static bool GunIsFullUpgrade(int ID)
	{
		return GunData.GetGunUpgradeLv(ID) >= GunData.GetGunUpgradeCount(ID);
	}
	/// <summary>
	/// Rounds left; a gun never saved starts with one pack.
	/// </summary>
	public static int GetGunAmmo(int ID)
	{
		return PlayerPrefs.GetInt("Gun" + ID + "Ammo", int.Parse(GunData.GetCell(ID, 0, 7)));
	}
	public static void SetGunAmmo(int ID, int ammo)
	{
		PlayerPrefs.SetInt("Gun" + ID + "Ammo", ammo);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Adds one pack of ammo; the caller pays for it.
	/// </summary>
	public static void BuyCS(int ID)
	{
		GunData.SetGunAmmo(ID, GunData.GetGunAmmo(ID) + int.Parse(GunData.GetCell(ID, 0, 7)));
	}
	/// <summary>
	/// Heat the gun has built up, out of GetGunOVERHEAT.
	/// </summary>
	public static int GetGunOVERHEATED(int ID)
	{
		return PlayerPrefs.GetInt("Gun" + ID + "Overheated", 0);
	}
	public static void SetGunOVERHEATED(int ID, int heat)
	{
		PlayerPrefs.SetInt("Gun" + ID + "Overheated", heat);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Equipped gun IDs; 0 is an empty slot.
	/// </summary>
	public static int GetPrimaryWeapon()
	{
		return PlayerPrefs.GetInt("PrimaryWeapon", 0);
	}
	public static void SetPrimaryWeapon(int ID)
	{
		PlayerPrefs.SetInt("PrimaryWeapon", ID);
		PlayerPrefs.Save();
	}
	public static int GetSecondaryWeapon()
	{
		return PlayerPrefs.GetInt("SecondaryWeapon", 0);
	}
	public static void SetSecondaryWeapon(int ID)
	{
		PlayerPrefs.SetInt("SecondaryWeapon", ID);
		PlayerPrefs.Save();
	}
	public static bool SecondaryGunIsUnlocked()
	{
		return PlayerPrefs.GetInt("SecondaryGunUnlocked", 0) == 1;
	}
	public static void SecondaryGunUnlock()
	{
		PlayerPrefs.SetInt("SecondaryGunUnlocked", 1);
		PlayerPrefs.Save();
	}
	/// <summary>
	/// Cell of the gun's row for an upgrade level. The level is held to 0..upgrade count, so the
	/// price shown for the level after the last reads the last level. An unknown ID reads row 0,
	/// the header.
	/// </summary>
	private static string GetCell(int ID, int Upgrade, int column)
	{
		if (!GunData.Init)
		{
			GunData.Initialize();
		}
		int row = 0;
		for (int i = 1; i < GunData.lines.Length; i++)
		{
			string[] cells = GunData.lines[i].Split('\t');
			if (cells[0] == ID.ToString())
			{
				row = i + Mathf.Clamp(Upgrade, 0, int.Parse(cells[6]));
				break;
			}
		}
		return GunData.lines[row].Split('\t')[column];
	}
}
