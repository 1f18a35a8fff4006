/*
 * Shows or hides its own game object as a menu pane, returning zero.
 */
using UnityEngine;

public class ProfilController : MonoBehaviour, IPane
{
	public float Show()
	{
		gameObject.SetActive(true);
		return 0;
	}

	public float Hide()
	{
		gameObject.SetActive(false);
		return 0;
	}
}
