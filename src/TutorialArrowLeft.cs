/*
 * Plays the mirror of TutorialArrow's loop. The arrow first eases to start x - 10, then to start x
 * + 10, each over half a second, and each tween's oncomplete calls the next step by name so the
 * motion never ends. With a start x of 100, it swings from 90 to 110.
 */
using UnityEngine;

public class TutorialArrowLeft : MonoBehaviour
{

    Vector3 pos;
    int distance = 10;

    // Use this for initialization
    void Start()
    {
        // The start position is stored once, and both tween targets are offsets from it.
        pos = transform.position;
        StartAnim();
    }

    void StartAnim()
    {
        MoveIn();
    }

    void MoveIn()
    {
        iTween.MoveTo(transform.gameObject, iTween.Hash("position", new Vector3(pos.x - distance, pos.y, pos.z), "time", 0.5f, "easetype", iTween.EaseType.easeOutQuint, "oncomplete", "MoveOut"));
    }

    public void MoveOut()
    {
        iTween.MoveTo(transform.gameObject, iTween.Hash("position", new Vector3(pos.x + distance, pos.y, pos.z), "time", 0.5f, "easetype", iTween.EaseType.easeInQuint, "oncomplete", "StartAnim"));
    }

    // Update is called once per frame
    void Update()
    {

    }
}
