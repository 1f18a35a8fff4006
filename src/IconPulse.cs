using UnityEngine;

/// <summary>
/// Makes its icon pulse: it grows by 20% and shrinks back, again and again.
/// </summary>
public class IconPulse : MonoBehaviour
{
	void OnEnable()
	{
		PulseIn();
	}

	public void PulseIn()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one * 1.2f, "time", 0.5f, "easetype", iTween.EaseType.easeInCubic, "oncomplete", "PulseOut", "oncompletetarget", gameObject));
	}

	public void PulseOut()
	{
		iTween.ScaleTo(gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "easetype", iTween.EaseType.easeOutCubic, "oncomplete", "PulseIn", "oncompletetarget", gameObject));
	}
}
