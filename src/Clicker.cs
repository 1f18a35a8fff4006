using UnityEngine;

/// <summary>
/// One per scene. A pointer press is cast into the scene from the main camera, and the hit
/// object's IClickable is clicked unless taps are locked. The seconds it returns are added to
/// lockTime, which runs down with the scaled frame time and stops at exactly 0.
/// </summary>
public class Clicker : MonoBehaviour
{
	public static float lockTime = 0f;

	public static bool touchLock
	{
		get
		{
			return lockTime > 0f;
		}
	}

	void Update()
	{
		if (lockTime > 0f)
		{
			lockTime = Mathf.Max(0f, lockTime - Time.deltaTime);
		}

		if (Input.GetMouseButtonDown(0) && !touchLock)
		{
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
			{
				IClickable clickable = hit.transform.GetComponent(typeof(IClickable)) as IClickable;
				if (clickable != null)
				{
					lockTime += clickable.Clicked();
				}
			}
		}
	}
}
