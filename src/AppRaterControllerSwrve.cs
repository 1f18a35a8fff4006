/*
 * Decides whether to show an app-rating prompt from thresholds tuned by the APPRATER A/B test
 * resource. Init overwrites the static defaults with resource attributes, each falling back to its
 * current value. ShowAppRater compares those thresholds against counters kept in Global. After the
 * first call that returns true, a static flag makes every later call return false. SetConfig fills
 * the same fields from a JSON string.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AppRaterControllerSwrve : MonoBehaviour {

	private static int SesionCounter = 1;
	private static int GameCounter = 2;	
	private static int MinimumGameBalance;	
	private static int MinimumWinInRow;
	private static bool LastGameWin = true;
	private static string EventToCall = string.Empty;
	private static string JsonUrl = "https://content.example/apprater/AppRaterJson.txt";
	private static string Tag = "[AppRaterController] ";
	/// <summary>
	/// Set when ShowAppRater first returns true; nothing here clears it again.
	/// </summary>
	private static bool ShowInSesion;
	
	public static void Init () {

		SesionCounter = SwrveABTestController.GetResourceAttribute<int>("APPRATER", "SesionCounter" , SesionCounter);
		GameCounter = SwrveABTestController.GetResourceAttribute<int>("APPRATER", "GameCounter" , GameCounter);	
		MinimumGameBalance = SwrveABTestController.GetResourceAttribute<int>("APPRATER", "MinimumGameBalance" , MinimumGameBalance);	
		LastGameWin = SwrveABTestController.GetResourceAttribute<bool>("APPRATER", "LastGameWin" , LastGameWin);
		EventToCall = SwrveABTestController.GetResourceAttribute<string>("APPRATER", "EventToCall" , EventToCall);
		MinimumWinInRow = SwrveABTestController.GetResourceAttribute<int>("APPRATER", "MinimumWinInRow" , MinimumWinInRow);

	}		
	
	public static bool ShowAppRater (string eventCall = "")
	{

		// An empty eventCall matches any configured event. For example, with EventToCall
		// "LevelEnd", both "" and "LevelEnd" pass, while "Shop" returns false.
		if (eventCall == string.Empty || eventCall == EventToCall) 
		{
			
			if(ShowInSesion)
				return false;
			
			// All four thresholds must hold. With the defaults (sessions 1, games 2, balance 0,
			// wins 0), a first session with two games in a row passes unless the balance is
			// negative.
			if (Global.SesionCounter >= SesionCounter && Global.GameCounterInRow >= GameCounter && Global.GameBalance >=  MinimumGameBalance && Global.WinGameCounterInRow >= MinimumWinInRow)
			{
				// When LastGameWin is set, the last game must also be a win. A loss returns false
				// without setting the flag, so a later call can still succeed.
				if (LastGameWin)
				{			
					if (Global.LastGameStatus == LastGame.WIN)
					{
						ShowInSesion = true;
						return true;
					}
					else
						return false;
				}
				
				ShowInSesion = true;
				return true;
			}
		}
		
		return false;
	}
	
	static void SetConfig(string json)
	{
		object parsed = ABTest.Json.Deserialize(json);
		
		// A non-dictionary result, a missing key or an unparsable value throws, and the catch
		// swallows it. Fields assigned before the failing one keep their new values.
		try
		{
			var result = (IDictionary)parsed;
			SesionCounter = int.Parse(result["SesionCounter"].ToString());
			GameCounter = int.Parse(result["GameCounter"].ToString());
			MinimumGameBalance = int.Parse(result["MinimumGameBalance"].ToString());
			LastGameWin = bool.Parse(result["LastGameWin"].ToString());
			EventToCall = result["EventToCall"].ToString();
			MinimumWinInRow = int.Parse (result["MinimumWinInRow"].ToString());
		}
		catch
		{
			
		}
		
	}
}
