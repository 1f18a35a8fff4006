/*
 * Maps a wheel prize's item type and quantity to the sprite shown on its strip entry, and shows or
 * hides the slot pane through IPane.
 */
using UnityEngine;

public class SlotController : MonoBehaviour, IPane 
{
    /// <summary>
    /// Each tier array needs five entries and ItemsTextures needs ten, matching the highest indexes
    /// used below.
    /// </summary>
    public Sprite[] GoldTextures;
    public Sprite[] CashTextures;
    public Sprite[] ItemsTextures;

    public float Show()
    {
        gameObject.SetActive(true);
        return 0;
    }

    public float Hide()
    {
        gameObject.SetActive(false);
        return 0;    
    }

    /// <summary>
    /// Cash and gold pick one of five tiers by upper bound, checked lowest first. Each other listed
    /// type has a fixed ItemsTextures index from 0 to 9. Example: 3000 cash passes the 850 and 2500
    /// bounds and stops at 5500, giving CashTextures[2].
    /// </summary>
    public Sprite GetSpriteByEnum(ItemEnum itemenum, int amount)
    {
        switch (itemenum)
        {
            case ItemEnum.CASH:
                {
                    // A quantity of -1, which is how n/a reaches here, falls in the lowest tier.
                    if (amount <= 850)
                    {
                        return CashTextures[0];
                    }
                    else if (amount <= 2500)
                    {
                        return CashTextures[1];
                    }
                    else if (amount <= 5500)
                    {
                        return CashTextures[2];
                    }
                    else if (amount <= 15000)
                    {
                        return CashTextures[3];
                    }
                    else if (amount > 15000)
                    {
                        return CashTextures[4];
                    }
                }break;

            case ItemEnum.GOLD:
                {
                    if (amount <= 3)
                    {
                        return GoldTextures[0];
                    }
                    else if (amount <= 7)
                    {
                        return GoldTextures[1];
                    }
                    else if (amount <= 25)
                    {
                        return GoldTextures[2];
                    }
                    else if (amount <= 100)
                    {
                        return GoldTextures[3];
                    }
                    else if (amount > 100)
                    {
                        return GoldTextures[4];
                    }
                }break;

            case ItemEnum.GRANADE:
                {
                    return ItemsTextures[0];
                }

            case ItemEnum.MEDKIT:
                {
                    return ItemsTextures[1];
                }

            case ItemEnum.INFINITE_BULLETS:
                {
                    return ItemsTextures[2];
                }

            case ItemEnum.NO_RELOAD:
                {
                    return ItemsTextures[3];
                }

            case ItemEnum.ARMOR_PIERCING_BULLET:
                {
                    return ItemsTextures[4];
                }
            case ItemEnum.POWER_UP:
                {
                    return ItemsTextures[5];
                }
            case ItemEnum.FIRE_RATE_UP:
                {
                    return ItemsTextures[6];
                }
            case ItemEnum.DOUBLE_CASH:
                {
                    return ItemsTextures[7];
                }
            case ItemEnum.DOUBLE_EXPERIENCE:
                {
                    return ItemsTextures[8];
                }
            case ItemEnum.DOUBLE_FATAL:
                {
                    return ItemsTextures[9];
                }
        }
        // Reached only for item types with no case above; the last cash and gold branches cover
        // every remaining amount, so those two types always return earlier.
        return GoldTextures[4];
    }
}
