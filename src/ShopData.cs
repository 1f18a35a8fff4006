/*
 * Loads the SHOP table once, on the first Start or the first lookup, into static state that every
 * caller shares, and returns names from it with each literal backslash-n turned into a real line
 * break.
 */
using UnityEngine;
using MIVEFEN.GoogleDriveAccess;
using MIVEFEN.GoogleDriveAccess.Internal;

public class ShopData : MonoBehaviour
{
    private static bool Initialized = false;
    private static TSVData data;

    void Start()
    {
        Init();
    }

    public static void Init()
    {
        if (!Initialized)
        {
            data = MonoSingleton<TSVManager>.Instance.LoadTSV("SHOP");
            Initialized = true;
        }

        return;
    }

    public static string GetItemsNames(int id)
    {
        Init();
        return data[id]["Name"].Replace(@"\n", "\n");
    }

    public static string GetBoostNames(int id)
    {
        Init();
        // Every category is read from the same table at a fixed row offset: boosts from row 8,
        // gold from row 16 and silver from row 21, so GetGoldNames(2) reads row 18.
        return data[id + 8]["Name"].Replace(@"\n", "\n");
    }

    public static string GetSilverNames(int id)
    {
        Init();
        return data[id + 21]["Name"].Replace(@"\n", "\n");
    }

    public static string GetGoldNames(int id)
    {
        Init();
        return data[id + 16]["Name"].Replace(@"\n", "\n");
    }
}
