using System;
using System.Globalization;

/// <summary>
/// Shortens large numbers for labels: 950 stays "950", 1234 reads "1.2K", 3400000 reads "3.4M".
/// </summary>
public static class BigNumbersHelper
{
    private static readonly string[] Suffixes = { "", "K", "M", "B", "T" };

    /// <summary>
    /// Divides by the absolute value, so -1234 gives "-1.2K". Division stops at T, so
    /// 5000000000000000 reads "5000T".
    /// </summary>
    public static string GetConvertedNumber(long number)
    {
        double value = number;
        int suffix = 0;
        while (Math.Abs(value) >= 1000 && suffix < Suffixes.Length - 1)
        {
            value /= 1000;
            suffix++;
        }

        return suffix == 0 ? number.ToString(CultureInfo.InvariantCulture) : value.ToString("0.#", CultureInfo.InvariantCulture) + Suffixes[suffix];
    }
}
