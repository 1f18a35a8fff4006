using UnityEngine;

/// <summary>
/// The boss of a boss mission. Its stats are in the ENEMIES_BOSS row of the mission (51 + mission,
/// the row of its name). GameController wins the mission once HP reaches zero.
/// </summary>
public class BossController : MonoBehaviour
{
	float hp;
	bool dead;

	public float HP
	{
		get { return hp; }
		set
		{
			hp = value;
			if (hp <= 0 && !dead)
			{
				dead = true;
				Global.BossKilled++;
				GameController.instance.Exp += BossData.GetBossEXPForKill(51 + MissionData.MissionToRun);
			}
		}
	}

	// Read on Awake: GameController tests HP on the first frame after it spawns the boss.
	void Awake()
	{
		hp = BossData.GetBossHP(51 + MissionData.MissionToRun);
	}
}
