using UnityEngine;

/// <summary>
/// The gun carousel of the weapons pane. WeaponsTexture[ID-1] is gun ID's picture. A horizontal
/// swipe moves the focus to the next or previous gun.
/// </summary>
public class GunSwipe : MonoBehaviour
{
	public WeaponController weaponController;
	public Sprite[] WeaponsTexture;
	public SpriteRenderer GunPlaceHolder;
	public TextMesh GunName;
	public GameObject LockIco;

	/// <summary>
	/// Screen pixels a press must travel before its release counts as a swipe.
	/// </summary>
	public float SwipeDistance = 50f;

	private int focus = 1;
	private float startX;

	void Start()
	{
		SetFocus(WeaponController.IDFocus);
	}

	public void SetFocus(int id)
	{
		focus = Mathf.Clamp(id, 1, WeaponsTexture.Length);
		GunPlaceHolder.sprite = WeaponsTexture[focus - 1];
		weaponController.UpdateDesc(focus, WeaponsTexture[focus - 1]);
	}

	/// <summary>
	/// Redraws the focused gun's name and lock after its state changed.
	/// </summary>
	public void UpdateData()
	{
		GunName.text = GunData.GetGunName(focus);
		LockIco.SetActive(!GunData.GunIsBought(focus));
	}

	void OnMouseDown()
	{
		if (!Clicker.touchLock)
		{
			startX = Input.mousePosition.x;
		}
	}

	void OnMouseUp()
	{
		if (!Clicker.touchLock)
		{
			float dx = Input.mousePosition.x - startX;
			if (dx <= -SwipeDistance && focus < WeaponsTexture.Length)
			{
				SetFocus(focus + 1);
			}
			else if (dx >= SwipeDistance && focus > 1)
			{
				SetFocus(focus - 1);
			}
		}
	}
}
