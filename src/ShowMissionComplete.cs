using UnityEngine;

/// <summary>
/// The mission-complete banner shown before the outro.
/// </summary>
public class ShowMissionComplete : MonoBehaviour
{
	public void Show()
	{
		gameObject.SetActive(true);
	}
}
