/*
 * Converts between int arrays and comma-separated text such as "3,0,12". Both methods share one
 * static StringBuilder.
 */
using UnityEngine;

public class StringParser
{
    static System.Text.StringBuilder sb = new System.Text.StringBuilder();

    public static string MakeIntsToSting(int[] IntDatas)
    {
        // Each value is appended with a trailing comma and the last comma is then removed, so an
        // empty array yields "".
        sb.Remove(0, sb.Length);

        for (int i = 0; i < IntDatas.Length; i++)
        {
            sb.AppendFormat("{0},", IntDatas[i]);
        }

        if (sb.Length > 0)
        {
            sb.Remove(sb.Length - 1, 1);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Every slot is first set to default_value, then parts are parsed in order. Parts beyond the
    /// array length are ignored, and slots with no matching part keep the default.
    /// </summary>
    public static void MakeStringToInts(string strValue, ref int[] IntDatas, int default_value = 0)
    {
        for (int i = 0; i < IntDatas.Length; i++) IntDatas[i] = default_value;

        if (strValue != string.Empty)
        {
            string[] parts = strValue.Split(',');

            for (int i = 0; i < parts.Length; i++)
            {
                if (IntDatas.Length > i)
                {
                    // TryParse writes 0 on failure, so the slot is set back to default_value.
                    if (!int.TryParse(parts[i], out IntDatas[i])) IntDatas[i] = default_value;
                }
            }
        }
    }
}
