/*
 * Rounding and string-to-number helpers that return 0 instead of throwing when parsing fails.
 */
using System;
using UnityEngine;

public static class MathUtil
{
    /*Math Functions*/
    public static int RoundToInt(float value)
    {
        // Midpoints round away from zero, so 2.5 gives 3 and -2.5 gives -3.
        return (int)Math.Round(value, MidpointRounding.AwayFromZero);
    }
    /*Parsers*/
    public static int ParseInt(string value)
    {
        int result = 0;
        // When parsing fails, TryParse leaves result at 0, so bad input returns 0; the warning is
        // logged only in debug builds.
        if (int.TryParse(value, out result) == false && Global.DEBUG)
        {
            Debug.LogWarningFormat("Failed Parse:{0} to int", value);
        }
        return result;
    }
    public static float ParseFloat(string value)
    {
        float result = 0;
        // With InvariantCulture, "1,234.5" parses as 1234.5 whatever the device locale.
        if (float.TryParse(value, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out result) == false && Global.DEBUG)
        {
            Debug.LogWarningFormat("Failed Parse:{0} to float", value);
        }
        return result;
    }
}
