using UnityEngine;

public class OptionsController : MonoBehaviour, IPane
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

	/// <summary>
	/// The music button: flips the setting; Global saves it and the audio sources follow.
	/// </summary>
	public void ToggleMusic()
	{
		Global.MusicVolume = !Global.MusicVolume;
	}

	public void ToggleSound()
	{
		Global.SoundVolume = !Global.SoundVolume;
	}
}
