using UnityEngine;

/// <summary>
/// The menu's top bar: gold, silver and the player's level.
/// </summary>
public class UpperBarcontroller : MonoBehaviour
{
	public static UpperBarcontroller instance;

	public TextMesh Gold;
	public TextMesh Silver;
	public TextMesh Level;

	void Awake()
	{
		instance = this;
	}

	public void UpdateStats()
	{
		Gold.text = VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.GoldCoins.ToString()).ToString();
		Silver.text = VirtualCurrencyController.VirtualCurrencyBalance(CurrencyEnum.NormalCoins.ToString()).ToString();
		Level.text = Global.Lvl.ToString();
	}

	/// <summary>
	/// Safe to call from scenes without a bar (the boot scenes).
	/// </summary>
	public static void UpdateUpperBarStats()
	{
		if (instance != null)
		{
			instance.UpdateStats();
		}
	}
}
