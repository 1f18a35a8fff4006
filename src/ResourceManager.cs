using UnityEngine;

/// <summary>
/// Game features that can be switched per build in the inspector: the overheat mechanics (heat
/// HUD and cool-down button) and the first purchase bonus.
/// </summary>
public class ResourceManager : MonoBehaviour
{
	public static ResourceManager instance;

	public bool overheat_mechanics = true;
	public bool first_purchase_bonus = true;

	void Awake()
	{
		instance = this;
	}
}
