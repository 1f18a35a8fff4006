using UnityEngine;

/// <summary>
/// Reads the ACHIEVEMENTS table, one line per achievement, row 0 a header. Columns: 0 achievement
/// ID, 1 name. Progress is kept in PlayerPrefs as a percentage.
/// </summary>
public class AchievementData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!AchievementData.Init)
		{
			string text = ContentManager.LoadContent("ACHIEVEMENTS");
			if (text != string.Empty)
			{
				AchievementData.lines = text.Split('\n');
			}
			else
			{
				AchievementData.tsv = (Resources.Load("Data/ACHIEVEMENTS") as TextAsset);
				AchievementData.lines = AchievementData.tsv.text.Split('\n');
			}
			AchievementData.Init = true;
		}
	}
	/// <summary>
	/// Callers pass the raw percentage, which passes 100 once the target is exceeded; it is held
	/// to 0..100 and only a higher value is saved. Reaching 100 completes the achievement once.
	/// </summary>
	public static void SetAchievementCompleteProgress(int ID, int percent)
	{
		int progress = Mathf.Clamp(percent, 0, 100);
		if (progress > PlayerPrefs.GetInt("Achievement" + ID + "Progress", 0))
		{
			PlayerPrefs.SetInt("Achievement" + ID + "Progress", progress);
			PlayerPrefs.Save();
			if (progress == 100)
			{
				Debug.Log("Achievement completed: " + AchievementData.GetAchievementName(ID));
			}
		}
	}
	private static string GetAchievementName(int ID)
	{
		if (!AchievementData.Init)
		{
			AchievementData.Initialize();
		}
		int row = 0;
		for (int i = 1; i < AchievementData.lines.Length; i++)
		{
			if (AchievementData.lines[i].Split('\t')[0] == ID.ToString())
			{
				row = i;
				break;
			}
		}
		return AchievementData.lines[row].Split('\t')[1];
	}
}
