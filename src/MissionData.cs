using UnityEngine;

/// <summary>
/// Reads the MISSIONS table, one line per mission, row 0 a header. Columns: 0 mission ID, 1 scene,
/// 2 zombie shown by the loading screen, 3 fog, 4 rain and 5 snow chance in percent, 6 silver and
/// 7 gold for sharing, then four columns per difficulty (Easy from 8, Medium from 12, Hard from
/// 16): kills to win, seconds to survive, silver reward, gold reward. A mission with no row reads
/// mission 7's row.
/// </summary>
public class MissionData : MonoBehaviour
{
	/// <summary>
	/// The mission the next LoadGame runs. 0 means none was chosen, and GameController then runs
	/// mission 7.
	/// </summary>
	public static int MissionToRun;
	/// <summary>
	/// The mission number shown to the player.
	/// </summary>
	public static int MissionToRuntxt = 7;
	public static GameModeEnum GameModeToRun;
	public static GameDifficultyEnum GameDifficultyToRun;
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!MissionData.Init)
		{
			MissionData.ForcedInitialize();
		}
	}
	/// <summary>
	/// Reloads the table even if it was already loaded, for example after new content arrives.
	/// </summary>
	public static void ForcedInitialize()
	{
		string text = ContentManager.LoadContent("MISSIONS");
		if (text != string.Empty)
		{
			MissionData.lines = text.Split('\n');
		}
		else
		{
			MissionData.tsv = (Resources.Load("Data/MISSIONS") as TextAsset);
			MissionData.lines = MissionData.tsv.text.Split('\n');
		}
		MissionData.Init = true;
	}
	public static string GetMissionScene()
	{
		return MissionData.GetCell(MissionData.MissionToRun, 1);
	}
	public static int GetZombieIDinLoader(int Mission)
	{
		return int.Parse(MissionData.GetCell(Mission, 2));
	}
	public static int GetFogChance(int Mission)
	{
		return int.Parse(MissionData.GetCell(Mission, 3));
	}
	public static int GetRainChance(int Mission)
	{
		return int.Parse(MissionData.GetCell(Mission, 4));
	}
	public static int GetSnowChance(int Mission)
	{
		return int.Parse(MissionData.GetCell(Mission, 5));
	}
	public static int GetMissionShareNormal(int Mission)
	{
		return int.Parse(MissionData.GetCell(Mission, 6));
	}
	public static int GetMissionShareGold(int Mission)
	{
		return int.Parse(MissionData.GetCell(Mission, 7));
	}
	public static int GetConditionToPassKillMode(GameDifficultyEnum Difficulty, int Mission)
	{
		return int.Parse(MissionData.GetCell(Mission, 8 + (int)Difficulty * 4));
	}
	public static int GetConditionToPassSurvive(GameDifficultyEnum Difficulty, int Mission)
	{
		return int.Parse(MissionData.GetCell(Mission, 9 + (int)Difficulty * 4));
	}
	public static int GetNormalCoinsReward(GameDifficultyEnum Difficulty, int Mission)
	{
		return int.Parse(MissionData.GetCell(Mission, 10 + (int)Difficulty * 4));
	}
	public static int GetGoldCoinsReward(GameDifficultyEnum Difficulty, int Mission)
	{
		return int.Parse(MissionData.GetCell(Mission, 11 + (int)Difficulty * 4));
	}
	private static string GetCell(int Mission, int column)
	{
		if (!MissionData.Init)
		{
			MissionData.Initialize();
		}
		string[] fallback = null;
		for (int i = 1; i < MissionData.lines.Length; i++)
		{
			string[] cells = MissionData.lines[i].Split('\t');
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
