using UnityEngine;

/// <summary>
/// Loads the BOSS_MOVES table (tab-separated, row 0 a header); the game only asks it to load.
/// </summary>
public class BossMovesData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!BossMovesData.Init)
		{
			BossMovesData.ForcedInitialize();
		}
	}
	/// <summary>
	/// Reloads the table even if it was already loaded.
	/// </summary>
	public static void ForcedInitialize()
	{
		string text = ContentManager.LoadContent("BOSS_MOVES");
		if (text != string.Empty)
		{
			BossMovesData.lines = text.Split('\n');
		}
		else
		{
			BossMovesData.tsv = (Resources.Load("Data/BOSS_MOVES") as TextAsset);
			BossMovesData.lines = BossMovesData.tsv.text.Split('\n');
		}
		BossMovesData.Init = true;
	}
}
