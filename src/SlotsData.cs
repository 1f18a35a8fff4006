/*
 * Loads the slot table once into static lines and reads single fields from it by row index.
 * Content comes from ContentManager under SLOTS, or from the Data/SLOTS resource when that content
 * is empty. Each getter runs Initialize first if needed and splits its row on tabs per call.
 * Column 1 holds the wheel number, 7 the item type, 8 the quantity and 9 the chance.
 */
using UnityEngine;
using System;

public class SlotsData : MonoBehaviour 
{
    private static TextAsset tsv = null;
    static string[] lines;
    static bool Init = false;

    public static Sprite[] Sprites;

    /// <summary>
    /// Runs its body only once; ForcedInitialize below reloads without that check, replacing lines.
    /// </summary>
    public static void Initialize()
    {
        if (!Init)
        {
            var content = ContentManager.LoadContent("SLOTS");
            if (content != string.Empty)
            {
                lines = content.Split('\n');
            }
            else
            {
                tsv = Resources.Load("Data/SLOTS") as TextAsset;
                lines = tsv.text.Split('\n');
            }

            Init = true;
        }
    }

    public static void ForcedInitialize()
    {
        var content = ContentManager.LoadContent("SLOTS");
        if (content != string.Empty)
        {
            lines = content.Split('\n');
        }
        else
        {
            tsv = Resources.Load("Data/SLOTS") as TextAsset;
            lines = tsv.text.Split('\n');
        }

        Init = true;
    }

    /// <summary>
    /// Includes row 0, so the count is one more than the number of rows that the scans starting at
    /// row 1 visit.
    /// </summary>
    public static int GetSlotsCount()
    {
        if (!Init)
            Initialize();
        return lines.Length;
    }

    public static int GetSlotQUANTITY(int Slot)
    {
        if (!Init)
            Initialize();
        string[] columns = lines[Slot].Split('\t');
        // An n/a quantity becomes -1, which DrumController shows as the Infini object; any other
        // text goes through int.Parse.
        if (columns[8] == "n/a")
            return -1;
        return int.Parse(columns[8]);
    }

    public static float GetSlotCHANCE(int Slot)
    {
        if (!Init)
            Initialize();
        string[] columns = lines[Slot].Split('\t');
        // Commas become dots before an invariant-culture parse, so 0,25 and 0.25 both read as
        // 0.25.
        return float.Parse(columns[9].Replace(',', '.'), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture);
    }

    public static ItemEnum GetSlotITEMENUM(int Slot)
    {
        if (!Init)
            Initialize();
        ItemEnum tag;
        string[] columns = lines[Slot].Split('\t');
        // Matches the table's exact labels, spaces and percent prefixes included; any unknown
        // label becomes CASH.
        switch (columns[7])
        {
            case "CASH":
                {
                    tag = ItemEnum.CASH;
                } break;
            case "GOLD":
                {
                    tag = ItemEnum.GOLD;
                } break;
            case "GRENADE":
                {
                    tag = ItemEnum.GRANADE;
                } break;
            case "MEDKIT":
                {
                    tag = ItemEnum.MEDKIT;
                } break;
            case "INFINITE BULLETS":
                {
                    tag = ItemEnum.INFINITE_BULLETS;
                } break;
            case "NO RELOAD":
                {
                    tag = ItemEnum.NO_RELOAD;
                } break;
            case "ARMOR PIERCING BULLET":
                {
                    tag = ItemEnum.ARMOR_PIERCING_BULLET;
                } break;
            case "50% POWER UP":
                {
                    tag = ItemEnum.POWER_UP;
                } break;
            case "30% FIRE RATE UP":
                {
                    tag = ItemEnum.FIRE_RATE_UP;
                } break;
            case "DOUBLE CASH":
                {
                    tag = ItemEnum.DOUBLE_CASH;
                } break;
            case "DOUBLE EXPERIENCE":
                {
                    tag = ItemEnum.DOUBLE_EXPERIENCE;
                } break;
            case "DOUBLE FATAL":
                {
                    tag = ItemEnum.DOUBLE_FATAL;
                } break;
            default:
                {
                    tag = ItemEnum.CASH;
                } break;
        }
        return tag;
    }

    public static int GetSlotSPINWHEEL(int Slot)
    {
        if (!Init)
            Initialize();
        string[] columns = lines[Slot].Split('\t');
        return int.Parse(columns[1]);
    }

    /// <summary>
    /// Counts from row 1, leaving row 0 out; RandItem and DrumController's copy loops also start at
    /// 1, so their sizes agree.
    /// </summary>
    public static int GetSlotsCountOnSPINWHEEL(int SPINWHEEL)
    {
        int Count = 0;
        for (int i = 1; i < GetSlotsCount(); i++)
        {
            if (GetSlotSPINWHEEL(i) == SPINWHEEL)
            {
                Count++;
            }
        }
        return Count;
    }
}
