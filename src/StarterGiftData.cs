using UnityEngine;

/// <summary>
/// Reads the STARTERGIFT table, row 0 a header. Columns: 0 video flag (1 = the gift for watching a
/// video, 0 = the plain gift), 1 gold, 2 silver, 3 gun ID.
/// </summary>
public class StarterGiftData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	private static void Initialize()
	{
		if (!StarterGiftData.Init)
		{
			string text = ContentManager.LoadContent("STARTERGIFT");
			if (text != string.Empty)
			{
				StarterGiftData.lines = text.Split('\n');
			}
			else
			{
				StarterGiftData.tsv = (Resources.Load("Data/STARTERGIFT") as TextAsset);
				StarterGiftData.lines = StarterGiftData.tsv.text.Split('\n');
			}
			StarterGiftData.Init = true;
		}
	}
	public static int GetHardAmount(bool withVideo)
	{
		return int.Parse(StarterGiftData.GetCell(withVideo, 1));
	}
	public static int GetSoftAmount(bool withVideo)
	{
		return int.Parse(StarterGiftData.GetCell(withVideo, 2));
	}
	public static int GetWeaponId(bool withVideo)
	{
		return int.Parse(StarterGiftData.GetCell(withVideo, 3));
	}
	/// <summary>
	/// Reads the first row whose video flag matches; row 0, the header, when none does.
	/// </summary>
	private static string GetCell(bool withVideo, int column)
	{
		if (!StarterGiftData.Init)
		{
			StarterGiftData.Initialize();
		}
		int row = 0;
		for (int i = 1; i < StarterGiftData.lines.Length; i++)
		{
			if (StarterGiftData.lines[i].Split('\t')[0] == (withVideo ? "1" : "0"))
			{
				row = i;
				break;
			}
		}
		return StarterGiftData.lines[row].Split('\t')[column];
	}
}
