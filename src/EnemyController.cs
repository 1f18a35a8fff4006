using UnityEngine;

/// <summary>
/// An enemy on the map, with the stats of its ENEMIES row (type and colour). HP reaching zero kills
/// it: the kill and its experience count for the mission, and it dissolves and is removed.
/// </summary>
public class EnemyController : MonoBehaviour
{
	public EnemysNormalType NormalType;
	public EnemyColorEnum ColorType;
	public EnemyAI AI;

	float hp;
	bool dissolving;

	public float HP
	{
		get { return hp; }
		set
		{
			hp = value;
			// An enemy already dissolving (stopped by the end of the mission) is not counted.
			if (hp <= 0 && !dissolving)
			{
				GameController.instance.EnemyKilled++;
				GameController.instance.Exp += EnemysData.GetEnemyEXP(NormalType, ColorType);
				StartDissolveAnim();
				Destroy(gameObject, 3.0f);
			}
		}
	}

	void Start()
	{
		hp = EnemysData.GetEnemyHP(NormalType, ColorType);
	}

	/// <summary>
	/// Stops the enemy and fades it out over the 3 seconds before it is destroyed.
	/// </summary>
	public void StartDissolveAnim()
	{
		dissolving = true;
		AI = EnemyAI.Stop;
		iTween.FadeTo(gameObject, iTween.Hash("alpha", 0f, "time", 3.0f));
	}
}
