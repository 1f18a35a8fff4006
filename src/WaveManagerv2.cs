using UnityEngine;

/// <summary>
/// Brings the mission's enemies onto the map while it is active; GameController switches it on when
/// the mission starts and off when it ends. EnemysOnMap holds the enemies on the map, and a
/// destroyed enemy frees its slot.
/// </summary>
public class WaveManagerv2 : MonoBehaviour
{
	public int Mission;
	// Enemy template, cloned at this object's position.
	public GameObject Enemy;
	public float SpawnDelay = 3.0f;
	public GameObject[] EnemysOnMap = new GameObject[10];

	float nextSpawn;

	void OnEnable()
	{
		nextSpawn = Time.time + SpawnDelay;
	}

	void Update()
	{
		if (GameController.isPause || Time.time < nextSpawn)
			return;
		nextSpawn = Time.time + SpawnDelay;
		for (int i = 0; i < EnemysOnMap.Length; i++)
		{
			if (EnemysOnMap[i] == null)
			{
				EnemysOnMap[i] = Spawn();
				return;
			}
		}
	}

	/// <summary>
	/// Spawns the enemy kind the mission's loading screen introduces: for id 1-45, (id - 1) / 5 is
	/// the type and (id - 1) % 5 the colour, as LoadingGame reads it.
	/// </summary>
	GameObject Spawn()
	{
		int id = Mathf.Max(1, MissionData.GetZombieIDinLoader(Mission));
		GameObject go = (GameObject)Instantiate(Enemy, transform.position, transform.rotation);
		EnemyController enemy = go.GetComponent<EnemyController>();
		enemy.NormalType = (EnemysNormalType)((id - 1) / 5);
		enemy.ColorType = (EnemyColorEnum)((id - 1) % 5);
		go.SetActive(true);
		return go;
	}
}
