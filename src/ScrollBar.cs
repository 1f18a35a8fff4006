/*
 * Base for a draggable sprite bar that slides along the track of its own renderer and reports its
 * place as a fraction from 0 to 1. Init runs from Awake and computes the end points Min and Max
 * from the track and bar sizes. The mouse handlers turn the pointer's world position into a
 * fraction, move the bar and call the subclass's OnBarStateChanged. Subclasses can also move the
 * bar directly with SetBarPosition and read it back as a whole percent with GetBarPercentPos.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Renderer))]
public abstract class ScrollBar : MonoBehaviour
{
    public enum Direction
    {
        horizontal, vertical
    };

    public Direction direction;

	private Vector3 ClickPosition;
	private float Min;
	private float Max;
	private float percent;

    public Transform bar;
    public SpriteRenderer[] renderers;

	public void Awake()
	{
		Init();
	}

    public void Init()
    {
        Renderer r = GetComponent<Renderer>();
        Vector3 p = bar.transform.position;
        if (direction == Direction.horizontal)
        {
            // Min and Max keep half the bar's width inside each end of the track, and the int cast
            // truncates them toward zero, so 3.7 becomes 3 and -3.7 becomes -3.
            Min = (int)(transform.position.x - r.bounds.size.x / 2 + bar.GetComponent<SpriteRenderer>().bounds.size.x / 2);
            Max = (int)(transform.position.x + r.bounds.size.x / 2 - bar.GetComponent<SpriteRenderer>().bounds.size.x / 2);

            percent = (bar.position.x - Min) / (Max - Min);

            p.x = Min + (Max - Min) * percent;
        }
        else if (direction == Direction.vertical)
        {
            // For a vertical bar Min is the top end and Max the bottom end, so a fraction of 0
            // puts the bar at the top.
            Max = (int)(transform.position.y - r.bounds.size.y / 2 + bar.GetComponent<SpriteRenderer>().bounds.size.y / 2);
            Min = (int)(transform.position.y + r.bounds.size.y / 2 - bar.GetComponent<SpriteRenderer>().bounds.size.y / 2);

            percent = (bar.position.y - Min) / (Max - Min);

            p.y = Min + (Max - Min) * percent;
        }
        bar.transform.position = p;
    }

	public void SetPosition()
	{
		float hPos = 0;
		if (this.direction == Direction.horizontal)
		{
			hPos = (ClickPosition.x + (Min * -1));
		}
		else if (direction == Direction.vertical)
		{
			hPos = (ClickPosition.y + (Min * -1));
		}

		// Both axes divide the pointer's offset from Min by Max - Min, which still works when Min
		// lies above Max. Horizontal with Min -2, Max 2 and a click at x 1 gives 3/4 = 0.75;
		// vertical with Min 2, Max -2 and a click at y 1 gives -1/-4 = 0.25.
		float max = (Min * -1) + Max;
		float percent = hPos / max;
		percent = Mathf.Clamp(percent, 0,1);

        SetBarPosition(percent);
        
        OnBarStateChanged();
	}

    public int GetBarPercentPos()
    {
        float percent = 0;
        Vector3 pos = this.bar.transform.position;
        if (this.direction == Direction.horizontal)
        {
            percent = (pos.x - Min) / (Max - Min);
        }
        else if (direction == Direction.vertical)
        {
            percent = (pos.y - Min) / (Max - Min);
        }
        // The cast truncates, so a fraction of 0.999 reports 99.
        return (int)(percent * 100);
    }

    //set custom position mannualy
	public void SetBarPosition(float percent)
	{
        percent = Mathf.Clamp(percent, 0, 1);

		Vector3 p = bar.transform.position;
		if (this.direction == Direction.horizontal)
		{
			p.x = Min + (Max-Min)*percent;
		}
        else if (direction == Direction.vertical)
        {
            p.y = Min + (Max - Min) * percent;
        }
        // A NaN fraction passes through Mathf.Clamp unchanged, for example 0/0 from a subclass
        // whose item count and position are both zero; in that case the bar stays where it is.
        if (!float.IsNaN(p.x) && !float.IsNaN(p.y))
            bar.transform.position = p;
	}

    public void ChangeRenderersState(bool SetActive)
    {
        foreach (SpriteRenderer r in renderers)
        {
            // Writes enabled only when it differs from the wanted state.
            if (SetActive)
            {
                if (!r.enabled)
                    r.enabled = true;
            }
            else
            {
                if (r.enabled)
                    r.enabled = false;
            }
        }
    }

	void OnMouseDown() //Draging
	{
		// The OnMouse callbacks depend on the required BoxCollider; pressing only records the
		// point, and the bar moves on drag and on release.
		ClickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
	}

	void OnMouseUp()
	{
		SetPosition();
	}

	void OnMouseDrag()
	{
		ClickPosition = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		SetPosition();
	}

    public abstract void OnBarStateChanged();
}
