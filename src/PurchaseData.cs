/*
 * Loads a tab-separated purchase table into a static array of lines and answers lookups by product
 * ID (column 0) or by store SKU (column 7). The text comes from ContentManager under "IAPS" and
 * falls back to the bundled Data/IAPS resource when that is empty. Row 0 is a header, so searches
 * start at row 1. Columns 1 to 7 are read by the gold, silver, description, price and IAPID
 * getters, and each getter loads the table first if nothing is loaded.
 */
using System;
using UnityEngine;

public class PurchaseData : MonoBehaviour
{
    private static string[] lines = null;
    private static bool Init = false;
    private static TextAsset tsv = null;

    public static void Initialize()
    {
        if (!Init)
        {
            var content = ContentManager.LoadContent("IAPS");
            if (content != string.Empty)
                lines = content.Split('\n');
            else
            {
                tsv = Resources.Load("Data/IAPS") as TextAsset;
                lines = tsv.text.Split('\n');
            }
            Init = true;
        }
    }

    /// <summary>
    /// Same loading as Initialize but ignores the flag, so it reloads on every call.
    /// </summary>
    public static void ForcedInitialize()
    {
        var content = ContentManager.LoadContent("IAPS");
        if (content != string.Empty)
            lines = content.Split('\n');
        else
        {
            tsv = Resources.Load("Data/IAPS") as TextAsset;
            lines = tsv.text.Split('\n');
        }
        Init = true;
    }

    /// <summary>
    /// true reads only the bundled file; false reads only ContentManager with no fallback, and
    /// empty content splits into a single empty line, so no data rows are found.
    /// </summary>
    public static void Initialize(bool old)
    {
        if (!old)
        {
            string content = ContentManager.LoadContent("IAPS");
            lines = content.Split('\n');
        }
        else
        {
            tsv = Resources.Load("Data/IAPS") as TextAsset;
            lines = tsv.text.Split('\n');
        }
        Init = true;
    }

    public static bool NormalPurchaseSKU(string SKU)
    {
        if (!Init)
            Initialize();

        for (int i = 1; i < lines.Length; i++)
        {
            var line = lines[i].Split('\t');

            if (line[7] == SKU)
            {
                return true;
            }
        }


        return false;
    }

    /// <summary>
    /// Returns the first data row whose column 0 equals ID, or -1 when none matches.
    /// </summary>
    private static int GetPurchaseRow(string ID)
    {
        if (!Init)
            Initialize();
        
        int row = -1;
        for (int i = 1; i < lines.Length; i++)
        {
            var line = lines[i].Split('\t');
            
            if (line[0] == ID)
            {
                row = i;
                break;
            }
        }

        return row;
    }

    /// <summary>
    /// Returns the matching row, or 0 (the header row) when none matches, so GetIDByIAPID then
    /// yields the header's first cell.
    /// </summary>
    private static int GetPurchaseRowByIAPID(string IAPID)
    {
        if (!Init)
            Initialize();

        int row = 0;
        for (int i = 1; i < lines.Length; i++)
        {
            var line = lines[i].Split('\t');

            if (line[7] == IAPID)
            {
                row = i;
                break;
            }
        }

        return row;
    }

    public static string GetIDByIAPID(string IAPID)
    {
        if (!Init)
            Initialize();

        var row = GetPurchaseRowByIAPID(IAPID);
        var line = lines[row].Split('\t');
        
        return line[0].Replace("\r", String.Empty);
    }

    /// <summary>
    /// The count includes the header row, plus one empty line if the text ends with a newline.
    /// </summary>
    public static int GetCount()
    {
        if (!Init)
            Initialize();
        return lines.Length;
    }

    /// <summary>
    /// An empty cell gives 0. The ID must be present, since row -1 throws IndexOutOfRangeException,
    /// and non-numeric text throws FormatException.
    /// </summary>
    public static int GetFakeGold(string ID)
    {
        if (!Init)
            Initialize();

        var row = GetPurchaseRow(ID);
        var line = lines[row].Split('\t');
        if (line[1] == String.Empty)
            return 0;

        return int.Parse(line[1]);
    }

    public static int GetRealGold(string ID)
    {
        if (!Init)
            Initialize();

        var row = GetPurchaseRow(ID);
        var line = lines[row].Split('\t');
        if (line[2] == String.Empty)
            return 0;

        return int.Parse(line[2]);
    }

    public static int GetFakeSilver(string ID)
    {
        if (!Init)
            Initialize();

        var row = GetPurchaseRow(ID);
        var line = lines[row].Split('\t');
        if (line[3] == String.Empty)
            return 0;

        return int.Parse(line[3]);
    }

    public static int GetRealSilver(string ID)
    {
        if (!Init)
            Initialize();

        var row = GetPurchaseRow(ID);
        var line = lines[row].Split('\t');
        if (line[4] == String.Empty)
            return 0;

        return int.Parse(line[4]);
    }

    public static string GetDesc(string ID)
    {
        if (!Init)
            Initialize();

        var row = GetPurchaseRow(ID);
        var line = lines[row].Split('\t');

        return line[5];
    }

    public static double GetRealPriceInUSD(string ID)
    {
        if (!Init)
            Initialize();

        var row = GetPurchaseRow(ID);
        if (row == -1)
            return 0;

        var line = lines[row].Split('\t');

        double price = 0;
        // Text that fails to parse leaves price at 0.
        Double.TryParse(line[6], out price);
        return price;
    }

    public static string GetIAPID(string ID)
    {
        if (!Init)
            Initialize();

        var row = GetPurchaseRow(ID);
        if (row == -1)
            return String.Empty;

        var line = lines[row].Split('\t');
        // Column 7 ends the line, so any newline or carriage return left by splitting only on '\n'
        // is stripped.
        return line[7].TrimEnd(Environment.NewLine.ToCharArray()).Replace("\r", String.Empty);
    }

    /// <summary>
    /// Takes a raw row index, where 0 is the header.
    /// </summary>
    public static string GetIAPID(int ID)
    {
        if (!Init)
            Initialize();
        
        var line = lines[ID].Split('\t');
        return line[7].TrimEnd(Environment.NewLine.ToCharArray()).Replace("\r", String.Empty);
    }
}
