/*
 * Moves a tutorial arrow back and forth horizontally around its starting position. MoveIn eases to
 * start x + 10 over half a second and finishes by calling MoveOut by name. MoveOut eases to start
 * x - 10 and calls StartAnim, which repeats the loop. With a start x of 100, the arrow swings
 * between 110 and 90.
 */
using UnityEngine;

public class TutorialArrow : MonoBehaviour {

   
    Vector3 pos;
    int distance = 10;

	// Use this for initialization
	void Start () {
        // Captured once, so each swing is measured from the original spot and the motion does not
        // drift.
        pos = transform.position;
        StartAnim();
	}

    void StartAnim()
    {
        MoveIn();
    }

    void MoveIn()
    {
        iTween.MoveTo(transform.gameObject, iTween.Hash("position", new Vector3(pos.x + distance, pos.y, pos.z), "time",0.5f, "easetype",iTween.EaseType.easeOutQuint,"oncomplete", "MoveOut"));
    }

    public void MoveOut()
    {
        iTween.MoveTo(transform.gameObject, iTween.Hash("position", new Vector3(pos.x - distance, pos.y, pos.z), "time", 0.5f, "easetype", iTween.EaseType.easeInQuint, "oncomplete", "StartAnim"));
    }

	// Update is called once per frame
	void Update () {
	
	}
}
