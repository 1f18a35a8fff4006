/*
 * Slides the gallery pane's two book halves in or out with one-second iTween moves, switches a
 * fade overlay and plays a sound. It also shows the chosen picture in a sprite placeholder.
 */
using UnityEngine;

public class GalleryController : MonoBehaviour, IPane
{
	public MenuController menuController;
	public GameObject LeftBook;
	public GameObject RightBook;
	public AudioSource ShowHideSound;
	public SpriteRenderer SpritePlaceHolder;
	public GameObject Fade;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public float Show ()
	{
		// The left book's target is adjusted for the left screen side through
		// UIFloatingElement.AdjustPosition, while the right book goes to the origin with no
		// adjustment.
		iTween.MoveTo (LeftBook, iTween.Hash ("position", UIFloatingElement.AdjustPosition(new Vector3(-240,0,0),UIFloatingElement.UIFloatSide.Left,UIFloatingElement.UIFloatType.Relative),"time", 1f));
		iTween.MoveTo (RightBook, iTween.Hash ("position", new Vector3(0,0,0),"time", 1f));
		Fade.SetActive(true);
		ShowHideSound.Play ();
		// Returns 1, the length in seconds of the tweens just started.
		return 1f;
	}
	
	public float Hide ()
	{
		iTween.MoveTo (LeftBook, iTween.Hash ("position", UIFloatingElement.AdjustPosition(new Vector3(-540,0,0),UIFloatingElement.UIFloatSide.Left,UIFloatingElement.UIFloatType.Relative),"time", 1f));
		// On hide, the right book's target is adjusted for the right side, unlike in Show.
		iTween.MoveTo (RightBook, iTween.Hash ("position", UIFloatingElement.AdjustPosition(new Vector3(770,0,0),UIFloatingElement.UIFloatSide.Right,UIFloatingElement.UIFloatType.Relative),"time", 1f));
		Fade.SetActive(false);
		ShowHideSound.Play ();
		return 1f;
	}

	public void Focus (Sprite sprite)
	{
		SpritePlaceHolder.sprite = sprite;
	}
}
