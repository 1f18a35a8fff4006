using UnityEngine;

/// <summary>
/// Loads the STARTVALUES table (tab-separated, row 0 a header); the game only asks it to load.
/// </summary>
public class StartValuesData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!StartValuesData.Init)
		{
			string text = ContentManager.LoadContent("STARTVALUES");
			if (text != string.Empty)
			{
				StartValuesData.lines = text.Split('\n');
			}
			else
			{
				StartValuesData.tsv = (Resources.Load("Data/STARTVALUES") as TextAsset);
				StartValuesData.lines = StartValuesData.tsv.text.Split('\n');
			}
			StartValuesData.Init = true;
		}
	}
}
