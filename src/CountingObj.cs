using UnityEngine;

/// <summary>
/// The countdown message of a mission ("3 zombie demons left!"): Show displays the text set by
/// GameController for ShowTime seconds.
/// </summary>
public class CountingObj : MonoBehaviour
{
	public TextMesh text;
	public float ShowTime = 1.0f;

	public void Show()
	{
		gameObject.SetActive(true);
		CancelInvoke("Hide");
		Invoke("Hide", ShowTime);
	}

	void Hide()
	{
		gameObject.SetActive(false);
	}
}
