/*
 * Compares two strings for sorting. With bNaturalSort on, it walks both strings together,
 * comparing each digit run by numeric value and every other character by its code. It uses ordinal
 * order when that setting is off or when either string is null.
 */
using System.Collections.Generic;

namespace Roboreader
{
    /// <summary>
    /// Orders titles and file names: with natural sort on, runs of digits compare by value ("2"
    /// before "10"), otherwise ordinal.
    /// </summary>
    public sealed class TitleComparer : IComparer<string>
    {
        public int Compare(string x, string y)
        {
            if (x == null || y == null) return string.CompareOrdinal(x, y);
            if (!Roboreader.Properties.Settings.Default.bNaturalSort) return string.CompareOrdinal(x, y);
            int i = 0, j = 0;
            while (i < x.Length && j < y.Length)
            {
                if (char.IsDigit(x[i]) && char.IsDigit(y[j]))
                {
                    int iEnd = i, jEnd = j;
                    while (iEnd < x.Length && char.IsDigit(x[iEnd])) iEnd++;
                    while (jEnd < y.Length && char.IsDigit(y[jEnd])) jEnd++;
                    // Leading zeros are dropped so that a longer run is a larger number: "a9"
                    // sorts before "a10" because the runs have lengths 1 and 2. "007" and "7" trim
                    // to the same run and count as equal.
                    string a = x.Substring(i, iEnd - i).TrimStart('0');
                    string b = y.Substring(j, jEnd - j).TrimStart('0');
                    int result = a.Length != b.Length ? a.Length.CompareTo(b.Length) : string.CompareOrdinal(a, b);
                    if (result != 0) return result;
                    i = iEnd;
                    j = jEnd;
                }
                else
                {
                    int result = x[i].CompareTo(y[j]);
                    if (result != 0) return result;
                    i++;
                    j++;
                }
            }
            // When one string runs out first, the one with characters left sorts after, so "ab"
            // comes before "abc".
            return (x.Length - i).CompareTo(y.Length - j);
        }
    }
}
