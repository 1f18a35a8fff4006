/*
 * Sets a shooting flag from touches in a screen region placed relative to ShootSpritePosition. A
 * touch counts when x > Screen.width/2 + sprite x - 160 and y > Screen.height/2 + sprite y - 160.
 * For a 1280-wide screen and a sprite at x 400, that means x > 880.
 */
using UnityEngine;

public class Test : MonoBehaviour 
{
	public GameObject ShootSpritePosition;
	
	public bool shooting;
	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	
		for(int i = 0;i < Input.touchCount; i++)
		{
			
			if (Input.GetTouch(i).position.x > Screen.width / 2 + ShootSpritePosition.transform.position.x - 160 )
			{
				if (Input.GetTouch(i).position.y > Screen.height / 2 + ShootSpritePosition.transform.position.y - 160 )
				{
					// Began, Moved or Stationary inside the region sets the flag, and any other
					// phase there clears it. Touches outside the region leave it unchanged, and a
					// later touch in the same frame overrides an earlier one.
					if (Input.GetTouch(i).phase == TouchPhase.Began || 
						Input.GetTouch(i).phase == TouchPhase.Stationary  || 
						Input.GetTouch(i).phase == TouchPhase.Moved )
					{
						shooting = true;
					}
					else
					{
						shooting = false;
					}
				}
			}
		}
	}
}
