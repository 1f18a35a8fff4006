using UnityEngine;

/// <summary>
/// Loads the SPECIALPACKS table (tab-separated, row 0 a header); the game only asks it to load.
/// </summary>
public class SpecialPacksData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!SpecialPacksData.Init)
		{
			string text = ContentManager.LoadContent("SPECIALPACKS");
			if (text != string.Empty)
			{
				SpecialPacksData.lines = text.Split('\n');
			}
			else
			{
				SpecialPacksData.tsv = (Resources.Load("Data/SPECIALPACKS") as TextAsset);
				SpecialPacksData.lines = SpecialPacksData.tsv.text.Split('\n');
			}
			SpecialPacksData.Init = true;
		}
	}
}
