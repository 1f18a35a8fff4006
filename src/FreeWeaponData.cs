using UnityEngine;

/// <summary>
/// Loads the FREEWEAPON table (tab-separated, row 0 a header); the game only asks it to load.
/// </summary>
public class FreeWeaponData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!FreeWeaponData.Init)
		{
			string text = ContentManager.LoadContent("FREEWEAPON");
			if (text != string.Empty)
			{
				FreeWeaponData.lines = text.Split('\n');
			}
			else
			{
				FreeWeaponData.tsv = (Resources.Load("Data/FREEWEAPON") as TextAsset);
				FreeWeaponData.lines = FreeWeaponData.tsv.text.Split('\n');
			}
			FreeWeaponData.Init = true;
		}
	}
}
