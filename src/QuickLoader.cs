/*
 * On Awake, loads the first scene. When FacebookUnity.RunFromFaceBook is set, FromGame picks
 * between two scenes; otherwise the intro level loads.
 */
using UnityEngine;

public class QuickLoader : MonoBehaviour 
{
	// Use this for initialization
	void Awake () 
	{
        if (FacebookUnity.RunFromFaceBook)
        {
            if (FacebookUnity.FromGame)
            {
                UnityEngine.Application.LoadLevel("Fake");
            }
            else
            {
                GameController.isInGame = false;
                UnityEngine.Application.LoadLevel("Menu3.0");
            }
        }
        else
            UnityEngine.Application.LoadLevel("Intro_level1");
	}
}
