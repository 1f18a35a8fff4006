/*
 * Shows one gun choice as locked or unlocked by its GunData purchase state and forwards clicks on
 * unlocked guns to GunSelect.
 */
using UnityEngine;

public class GunChoosenStamp : MonoBehaviour, IClickable {

    public GunSelect gunselect;

    public int GunNum;    
    public TextMesh GunName;
    public SpriteRenderer GunTexture;

    public bool Lock = true;
    public GameObject LockIco;
    public GameObject UnlockIco;

	// Use this for initialization
	void Start () { }
	
	/// <summary>
	/// Start does nothing, so this must be called to set Lock; a gun that is not bought renders at
	/// half alpha with the lock icon.
	/// </summary>
	public void Init()
    {
        Lock = !GunData.GunIsBought(GunNum);

        if (Lock)
        {
            GunTexture.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, .5f));

            LockIco.SetActive(true);
            UnlockIco.SetActive(false);
        }
        else
        {
            GunTexture.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));

            LockIco.SetActive(false);
            UnlockIco.SetActive(true);
        }
    }
    public float Clicked()
    {
        if (!Lock)
        {
            gunselect.GunChoosen(GunNum);
        }
        return 0;
    }
}
