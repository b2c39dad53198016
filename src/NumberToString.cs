/*
 * Formats an integer as a short string with a suffix from K to Z, keeping two decimals of the next
 * lower group when that group is nonzero. The int and long overloads cast to ulong, and one static
 * StringBuilder is shared by all calls.
 */
using UnityEngine;

public class NumberToString
{
    static System.Text.StringBuilder sb = new System.Text.StringBuilder();
    static string[] Numberings = {"", "K", "M", "G", "T", "P", "E", "Z"};

    public static string MakeBigValueString(int value)
    {
        return MakeBigValueString((ulong)value);
    }

    public static string MakeBigValueString(long value)
    {
        return MakeBigValueString((ulong)value);
    }

    public static string MakeBigValueString(ulong value)
    {
        sb.Remove(0, sb.Length);

        ulong scaled = value;
        ulong mod = 0;
        int count = 0;

        // The loop runs only above 1000, so exactly 1000 prints as "1000". mod is kept only from
        // the last division: 1234567 becomes 1234 (count 1), then 1 with mod 234 (count 2), giving
        // "1.23M".
        while (scaled > 1000)
        {
            if (scaled < 1000000)
            {
                mod = scaled % 1000;
            }
            scaled /= 1000;
            count++;
        }

        sb.Append(scaled.ToString());

        if (count == 0) 
        {
            return sb.ToString();
        }

        if (mod == 0)
        {
            if (Numberings.Length > count)
            {
                sb.Append(Numberings[count]);
            }
            return sb.ToString();
        }

        // mod / 10 gives 0 to 99, padded to two digits; 1005 leaves mod 5, so the output is
        // "1.00K".
        sb.Append('.');
        sb.AppendFormat("{0:00}", mod / 10);
        if (Numberings.Length > count)
        {
            sb.Append(Numberings[count]);
        }
        return sb.ToString();
    }
}
