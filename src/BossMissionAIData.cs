/*
 * Serves per-mission boss AI chances read from a tab-separated table whose rows are split on '\n'
 * and kept in a static array. Text comes from ContentManager under "BOSS_AI". When that returns an
 * empty string, the bundled Resources text asset "Data/BOSS_AI" is used instead. Each getter loads
 * the table lazily on first use, takes the row whose index is the mission number, splits it on
 * tabs and parses one fixed column as a float.
 */
using UnityEngine;
using System;
using System.Globalization;

public class BossMissionAIData : MonoBehaviour
{

    /// <summary>
    /// One entry per '\n'-separated line of the table; a row stays unsplit until a getter reads it.
    /// </summary>
    private static string[] lines;
    private static bool Init = false;

    static TextAsset tsv = null;
    /// <summary>
    /// Runs only once per process; a second call returns at once because Init is already true.
    /// </summary>
    public static void Initialize()
    {
        if (!Init)
        {
            string bossAIContent = ContentManager.LoadContent("BOSS_AI");
            if (bossAIContent != string.Empty)
            {
                lines = bossAIContent.Split('\n');
            }
            else
            {
                // Fallback path: reached only when the content call returns exactly string.Empty,
                // and the bundled asset is read instead.
                tsv = Resources.Load("Data/BOSS_AI") as TextAsset;
                lines = tsv.text.Split('\n');
            }
            Init = true;
        }
    }

    /// <summary>
    /// Same loading as Initialize but skips the Init check, so the array is rebuilt from whatever
    /// content is available now and later getters read the new rows.
    /// </summary>
    public static void ForcedInitialize()
    {
        string bossAIContent = ContentManager.LoadContent("BOSS_AI");
        if (bossAIContent != string.Empty)
        {
            lines = bossAIContent.Split('\n');
        }
        else
        {
            tsv = Resources.Load("Data/BOSS_AI") as TextAsset;
            lines = tsv.text.Split('\n');
        }
        Init = true;
    }

    public static float GetAIWalkChance(int Mission)
    {

        if (!Init)
        {
            Initialize();
        }
        // Mission is used directly as the line index with no offset, so Mission 3 reads the fourth
        // line of the text.
        string[] tempLine = lines[Mission].Split('\t');
        // Invariant culture makes the decimal point '.' on every device locale, so "0.25" parses
        // to 0.25.
        return float.Parse(tempLine[2], NumberStyles.Any, CultureInfo.InvariantCulture);
    }

    public static float GetAIWalkZChance(int Mission)
    {

        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[Mission].Split('\t');
        return float.Parse(tempLine[3], NumberStyles.Any, CultureInfo.InvariantCulture);
    }

    public static float GetAIJump1Chance(int Mission)
    {

        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[Mission].Split('\t');
        // Jump columns run in reverse: jump 1 is column 8, jump 2 is column 7 and jump 3 is column
        // 6.
        return float.Parse(tempLine[8], NumberStyles.Any, CultureInfo.InvariantCulture);
    }
    public static float GetAIJump2Chance(int Mission)
    {

        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[Mission].Split('\t');
        return float.Parse(tempLine[7], NumberStyles.Any, CultureInfo.InvariantCulture);
    }

    public static float GetAIJump3Chance(int Mission)
    {

        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[Mission].Split('\t');
        return float.Parse(tempLine[6], NumberStyles.Any, CultureInfo.InvariantCulture);
    }

    public static float GetAIThrowChance(int Mission)
    {

        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[Mission].Split('\t');
        return float.Parse(tempLine[5], NumberStyles.Any, CultureInfo.InvariantCulture);
    }

    public static float GetAINormalMoveChance(int Mission)
    {

        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[Mission].Split('\t');
        // Column layout used by these getters: 1 normal move, 2 walk, 3 walk Z, 4 special move, 5
        // throw.
        return float.Parse(tempLine[1], NumberStyles.Any, CultureInfo.InvariantCulture);
    }

    public static float GetAISpecialMoveChance(int Mission)
    {

        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[Mission].Split('\t');
        return float.Parse(tempLine[4], NumberStyles.Any, CultureInfo.InvariantCulture);
    }
}
