/*
 * Loads the boss table once as text split into lines, either from ContentManager or, when that
 * returns an empty string, from the bundled Resources text asset. The lines are cached in static
 * fields that every getter shares. Each getter initializes lazily on first use, then splits one
 * line on tabs and returns one cell, parsing numeric cells with int.Parse.
 */
using System;
using UnityEngine;

public class BossData : MonoBehaviour
{
	/// <summary>
	/// Raw table lines; null until Initialize or ForcedInitialize runs.
	/// </summary>
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!BossData.Init)
		{
			string text = ContentManager.LoadContent("ENEMIES_BOSS");
			if (text != string.Empty)
			{
				BossData.lines = text.Split(new char[]
				{
					'\n'
				});
			}
			else
			{
				BossData.tsv = (Resources.Load("Data/ENEMIES_BOSS") as TextAsset);
				BossData.lines = BossData.tsv.text.Split(new char[]
				{
					'\n'
				});
			}
			BossData.Init = true;
		}
	}
	/// <summary>
	/// Unlike Initialize, this reloads even when already initialized and replaces the cached lines.
	/// </summary>
	public static void ForcedInitialize()
	{
		string text = ContentManager.LoadContent("ENEMIES_BOSS");
		if (text != string.Empty)
		{
			BossData.lines = text.Split(new char[]
			{
				'\n'
			});
		}
		else
		{
			BossData.tsv = (Resources.Load("Data/ENEMIES_BOSS") as TextAsset);
			BossData.lines = BossData.tsv.text.Split(new char[]
			{
				'\n'
			});
		}
		BossData.Init = true;
	}
	public static string GetBossName(int mission)
	{
		if (!BossData.Init)
		{
			BossData.Initialize();
		}
		string[] cells = BossData.lines[51 + mission].Split(new char[]
		{
			'\t'
		});
		// Index 2 is the third tab-separated column of the row.
		return cells[2];
	}
	public static string GetBossDesc(int mission)
	{
		if (!BossData.Init)
		{
			BossData.Initialize();
		}
		string[] cells = BossData.lines[51 + mission].Split(new char[]
		{
			'\t'
		});
		return cells[3];
	}
	public static int GetBossHP(int boss)
	{
		if (!BossData.Init)
		{
			BossData.Initialize();
		}
		// Unlike the mission getters, boss is used directly as the line index with no offset, so
		// the same number addresses a different row here than in GetBossName.
		string[] cells = BossData.lines[boss].Split(new char[]
		{
			'\t'
		});
		return int.Parse(cells[8]);
	}
	public static int GetBossDMG(int boss)
	{
		if (!BossData.Init)
		{
			BossData.Initialize();
		}
		string[] cells = BossData.lines[boss].Split(new char[]
		{
			'\t'
		});
		return int.Parse(cells[10]);
	}
	public static int GetBossSilverForKill(int boss)
	{
		if (!BossData.Init)
		{
			BossData.Initialize();
		}
		string[] cells = BossData.lines[boss].Split(new char[]
		{
			'\t'
		});
		return int.Parse(cells[13]);
	}
	public static int GetBossEXPForKill(int boss)
	{
		if (!BossData.Init)
		{
			BossData.Initialize();
		}
		string[] cells = BossData.lines[boss].Split(new char[]
		{
			'\t'
		});
		return int.Parse(cells[14]);
	}
	public static int GetBossArmor(int boss)
	{
		if (!BossData.Init)
		{
			BossData.Initialize();
		}
		string[] cells = BossData.lines[boss].Split(new char[]
		{
			'\t'
		});
		return int.Parse(cells[20]);
	}
	public static int GetBossIMMUNE(int boss)
	{
		if (!BossData.Init)
		{
			BossData.Initialize();
		}
		string[] cells = BossData.lines[boss].Split(new char[]
		{
			'\t'
		});
		// Each numeric getter reads one fixed column of the boss row.
		return int.Parse(cells[15]);
	}
	public static int GetBossHIT(int boss)
	{
		if (!BossData.Init)
		{
			BossData.Initialize();
		}
		string[] cells = BossData.lines[boss].Split(new char[]
		{
			'\t'
		});
		return int.Parse(cells[16]);
	}
}
