using UnityEngine;

public class ShopScrollBar : ScrollBar
{
    [HideInInspector]
    public ShopPosition item;

    public ShopPosition[] items;

    public void Start()
    {
        // Starts on the items list. SwitchMenu indexes by ShopEnum value, so the array order must
        // follow that enum.
        item = items[(int)ShopEnum.ITEMS];
    }

    public void Update()
    {
        // When items is 0 the division gives NaN or infinity. SetBarPosition clamps or ignores it,
        // and the bar is hidden.
        SetBarPosition(item.actualPosition / item.items * -1f);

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
        // With 10 items at 50 percent this calls SetPosition(-5).
        item.SetPosition((float)item.items * (float)GetBarPercentPos() / 100 * -1);
    }

    public void SwitchMenu(ShopEnum shopenum)
    {
        item = items[(int)shopenum];
    }

    public void ShowLastItem()
    {
        item.SetPosition(item.items * -1);
    }

    private void ShowLast()
    {
    }
}
