using UnityEngine;

/// <summary>
/// Menu panes are laid out for a 1280x720 screen in pixel-sized world units. On another aspect the
/// visible half width changes, and an element kept relative to a side moves with that side's edge.
/// </summary>
public class UIFloatingElement
{
	public enum UIFloatSide
	{
		Left,
		Right
	}

	public enum UIFloatType
	{
		Relative
	}

	private const float DesignHalfWidth = 640f;
	private const float DesignHalfHeight = 360f;

	public static Vector3 AdjustPosition(Vector3 position, UIFloatSide side, UIFloatType type)
	{
		// The height is fixed, so the edge sits at DesignHalfHeight * aspect.
		float edgeShift = DesignHalfHeight * Screen.width / Screen.height - DesignHalfWidth;
		if (side == UIFloatSide.Left)
		{
			position.x -= edgeShift;
		}
		else
		{
			position.x += edgeShift;
		}
		return position;
	}
}
