using UnityEngine;

/// <summary>
/// The mission HUD: the parts GameController shows and hides.
/// </summary>
public class GUIController : MonoBehaviour
{
	public GameObject GameInterface;
	public GameObject PauseButton;
	public GameObject InGameShop;
	public GameObject OverHeatGo;
	// Kill-goal and time-goal icons.
	public GameObject skull;
	public GameObject time;
	// Daily reward bonus panel and its text.
	public GameObject Bonus;
	public TextMesh BonusText;
}
