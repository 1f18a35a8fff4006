using UnityEngine;

/// <summary>
/// Loads the WEATHER table (tab-separated, row 0 a header); the game only asks it to load.
/// </summary>
public class WeatherData : MonoBehaviour
{
	private static string[] lines;
	private static bool Init;
	private static TextAsset tsv = null;
	public static void Initialize()
	{
		if (!WeatherData.Init)
		{
			string text = ContentManager.LoadContent("WEATHER");
			if (text != string.Empty)
			{
				WeatherData.lines = text.Split('\n');
			}
			else
			{
				WeatherData.tsv = (Resources.Load("Data/WEATHER") as TextAsset);
				WeatherData.lines = WeatherData.tsv.text.Split('\n');
			}
			WeatherData.Init = true;
		}
	}
}
