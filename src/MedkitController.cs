using UnityEngine;

/// <summary>
/// The player's medkits during a mission.
/// </summary>
public class MedkitController : MonoBehaviour
{
	/// <summary>
	/// Spends one medkit from the stock to bring the hired mercenary back to full health.
	/// </summary>
	public void HealMerc()
	{
		MercenaryAIController merc = GameController.instance.MercenaryHired;
		if (merc == null || Global.Medkit <= 0)
			return;
		Global.Medkit--;
		GameController.MedkitUsed++;
		merc.HP = merc.MaxHP;
		GameController.instance.HealMercenaryButton.SetActive(false);
	}
}
