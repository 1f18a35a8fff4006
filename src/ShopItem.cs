/*
 * A shop row that forwards mouse down, drag and up to its ShopItemController while
 * Clicker.touchLock is false, passing its ID on release so the controller knows which row was
 * released.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public ShopItemController shopItemController;
    public int ID;
    public SpriteRenderer ShopItemPlaceHolderFirst;
    public SpriteRenderer ShopItemPlaceHolderSecond;
    public TextMesh ShopItemAmountFirst;
    public TextMesh ShopItemAmountSecond;
    public GameObject FirstGameObject;
    public GameObject SecondGameObject;
    public TextMesh Cost;
    private float time;

    public GameObject ColorBg;

    void Start()
    {

    }

    void Update()
    {

    }

    public void Init()
    {
        
    }

    void OnMouseDown()
    {
        if (!Clicker.touchLock)
        {
            shopItemController.OnTouchDown1();
        }
    }

    void OnMouseDrag()
    {
        if (!Clicker.touchLock)
        {
            shopItemController.OnTouchDrag1();
        }
    }

    void OnMouseUp()
    {
        if (!Clicker.touchLock)
        {
            shopItemController.OnTouchUp1(ID);
        }
    }

    public void Buy()
    {
    }
}
