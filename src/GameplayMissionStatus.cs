using UnityEngine;

/// <summary>
/// The result screen of a mission. Win or Lose picks the banner; StartShow fills in the mission's
/// numbers, credits the experience earned, keeps the summary a Facebook relaunch shows (FakeScript)
/// and lets a tap or Back return to the menu.
/// </summary>
public class GameplayMissionStatus : MonoBehaviour
{
	// True while a result screen may be left for the menu.
	public static bool CanExitToMenu;

	public GameObject WinBanner;
	public GameObject LoseBanner;
	public GameObject TapToExit;
	public TextMesh Grade;
	public TextMesh Kills;
	public TextMesh Headshots;
	public TextMesh CriticalHits;
	public TextMesh Hp;
	public TextMesh Armor;
	public TextMesh Exp;
	public TextMesh RewardSilverCoins;
	public TextMesh RewardGoldCoins;

	public void Win()
	{
		SetResult(true);
	}

	public void Lose()
	{
		SetResult(false);
	}

	void SetResult(bool win)
	{
		CanExitToMenu = false;
		WinBanner.SetActive(win);
		LoseBanner.SetActive(!win);
		TapToExit.SetActive(false);
		FacebookUnity.WinLastSesion = win;
	}

	/// <summary>
	/// Runs after GameController credited the coins and set the grade.
	/// </summary>
	public void StartShow()
	{
		GameController gc = GameController.instance;
		PlayerController player = gc.playercontroller;
		string grade = SwrveUserAttributesManager.MissionGrade;

		Global.Exp += gc.Exp;

		Grade.text = grade;
		Kills.text = gc.EnemyKilled.ToString();
		Headshots.text = gc.Headshots.ToString();
		CriticalHits.text = gc.CriticalHits.ToString();
		Hp.text = ((int)player.HP).ToString();
		Armor.text = (int)player.ARMOR + "/" + Global.ArmorMAX;
		Exp.text = "+" + gc.Exp;
		RewardSilverCoins.text = FacebookUnity.RewardNormal.ToString();
		RewardGoldCoins.text = FacebookUnity.RewardGold.ToString();

		// Rank 1 to 5 for the grades D, C, B, A, S.
		FacebookUnity.MissionRank = "DCBAS".IndexOf(grade) + 1;
		FacebookUnity.HpSaved = (int)player.HP;
		FacebookUnity.Kills = gc.EnemyKilled;
		FacebookUnity.Headshods = gc.Headshots;
		FacebookUnity.CriticalHits = gc.CriticalHits;
		FacebookUnity.BossMission = gc.gamemode == GameModeEnum.KillBoss;

		TapToExit.SetActive(true);
		CanExitToMenu = true;
		Global.BackAction = ExitToMenu;
	}

	void OnMouseUp()
	{
		if (CanExitToMenu)
			ExitToMenu();
	}

	void ExitToMenu()
	{
		CanExitToMenu = false;
		GameController.inGame = false;
		Time.timeScale = 1;
		Application.LoadLevel("Menu3.0");
	}
}
