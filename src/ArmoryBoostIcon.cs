using UnityEngine;

/// <summary>
/// A boost icon of the armory: a tap picks its boost for equipping or buying.
/// </summary>
public class ArmoryBoostIcon : MonoBehaviour, IClickable
{
	public MissionArmory missionArmory;
	public BoostEnum boost;

	public float Clicked()
	{
		missionArmory.SetBoost(boost, missionArmory.GetBoost(boost).BoostTexture);
		return 0f;
	}
}
