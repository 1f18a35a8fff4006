/*
 * Serves enemy stats from a tab-separated table kept as static lines, loaded lazily the same way
 * as the boss AI table. Text comes from ContentManager under "ENEMIES", or from the bundled
 * "Data/ENEMIES" asset when that returns an empty string. Each getter finds the row from the enemy
 * type and color, splits it on tabs and returns one column. Float columns accept either ',' or '.'
 * as the decimal mark. Integer columns go straight to int.Parse.
 */
using UnityEngine;
using System.Globalization;

public class EnemysData : MonoBehaviour
{

    private static string[] lines;
    private static bool Init = false;

    static TextAsset tsv = null;
    public static void Initialize()
    {
        if (!Init)
        {
            string enemiesContent = ContentManager.LoadContent("ENEMIES");
            if (enemiesContent != string.Empty)
            {
                lines = enemiesContent.Split('\n');
            }
            else
            {
                tsv = Resources.Load("Data/ENEMIES") as TextAsset;
                lines = tsv.text.Split('\n');
            }
            Init = true;
        }
    }

    /// <summary>
    /// Reloads the table even if it was already loaded, so getters called afterwards see the
    /// current content.
    /// </summary>
    public static void ForcedInitialize()
    {
        string enemiesContent = ContentManager.LoadContent("ENEMIES");
        if (enemiesContent != string.Empty)
        {
            lines = enemiesContent.Split('\n');
        }
        else
        {
            tsv = Resources.Load("Data/ENEMIES") as TextAsset;
            lines = tsv.text.Split('\n');
        }
        Init = true;
    }


    public static string GetEnemyDesc(EnemysNormalType NormalType, EnemyColorEnum ColorType)
    {
        if (!Init)
        {
            Initialize();
        }
        // Each type owns a block of six rows that starts one line past a multiple of six, and the
        // color picks the row inside the block. For type 2 and color 3 the row is 2*6 + 1 + 3 =
        // 16.
        string[] tempLine = lines[((((int)NormalType) * 6) + 1) + (int)ColorType].Split('\t');
        // Returns the raw column text without trimming or parsing.
        return tempLine[5];
    }

    public static float GetEnemyHP(EnemysNormalType NormalType, EnemyColorEnum ColorType)
    {
        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[((((int)NormalType) * 6) + 1) + (int)ColorType].Split('\t');
        // Replacing ',' with '.' lets a value entered as "1,5" parse as 1.5 under the invariant
        // culture, the same as "1.5".
        return float.Parse(tempLine[8].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
    }

    public static float GetEnemySPD(EnemysNormalType NormalType, EnemyColorEnum ColorType)
    {
        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[((((int)NormalType) * 6) + 1) + (int)ColorType].Split('\t');
        // Speed is column 9, damage column 10, and attack delay column 11.
        return float.Parse(tempLine[9].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
    }

    public static float GetEnemyDMG(EnemysNormalType NormalType, EnemyColorEnum ColorType)
    {
        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[((((int)NormalType) * 6) + 1) + (int)ColorType].Split('\t');
        return float.Parse(tempLine[10].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
    }
    public static int GetEnemySilverForKill(EnemysNormalType NormalType, EnemyColorEnum ColorType)
    {
        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[((((int)NormalType) * 6) + 1) + (int)ColorType].Split('\t');
        // No comma replacement happens here, so a value such as "1,5" in this column makes
        // int.Parse throw FormatException.
        return int.Parse(tempLine[13]);
    }

    public static int GetEnemyEXP(EnemysNormalType NormalType, EnemyColorEnum ColorType)
    {
        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[((((int)NormalType) * 6) + 1) + (int)ColorType].Split('\t');
        return int.Parse(tempLine[14]);
    }

    public static int GetEnemyARMOR(EnemysNormalType NormalType, EnemyColorEnum ColorType)
    {
        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[((((int)NormalType) * 6) + 1) + (int)ColorType].Split('\t');
        // Armor sits far to the right in column 20, after the reward columns 13 (silver) and 14
        // (experience).
        return int.Parse(tempLine[20]);
    }
    public static float GetEnemyATACKDEALAY(EnemysNormalType NormalType, EnemyColorEnum ColorType)
    {
        if (!Init)
        {
            Initialize();
        }
        string[] tempLine = lines[((((int)NormalType) * 6) + 1) + (int)ColorType].Split('\t');
        return float.Parse(tempLine[11].Replace(',', '.'), NumberStyles.Any, CultureInfo.InvariantCulture);
    }
}
