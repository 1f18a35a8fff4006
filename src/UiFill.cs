/*
 * Shrinks a sprite along one axis to show a fill level while one chosen edge stays in place. Init
 * is called once, from Awake or from the first FillPercent, and records the starting scale, the
 * local position and the sprite's full size along the pinned axis. FillPercent then scales from
 * those recorded values and shifts the position by half the size that was lost.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class UiFill : MonoBehaviour
{
    public enum Side
    {
        Left,
        Right,
        Top,
        Bottom
    }

    public float Scale = 100;
    public Side PinSide;

    private Vector3 baseScale;
    private Vector3 newScale;
    private Vector3 basePos;
    private Vector3 newPos;
    private float width;
    private float height;

    private bool initialized;

    void Awake()
    {
        this.Init();
    }

    public void Init()
    {
        if (!this.initialized)
        {
            // The guard means the base values are taken only once, so later fills are relative to
            // the first recorded size, and changing PinSide afterwards has no effect.
            this.initialized = true;
            this.baseScale = this.transform.localScale;

            this.basePos = this.transform.localPosition;

            if (this.PinSide == Side.Left)
            {
                this.width = this.GetComponent<SpriteRenderer>().bounds.size.x;
            }
            else if (this.PinSide == Side.Right)
            {
                // A negative width makes FillPercent shift the centre the other way, which keeps
                // the right edge fixed instead of the left.
                this.width = this.GetComponent<SpriteRenderer>().bounds.size.x * -1;
            }
            else if (this.PinSide == Side.Bottom)
            {
                this.height = this.GetComponent<SpriteRenderer>().bounds.size.y;
            }
            else if (this.PinSide == Side.Top)
            {
                this.height = this.GetComponent<SpriteRenderer>().bounds.size.y * -1;
            }
        }
    }

    public void FillPercent(float f)
    {
        this.Init();

        // Does nothing while the object has zero scale.
        if (this.baseScale == Vector3.zero)
        {
            return;
        }

        // The input is a fraction, so 0.25 becomes 25, and values outside 0 to 1 are clamped to 0
        // or 100.
        f = f * 100;
        this.Scale = Mathf.Clamp(f, 0, 100);
        this.newScale = this.baseScale;
        this.newPos = this.basePos;

        if (this.width != 0)
        {
            // With basePos.x 0, width 4 and f 0.5, Scale is 50 and x becomes 0 - 2 + 1 = -1, so
            // the half-width sprite spans -2 to 0 and the left edge stays at -2; with width -4, x
            // becomes 1 and the right edge stays at 2.
            this.newPos.x = this.basePos.x - (this.width / 2f) + (this.width * (this.Scale / 100) / 2f);
            this.newScale.x = this.baseScale.x * this.Scale / 100;
        }
        else if (this.height != 0)
        {
            this.newPos.y = this.basePos.y - (this.height / 2f) + (this.height * (this.Scale / 100) / 2f);
            this.newScale.y = this.baseScale.y * this.Scale / 100;
        }

        this.transform.localPosition = this.newPos;
        this.transform.localScale = this.newScale;
    }
}
