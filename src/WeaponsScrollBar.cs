/*
 * Ties the bar to one ShopPosition. Each frame, an actualPosition running from 0 down to -items
 * sets the bar, so 10 items at position -4 give 0.4. Dragging maps the percent back the same way,
 * so 40 gives -4.
 */
using UnityEngine;

public class WeaponsScrollBar : ScrollBar {
	public ShopPosition item;
	
	public void Update()
	{
        SetBarPosition(item.actualPosition / item.items * -1);
		// The bar's sprites are hidden while there are no items.
		if (item.items <= 0) 
		{ 
			ChangeRenderersState(false);
		} 
		else 
		{
			ChangeRenderersState(true);
		}
	}
	
	public override void OnBarStateChanged()
	{
        item.SetPosition((float)item.items * (float)GetBarPercentPos() / 100 * -1);
	}
}
