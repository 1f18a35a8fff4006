using UnityEngine;

/// <summary>
/// Loads the ENEMIES_AI table (tab-separated, row 0 a header); the game only asks it to load.
/// </summary>
public class AIData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!AIData.Init)
		{
			AIData.ForcedInitialize();
		}
	}
	/// <summary>
	/// Reloads the table even if it was already loaded.
	/// </summary>
	public static void ForcedInitialize()
	{
		string text = ContentManager.LoadContent("ENEMIES_AI");
		if (text != string.Empty)
		{
			AIData.lines = text.Split('\n');
		}
		else
		{
			AIData.tsv = (Resources.Load("Data/ENEMIES_AI") as TextAsset);
			AIData.lines = AIData.tsv.text.Split('\n');
		}
		AIData.Init = true;
	}
}
