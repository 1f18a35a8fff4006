/*
 * Keeps the first instance as a static holder of the gun list that persists across scenes,
 * initializes GunData once, and looks up gun sprites either by matching ID or by position with IDs
 * counted from 1.
 */
using UnityEngine;

public class WeaponSpriteController : MonoBehaviour
{
    public static WeaponSpriteController instance;
    
    public Gun[] gunsInfo;

    [HideInInspector]
    public int count;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            count = gunsInfo.Length;
            GunData.Initialize();
        }
    }

    public Sprite weaponSprites(int id)
    {

        foreach (var gun in gunsInfo)
        {
            if(gun.ID == id) return gun.GunTexture;
        }
        // An ID that matches no gun falls back to the first gun's sprite.
        return gunsInfo[0].GunTexture;
        
    }

    public Sprite weaponSpritesById(int id)
    {
        // Position lookup is 1-based: id 1 reads gunsInfo[0].
        return gunsInfo[id - 1].GunTexture;
    }
}
