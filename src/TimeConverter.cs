/*
 * Converts Unix-epoch values to a DateTime shifted by a whole-hour offset set through
 * SetDateTimeOffset, or to a TimeSpan.
 */
using UnityEngine;
using System;

public static class TimeConverter
{
    private static int _dateTimeOffset = 0;

    /// <summary>
    /// 设定当地此时的时间偏移
    /// </summary>
    public static void SetDateTimeOffset(int offset)
    {
        _dateTimeOffset = offset;
    }

    public static DateTime ConvertUnixTimeToDateTime(long d)
    {
        DateTime dtDateTime = new DateTime(1970, 1, 1);
        dtDateTime = dtDateTime.AddMilliseconds(d);
        dtDateTime = dtDateTime.AddHours(_dateTimeOffset);
        return dtDateTime;
    }
    public static TimeSpan ConvertUnixTimeToTimeDuration(long d)
    {
        // TimeSpan ticks are 100 ns, so multiplying by 10,000,000 treats d as seconds. A value of
        // 90 becomes 1 minute 30 seconds.
        long millisecond = d * 10000000L;
        TimeSpan ts = new TimeSpan(millisecond);
        return ts;
    }
}
