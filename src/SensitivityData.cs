using UnityEngine;

/// <summary>
/// Loads the SENSITIVITY table (tab-separated, row 0 a header); the game only asks it to load.
/// </summary>
public class SensitivityData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!SensitivityData.Init)
		{
			string text = ContentManager.LoadContent("SENSITIVITY");
			if (text != string.Empty)
			{
				SensitivityData.lines = text.Split('\n');
			}
			else
			{
				SensitivityData.tsv = (Resources.Load("Data/SENSITIVITY") as TextAsset);
				SensitivityData.lines = SensitivityData.tsv.text.Split('\n');
			}
			SensitivityData.Init = true;
		}
	}
}
