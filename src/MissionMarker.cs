using UnityEngine;

/// <summary>
/// A mission on the map. A tap fills the mission window with the goal and rewards the tables give
/// for its mode and difficulty, then opens it.
/// </summary>
public class MissionMarker : MonoBehaviour, IClickable
{
	public MenuController menuController;
	/// <summary>
	/// The mission's row in the tables, and the number shown to the player.
	/// </summary>
	public int Mission, MissionTxt;
	public string Name, Desc;
	public GameModeEnum GameMode;
	public GameDifficultyEnum Difficulty;

	public float Clicked()
	{
		MissionData.GameModeToRun = GameMode;
		string condition;
		int silver, gold;
		if (GameMode == GameModeEnum.KillBoss)
		{
			condition = "Kill the boss";
			silver = BossMissionsData.GetNormalCoinsReward(Difficulty, Mission);
			gold = BossMissionsData.GetGoldCoinsReward(Difficulty, Mission);
		}
		else
		{
			condition = GameMode == GameModeEnum.SurviveMode
				? "Survive " + MissionData.GetConditionToPassSurvive(Difficulty, Mission) + " seconds"
				: "Kill " + MissionData.GetConditionToPassKillMode(Difficulty, Mission) + " zombies";
			silver = MissionData.GetNormalCoinsReward(Difficulty, Mission);
			gold = MissionData.GetGoldCoinsReward(Difficulty, Mission);
		}
		menuController.MissionPopup.GetComponent<MissionPopup>().SetInfo(Name, Desc, condition, silver, gold, Difficulty, Mission, MissionTxt);
		menuController.ShowMissionPopup();
		return 0f;
	}
}
