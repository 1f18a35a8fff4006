/*
 * Passes mouse input on one gallery thumbnail to GallerySwipe while Clicker.touchLock is off,
 * skipping scrolling during the tutorial. A release within 0.2 seconds of the press counts as a
 * tap: it plays the click, focuses item id and sets the tutorial page to 3.
 */
using UnityEngine;

public class GalleryItem : MonoBehaviour
{
    public GallerySwipe GallerySwipe;
	public int id;
	public AudioSource ClickSound;

	float time;

    private void OnMouseDown()
    {
		if (!Clicker.touchLock) {
			time = Time.time;
			if (!MenuController.IsTutorial)
				GallerySwipe.OnTouchDown1 ();
		}
    }

    private void OnMouseDrag()
    {
		if (!Clicker.touchLock) {
			if (!MenuController.IsTutorial)
				GallerySwipe.OnTouchDrag1 ();
		}
    }

    private void OnMouseUp()
    {
		if (!Clicker.touchLock) {
			if (Time.time - time < 0.2f)
			{
				ClickSound.Play ();
				GallerySwipe.Focus (id);
				MenuController.TutorialPage = 3;
			}
			if (!MenuController.IsTutorial)
				GallerySwipe.OnTouchUp1 ();
			
		}
    }
}
