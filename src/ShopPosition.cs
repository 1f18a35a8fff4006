using UnityEngine;

public abstract class ShopPosition : MonoBehaviour {

    [HideInInspector]
    public int items; //the ammount of objects in this field
    [HideInInspector]
    public float actualPosition; //the object who sits most to the right

    [HideInInspector]
    public int LastItemsShowCount = 3;

    /// <summary>
    /// Scroll bars pass values from 0 down to -items.
    /// </summary>
    public abstract void SetPosition(float f);
}
