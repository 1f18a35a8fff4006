/*
 * Builds a vertical strip of thumbnails, one per sprite in Texture, and scrolls it by drag, flick
 * and snap. actualPosition is the scroll offset in item units: item i sits at local y = 180 -
 * 160*(actualPosition + i), giving visible slots at 180, 20 and -140. A touch-down cancels
 * snapping, drags move the strip, a quick release sets kick, Update coasts on kick, and
 * SetAtNearest eases to a whole item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class GallerySwipe : MonoBehaviour
{
    public GameObject GalleryItemPrefab;
    public GalleryController galleryController;
    public Sprite[] Texture;
    GameObject[] GalleryItems;

    /// <summary>
    /// Scroll velocity in items per frame; Update adds it and then shrinks it by a twentieth.
    /// </summary>
    private float kick;
	public float actualPosition;
    /// <summary>
    /// Negated viewport y of the last touch sample times 5, so adding the current sample times 5
    /// gives the movement since then.
    /// </summary>
    private float startPosition;
	private int OldActualPosition;
	public int GalleryFocus;

    private float time;
    private bool onTouch;

	private GalleryItem galleryItem;

	// Use this for initialization
	void Start ()
	{
		Init ();
	}

    public void Init()
    {
        int c = Texture.Length;
        GalleryItems = new GameObject[c];
        for(int i = 0; i < c; i++)
        {
			Vector3 position = new Vector3(0, 180 - 160*(i), -1);
			GameObject go = (GameObject)Instantiate(GalleryItemPrefab, position, gameObject.transform.rotation);
			go.transform.parent = gameObject.transform;
			go.transform.localPosition = position;
			go.GetComponent<SpriteRenderer>().sprite = Texture[i];
			galleryItem = go.GetComponent<GalleryItem>();
            galleryItem.GallerySwipe = this;
			galleryItem.id = i;
            GalleryItems[i] = go;
        }
		galleryController.Focus (Texture [0]);
		iTween.ScaleTo(GalleryItems[0],iTween.Hash("scale",new Vector3(0.45f,0.45f,1f),"time",1f));
    }

	// Update is called once per frame
	void Update ()
	{
		if (Mathf.Abs (kick) > 0.02f) {
            actualPosition += kick;

            if (actualPosition > 0.4)
            {
                kick = 0;
                StartCoroutine(SetAtNearest());
            }

            // The lower bound -(N-3) lets the last item reach the bottom slot: with N = 6 and
            // actualPosition = -3, item 5 sits at 180 - 160*2 = -140; 0.4 is the allowed
            // overshoot.
            if (actualPosition < -(GalleryItems.Length - 3) - 0.4)
            {
                kick = 0;
                StartCoroutine(SetAtNearest());
            }

            // A flick of 0.1 coasts 32 frames before falling under 0.02, about 1.6 items in all.
            kick -= kick / 20f;

            for (int i = 0; i < GalleryItems.Length; i++)
            {
                GalleryItems[i].transform.localPosition = new Vector3(0, 180 - 160*(actualPosition + i), -1);
			}
		}
        else if(kick != 0 && !onTouch)
        {
            kick = 0;
            StartCoroutine(SetAtNearest());
        }
	}

    public void OnTouchDown1()
    {
        // Halts any running SetAtNearest chain so snapping does not fight the finger.
        StopAllCoroutines();
        kick = 0;
        time = Time.time;
        onTouch = true;
        startPosition = -Camera.main.ScreenToViewportPoint(Input.mousePosition).y*5;
	}

	public void OnTouchDrag1 ()
	{
        // Subtracts five times the viewport-height movement since the last sample; dragging up a
        // fifth of the screen moves the strip up one item.
        actualPosition -= startPosition + Camera.main.ScreenToViewportPoint(Input.mousePosition).y*5;
        if (actualPosition > 0.4f)
        {
            actualPosition = 0.4f;
        }
        else if (actualPosition < -(GalleryItems.Length - 3)-0.4f)
        {
            actualPosition = -(GalleryItems.Length - 3) - 0.4f;
        }
		startPosition = -Camera.main.ScreenToViewportPoint(Input.mousePosition).y*5;
        for (int i = 0; i < GalleryItems.Length; i++)
        {
			GalleryItems[i].transform.localPosition = new Vector3(0, 180 - 160 * (actualPosition + i), -1);			}
	}




    public void OnTouchUp1()
    {
        // Only a release within 0.4 seconds of touch-down flicks; kick becomes the movement since
        // the last drag sample, with the sign a drag would apply.
        if (Time.time - time < 0.4f )
        {
            kick = -(startPosition + Camera.main.ScreenToViewportPoint(Input.mousePosition).y*5);
        }
        if (Mathf.Abs(kick) < 0.01)
        {
            kick = 0;
            StartCoroutine(SetAtNearest());
        }
        onTouch = false;
    }

    public IEnumerator SetAtNearest()
    {

		// Steps 0.05 item per frame toward the nearest whole position between 0 and -(N-3),
		// starting itself anew after each frame; for example -1.32 reaches -1.02 in six steps,
		// then rounds to -1.
		if (actualPosition - Mathf.RoundToInt(Mathf.Clamp(actualPosition, -(GalleryItems.Length - 3), 0)) > 0.05)
        {
            actualPosition -= 0.05f;
            yield return null;
            StartCoroutine(SetAtNearest());
        }
        else if (actualPosition - Mathf.RoundToInt(Mathf.Clamp(actualPosition, -(GalleryItems.Length - 3), 0)) < -0.05)
        {
            actualPosition += 0.05f;
            yield return null;
            StartCoroutine(SetAtNearest());
        }
        else
        {
            kick = 0;
            actualPosition = Mathf.RoundToInt(actualPosition);
        }

        // Runs after each step, so the items are laid out once per frame while snapping.
        for (int i = 0; i < GalleryItems.Length; i++)
        {
			GalleryItems[i].transform.localPosition = new Vector3(0, 180 - 160*(actualPosition + i), -1);
		}
    }

	public void Focus(int id)
	{
		// Shrinks the previous focus back to 0.4 before enlarging the new one, matching the 0.45
		// given to item 0 in Init.
		iTween.ScaleTo(GalleryItems[GalleryFocus],iTween.Hash("scale",new Vector3(0.4f,0.4f,1f),"time",1f));
		GalleryFocus = id;
		iTween.ScaleTo(GalleryItems[GalleryFocus],iTween.Hash("scale",new Vector3(0.45f,0.45f,1f),"time",1f));
		galleryController.Focus(Texture[id]);
	}


	private void OnMouseDown ()
	{
		if (!Clicker.touchLock)
			OnTouchDown1 ();
	}
	
	private void OnMouseDrag ()
	{
		if (!Clicker.touchLock)
			OnTouchDrag1 ();
	
	}
	
	private void OnMouseUp ()
	{
		if (!Clicker.touchLock)
			OnTouchUp1 ();
	}
}
