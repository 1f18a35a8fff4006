using System;
using UnityEngine;

/// <summary>
/// The level-up popup; PopupController.ShowLevelUp fills it. "Check it" closes it and runs the
/// level's ChcekItButton action (which may be null).
/// </summary>
public class LevelUP : MonoBehaviour
{
	public TextMesh SilverReward;
	public TextMesh GoldReward;
	public GameObject BoostRewardObj;
	public TextMesh BoostAmount;
	public SpriteRenderer BoostSptiteplaceHolder;
	public GameObject UnlockItems;
	public SpriteRenderer FirstItemUnlockedSprite;
	public GameObject SecondUnlockItems;
	public SpriteRenderer SecondItemUnlockedSprite;
	public Action ChcekItButton;

	public void CheckIt()
	{
		gameObject.SetActive(false);
		Global.BackAction = null;
		if (ChcekItButton != null)
		{
			ChcekItButton();
		}
	}
}
