/*
 * Reads the mercenary table, cached as lines in the same way as the boss table, and exposes its
 * columns by mercenary ID and upgrade level. Hire, purchase and upgrade state is kept in
 * PlayerPrefs. Table getters initialize lazily and find their row through GetMercenaryRow. The
 * description and skill power are hard-coded instead of read from the table.
 */
using System;
using System.Globalization;
using UnityEngine;

public class MercenaryData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!MercenaryData.Init)
		{
			string text = ContentManager.LoadContent("MERCENARIES");
			if (text != string.Empty)
			{
				MercenaryData.lines = text.Split(new char[]
				{
					'\n'
				});
			}
			else
			{
				MercenaryData.tsv = (Resources.Load("Data/MERCENARIES") as TextAsset);
				MercenaryData.lines = MercenaryData.tsv.text.Split(new char[]
				{
					'\n'
				});
			}
			MercenaryData.Init = true;
		}
	}
	/// <summary>
	/// Reloads the table whether or not it was already initialized.
	/// </summary>
	public static void ForcedInitialize()
	{
		string text = ContentManager.LoadContent("MERCENARIES");
		if (text != string.Empty)
		{
			MercenaryData.lines = text.Split(new char[]
			{
				'\n'
			});
		}
		else
		{
			MercenaryData.tsv = (Resources.Load("Data/MERCENARIES") as TextAsset);
			MercenaryData.lines = MercenaryData.tsv.text.Split(new char[]
			{
				'\n'
			});
		}
		MercenaryData.Init = true;
	}
	public static void MercenaryHire(int ID)
	{
		// Only one hired ID is stored, so a new hire replaces the old one; 0 is returned when none
		// was saved.
		PlayerPrefs.SetInt("MercenaryHired", ID);
		PlayerPrefs.Save();
	}
	public static int MercenaryHired()
	{
		return PlayerPrefs.GetInt("MercenaryHired", 0);
	}
	public static bool MercenaryIsBought(int mercenary)
	{
		return PlayerPrefs.GetInt("Mercenary" + mercenary + "IsBought", 0) == 1;
	}
	/// <summary>
	/// No PlayerPrefs.Save here, unlike MercenaryHire, so the flag reaches disk only when prefs are
	/// next saved.
	/// </summary>
	public static void MercenaryBuy(int mercenary)
	{
		PlayerPrefs.SetInt("Mercenary" + mercenary + "IsBought", 1);
	}
	public static int GetMercenaryUpgradeLv(int mercenary)
	{
		return PlayerPrefs.GetInt("Mercenary" + mercenary + "Upgrade", 0);
	}
	public static void SetMercenaryUpgradeLv(int mercenary, int lv)
	{
		// The event is sent before the level is stored, and the level is not saved to disk here
		// either.
		SwrveEventsController.SendEvent("item.upgrade_turret.done");
		PlayerPrefs.SetInt("Mercenary" + mercenary + "Upgrade", lv);
	}
	public static string GetMercenaryName(int Mercenary)
	{
		if (!MercenaryData.Init)
		{
			MercenaryData.Initialize();
		}
		int mercenaryRow = MercenaryData.GetMercenaryRow(Mercenary, 0);
		string[] cells = MercenaryData.lines[mercenaryRow].Split(new char[]
		{
			'\t'
		});
		// Reads column 5 of the upgrade 0 row.
		return cells[5];
	}
	public static string GetMercenaryDesc(int Mercenary)
	{
		string[] descriptions = new string[]
		{
			"Standard prototype gun turret. It shoots .50 caliber bullets\nto obliterate Zombie Demons.",
			"Special twin cannon turret with healing module.\nIt will heal your wounds during missions.",
			"This little guy uses his super power to weaken\nZombie Demons and reduce their damage.",
			"Deadly combination of piercing rifle and mashing gatling gun.\nIncreases damage dealt to enemies.",
			"This advanced gatling turret can extract silver from Demon flesh.\nIncreases silver gain from missions."
		};
		// IDs 1 to 5 map to indexes 0 to 4, and any other ID throws IndexOutOfRangeException. The
		// table is not read, so no Initialize is needed.
		return descriptions[Mercenary - 1];
	}
	public static int GetMercenaryLevelLock(int Mercenary)
	{
		if (!MercenaryData.Init)
		{
			MercenaryData.Initialize();
		}
		int mercenaryRow = MercenaryData.GetMercenaryRow(Mercenary, 0);
		string[] cells = MercenaryData.lines[mercenaryRow].Split(new char[]
		{
			'\t'
		});
		return int.Parse(cells[1]);
	}
	public static int GetMercenaryGoldUnlock(int Mercenary)
	{
		if (!MercenaryData.Init)
		{
			MercenaryData.Initialize();
		}
		int mercenaryRow = MercenaryData.GetMercenaryRow(Mercenary, 0);
		string[] cells = MercenaryData.lines[mercenaryRow].Split(new char[]
		{
			'\t'
		});
		return int.Parse(cells[3]);
	}
	public static int GetMercenaryCost(int Mercenary, int Upgrade)
	{
		if (!MercenaryData.Init)
		{
			MercenaryData.Initialize();
		}
		int mercenaryRow = MercenaryData.GetMercenaryRow(Mercenary, Upgrade);
		string[] cells = MercenaryData.lines[mercenaryRow].Split(new char[]
		{
			'\t'
		});
		// A "?" or empty cost cell counts as 0; the stat getters below treat only "?" as 0.
		if (cells[9] == "?" || cells[9] == string.Empty)
		{
			return 0;
		}
		return int.Parse(cells[9]);
	}
	public static int GetSurvive(int Mercenary, int Upgrade)
	{
		if (!MercenaryData.Init)
		{
			MercenaryData.Initialize();
		}
		int mercenaryRow = MercenaryData.GetMercenaryRow(Mercenary, Upgrade);
		string[] cells = MercenaryData.lines[mercenaryRow].Split(new char[]
		{
			'\t'
		});
		if (cells[10] == "?")
		{
			return 0;
		}
		return int.Parse(cells[10]);
	}
	public static int GetProfiency(int Mercenary, int Upgrade)
	{
		if (!MercenaryData.Init)
		{
			MercenaryData.Initialize();
		}
		int mercenaryRow = MercenaryData.GetMercenaryRow(Mercenary, Upgrade);
		string[] cells = MercenaryData.lines[mercenaryRow].Split(new char[]
		{
			'\t'
		});
		if (cells[11] == "?")
		{
			return 0;
		}
		return int.Parse(cells[11]);
	}
	public static int GetHeadShot(int Mercenary, int Upgrade)
	{
		if (!MercenaryData.Init)
		{
			MercenaryData.Initialize();
		}
		int mercenaryRow = MercenaryData.GetMercenaryRow(Mercenary, Upgrade);
		string[] cells = MercenaryData.lines[mercenaryRow].Split(new char[]
		{
			'\t'
		});
		if (cells[12] == "?")
		{
			return 0;
		}
		return int.Parse(cells[12]);
	}
	public static int GetDamage(int Mercenary, int Upgrade)
	{
		if (!MercenaryData.Init)
		{
			MercenaryData.Initialize();
		}
		int mercenaryRow = MercenaryData.GetMercenaryRow(Mercenary, Upgrade);
		string[] cells = MercenaryData.lines[mercenaryRow].Split(new char[]
		{
			'\t'
		});
		if (cells[13] == "?")
		{
			return 0;
		}
		return int.Parse(cells[13]);
	}
	public static int GetFRate(int Mercenary, int Upgrade)
	{
		if (!MercenaryData.Init)
		{
			MercenaryData.Initialize();
		}
		int mercenaryRow = MercenaryData.GetMercenaryRow(Mercenary, Upgrade);
		string[] cells = MercenaryData.lines[mercenaryRow].Split(new char[]
		{
			'\t'
		});
		if (cells[14] == "?")
		{
			return 0;
		}
		return int.Parse(cells[14]);
	}
	public static int GetCS(int Mercenary, int Upgrade)
	{
		if (!MercenaryData.Init)
		{
			MercenaryData.Initialize();
		}
		int mercenaryRow = MercenaryData.GetMercenaryRow(Mercenary, Upgrade);
		string[] cells = MercenaryData.lines[mercenaryRow].Split(new char[]
		{
			'\t'
		});
		if (cells[15] == "?")
		{
			return 0;
		}
		return int.Parse(cells[15]);
	}
	public static float GetRELOADTIME(int Mercenary, int Upgrade)
	{
		if (!MercenaryData.Init)
		{
			MercenaryData.Initialize();
		}
		int mercenaryRow = MercenaryData.GetMercenaryRow(Mercenary, Upgrade);
		string[] cells = MercenaryData.lines[mercenaryRow].Split(new char[]
		{
			'\t'
		});
		if (cells[16] == "?")
		{
			return 0f;
		}
		// Commas become dots and parsing uses the invariant culture, so "1,5" and "1.5" both give
		// 1.5 on any device locale.
		return float.Parse(cells[16].Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
	}
	private static int GetMercenaryRow(int Mercenary, int Upgrade)
	{
		int row = 0;
		for (int i = 1; i < MercenaryData.lines.Length; i++)
		{
			string[] cells = MercenaryData.lines[i].Split(new char[]
			{
				'\t'
			});
			if (cells[4] == Mercenary.ToString())
			{
				row = i + Upgrade;
				break;
			}
		}
		return row;
	}
	/// <summary>
	/// Hard-coded values by ID and upgrade 0 to 5. ID 1, any other ID and any other upgrade give 0.
	/// Example: ID 5 at upgrade 2 gives 60.
	/// </summary>
	public static int GetMercenarySkillPower(int Mercenary, int Upgrade)
	{
		int result = 0;
		switch (Mercenary)
		{
		case 2:
			switch (Upgrade)
			{
			case 0:
				result = 20;
				break;
			case 1:
				result = 20;
				break;
			case 2:
				result = 30;
				break;
			case 3:
				result = 35;
				break;
			case 4:
				result = 40;
				break;
			case 5:
				result = 50;
				break;
			}
			break;
		case 3:
			switch (Upgrade)
			{
			case 0:
				result = 20;
				break;
			case 1:
				result = 25;
				break;
			case 2:
				result = 30;
				break;
			case 3:
				result = 35;
				break;
			case 4:
				result = 40;
				break;
			case 5:
				result = 50;
				break;
			}
			break;
		case 4:
			switch (Upgrade)
			{
			case 0:
				result = 20;
				break;
			case 1:
				result = 25;
				break;
			case 2:
				result = 30;
				break;
			case 3:
				result = 35;
				break;
			case 4:
				result = 40;
				break;
			case 5:
				result = 50;
				break;
			}
			break;
		case 5:
			switch (Upgrade)
			{
			case 0:
				result = 40;
				break;
			case 1:
				result = 50;
				break;
			case 2:
				result = 60;
				break;
			case 3:
				result = 70;
				break;
			case 4:
				result = 80;
				break;
			case 5:
				result = 100;
				break;
			}
			break;
		}
		return result;
	}
}
