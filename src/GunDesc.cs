using UnityEngine;

/// <summary>
/// The weapons pane's description of the focused gun: picture, name and one star per upgrade
/// level, lit up to the level reached.
/// </summary>
public class GunDesc : MonoBehaviour
{
	public SpriteRenderer GunTexture;
	public TextMesh GunName;
	public SpriteRenderer[] Stars;
	public Color StarOn = new Color(0.8f, 0.61f, 0.01f);
	public Color StarOff = new Color(0.5f, 0.5f, 0.5f);

	public void UpdateDesc(int id, Sprite sprite)
	{
		GunTexture.sprite = sprite;
		GunName.text = GunData.GetGunName(id);
	}

	public void UpdateStars(int id)
	{
		int count = GunData.GetGunUpgradeCount(id);
		int level = GunData.GetGunUpgradeLv(id);
		for (int i = 0; i < Stars.Length; i++)
		{
			Stars[i].gameObject.SetActive(i < count);
			Stars[i].color = i < level ? StarOn : StarOff;
		}
	}
}
