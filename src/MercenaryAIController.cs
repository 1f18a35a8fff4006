using UnityEngine;

/// <summary>
/// The hired mercenary (turret) in a mission. Its health is the MERCENARIES survive value at its
/// upgrade level.
/// </summary>
public class MercenaryAIController : MonoBehaviour
{
	public GameController gameController;
	public float HP;
	public float MaxHP;

	void Start()
	{
		int id = MercenaryData.MercenaryHired();
		MaxHP = MercenaryData.GetSurvive(id, MercenaryData.GetMercenaryUpgradeLv(id));
		HP = MaxHP;
	}
}
