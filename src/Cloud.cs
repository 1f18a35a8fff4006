/*
 * Moves the object +1200 on local x and y over Time seconds with a linear iTween, then Reset
 * shifts it back 1200 on both axes and starts the next move, so the drift loops forever. Update
 * also stops the tween and resets early once local x or y passes 700.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
	public float Time = 20f;

	// Use this for initialization
	void Start ()
	{
		MoveTo ();
	}

	private void MoveTo ()
	{
		Vector3 Destination = new Vector3 (gameObject.transform.localPosition.x + 1200f,
			                      gameObject.transform.localPosition.y + 1200f,
			                      gameObject.transform.localPosition.z);
		// iTween finds Reset by name through the oncomplete message, so renaming Reset quietly
		// ends the loop.
		iTween.MoveTo (gameObject, iTween.Hash ("position", Destination
		, "islocal", true
		, "time", Time
		, "easetype", iTween.EaseType.linear
		, "oncomplete", "Reset"
		));
	}

	private void Reset ()
	{
		gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x - 1200f,
			                                 gameObject.transform.localPosition.y - 1200f,
			                                 gameObject.transform.localPosition.z);
		MoveTo ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (gameObject.transform.localPosition.x > 700 || gameObject.transform.localPosition.y > 700) {
			iTween.Stop (gameObject);
			Reset ();
		}
	}
}
