/*
 * Looks up special in-app purchase rows in a tab-separated Resources text asset, which is loaded
 * and split into lines once, on first use. The lookups skip row 0 as a header. Column 0 holds the
 * item ID, column 6 the USD price and column 7 the IAP ID. Every public method calls Initialize
 * itself, so callers need no setup order.
 */
using UnityEngine;

public class SpecialPurchaseData : MonoBehaviour {

    private static UnityEngine.TextAsset tsv = null;
    private static string[] lines;
    /// <summary>
    /// Set even when the asset fails to load, so a missing file is never retried and lines stays
    /// null.
    /// </summary>
    private static bool Init = false;


    public static void Initialize()
    {
        if (!Init)
        {
            tsv = Resources.Load("Data/SpecialIAPS") as UnityEngine.TextAsset;
            if (tsv != null)
            {
                lines = tsv.text.Split(new char[] { '\n' });
            }

            Init = true;
        }
    }

    private static int GetPurchaseRowByIAPID(string IAPID)
    {
        if (!Init)
        {
            Initialize();
        }

        int line = -1;
        if (lines != null)
        {
            for (int i = 1; i < lines.Length; i++)
            {
                string[] columns = lines[i].Split('\t');
                // Splitting on '\n' leaves a trailing '\r' on CRLF files, so it is stripped before
                // the comparison.
                if (columns[7].Replace("\r", string.Empty) == IAPID)
                {
                    line = i;
                    return line;
                }
            }
        }
        return line;
    }

    public static int GetCount()
    {
        if (!Init)
        {
            Initialize();
        }
        if (lines == null)
        {
            return 0;
        }
        // The count includes the header row and any empty line after a final newline.
        return lines.Length;
    }

    public static string GetWeaponIDByIAPID(string IAPID)
    {
        if (!Init)
        {
            Initialize();
        }
        int line = GetPurchaseRowByIAPID(IAPID);
        if (line == -1)
        {
            return string.Empty;
        }
        string[] columns = lines[line].Split('\t');
        return columns[0];
    }


    public static double GetRealPriceInUSD(string ID)
    {
        if (!Init)
        {
            Initialize();
        }
        int line = GetPurchaseRow(ID);
        string[] columns = lines[line].Split('\t');
        double price = 0;
        // A price that does not parse yields 0.
        double.TryParse(columns[6], out price);
        return price;
    }

    private static int GetPurchaseRow(string ID)
    {
        if (!Init)
        {
            Initialize();
        }
        // Returns 0 when no row matches, so callers then read the header row.
        int line = 0;

        for (int i = 1; i < lines.Length; i++)
        {
            string[] columns = lines[i].Split('\t');
            if (columns[0] == ID)
            {
                line = i;
                return line;
            }
        }
        return line;
    }

    public static string GetIAPID(int ID)
    {
        if (!Init)
        {
            Initialize();
        }
        string[] columns = lines[ID].Split('\t');
        return columns[7].TrimEnd(System.Environment.NewLine.ToCharArray()).Replace("\r", string.Empty);
    }

    public static string GetIAPID(string ID)
    {
        if (!Init)
        {
            Initialize();
        }

        int line = GetPurchaseRow(ID);
        string[] columns = lines[line].Split('\t');
        return columns[7].TrimEnd(System.Environment.NewLine.ToCharArray()).Replace("\r", string.Empty);
    }


}
