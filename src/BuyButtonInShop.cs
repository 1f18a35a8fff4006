using UnityEngine;

public class BuyButtonInShop : MonoBehaviour,IClickable
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public float Clicked()
    {
        // Always returns 0 and changes nothing when clicked.
        return 0;
    }


}
