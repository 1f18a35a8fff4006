using UnityEngine;

/// <summary>
/// Reads the MISSIONS_BOSS table, one line per boss mission, row 0 a header. Columns: 0 mission ID,
/// 1 silver and 2 gold for sharing, then two columns per difficulty (Easy from 3, Medium from 5,
/// Hard from 7): silver reward, gold reward. A mission with no row reads mission 7's row, as in
/// MissionData.
/// </summary>
public class BossMissionsData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!BossMissionsData.Init)
		{
			BossMissionsData.ForcedInitialize();
		}
	}
	/// <summary>
	/// Reloads the table even if it was already loaded.
	/// </summary>
	public static void ForcedInitialize()
	{
		string text = ContentManager.LoadContent("MISSIONS_BOSS");
		if (text != string.Empty)
		{
			BossMissionsData.lines = text.Split('\n');
		}
		else
		{
			BossMissionsData.tsv = (Resources.Load("Data/MISSIONS_BOSS") as TextAsset);
			BossMissionsData.lines = BossMissionsData.tsv.text.Split('\n');
		}
		BossMissionsData.Init = true;
	}
	public static int GetMissionShareNormal(int Mission)
	{
		return int.Parse(BossMissionsData.GetCell(Mission, 1));
	}
	public static int GetMissionShareGold(int Mission)
	{
		return int.Parse(BossMissionsData.GetCell(Mission, 2));
	}
	public static int GetNormalCoinsReward(GameDifficultyEnum Difficulty, int Mission)
	{
		return int.Parse(BossMissionsData.GetCell(Mission, 3 + (int)Difficulty * 2));
	}
	public static int GetGoldCoinsReward(GameDifficultyEnum Difficulty, int Mission)
	{
		return int.Parse(BossMissionsData.GetCell(Mission, 4 + (int)Difficulty * 2));
	}
	private static string GetCell(int Mission, int column)
	{
		if (!BossMissionsData.Init)
		{
			BossMissionsData.Initialize();
		}
		string[] fallback = null;
		for (int i = 1; i < BossMissionsData.lines.Length; i++)
		{
			string[] cells = BossMissionsData.lines[i].Split('\t');
			if (cells[0] == Mission.ToString())
			{
				return cells[column];
			}
			if (cells[0] == "7")
			{
				fallback = cells;
			}
		}
		return fallback[column];
	}
}
