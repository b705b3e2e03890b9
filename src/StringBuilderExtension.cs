/*
 * StringBuilder extensions plus number and time formatters. AppendNumber writes digits in reverse
 * into the builder and then reverses that span with Swap, so no intermediate string is needed.
 * Most time formatters clear and reuse the shared Global.defaultStringBuilder, so each returns a
 * fresh string via ToString and nothing built there survives the next call. Localized pieces come
 * from LanUtil.GetLanStr templates chosen by numeric id and filled by AppendFormat or
 * string.Format.
 */
using UnityEngine;
using System;
using System.Text;

public static class StringBuilderExtension
{
	/// <summary>
	/// Empties the builder by setting Length to zero. This class calls it in the static form
	/// Clear(sb).
	/// </summary>
	public static void Clear(this StringBuilder value)
	{
		value.Length = 0;
	}

	/// <summary>
	/// Reverses the characters from startIndex to endIndex inclusive, in place. For 2 and 6, half
	/// is 5 / 2 = 2, so pairs 2/6 and 3/5 are swapped and 4 stays.
	/// </summary>
	public static void Swap(this StringBuilder sb, int startIndex, int endIndex)
	{
		if (endIndex < startIndex)
		{
			Debug.LogError("Invalid index.");
			return;
		}

		int half = (endIndex - startIndex + 1)/2;
		for (int i = 0; i < half; ++i)
		{
			char tmp = sb[startIndex + i];
			sb[startIndex + i] = sb[endIndex - i];
			sb[endIndex - i] = tmp;
		}
	}

	/// <summary>
	/// Lookup from a digit value 0–9 to its character.
	/// </summary>
	private static char[] charToInt = new char[10] {'0', '1', '2', '3', '4', '5', '6', '7', '8', '9'};
	
	/// <summary>
	/// Example -305: digits go in as '5', '0', '3', then '-', giving "503-" after whatever was
	/// already in the builder. Swap then turns that span into "-305", leaving the earlier text
	/// untouched.
	/// </summary>
	public static StringBuilder AppendNumber(this StringBuilder sb, int number)
    {
		int start = sb.Length;

	    bool isNegative;
		uint unumber;
        if (number < 0)
		{
			// Negating int.MinValue would overflow, so that value is cast directly. In the default
			// unchecked context, casting -2147483648 to uint yields 2147483648, its magnitude.
			unumber = (uint)(number == int.MinValue ? number : -number);
			isNegative = true;
		}
		else
		{
			unumber = (uint)number;
            isNegative = false;
        }

        // The do-while writes at least one digit, so zero appends "0".
        do
		{
            sb.Append(charToInt[unumber % 10]);
			unumber /= 10;
		} while (unumber != 0);
		
		if (isNegative)
		{
			sb.Append('-');
		}

		Swap(sb, start, sb.Length - 1);
		return sb;
    }

    /// <summary>
    /// 战力时间格式
    /// 1天2时3分4秒
    /// 2时3分4秒
    /// 3分4秒
    /// 4秒
    /// </summary>
    public static string FormatPassedTime1(int secend)
    {
        // Trace for 93784: second is 4, minute 1563, hour 26 and day 1, then h is 2 and min is 3.
        // Only leading zero units are skipped; once a larger unit is shown, smaller ones follow
        // even when zero, so 3600 appends the 4706, 4702 and 4372 templates with 1, 0 and 0.
        int second = secend % 60;
        int minute = secend / 60;
        int hour = minute / 60;
        int day = hour / 24;

        int h = hour % 24;
        int min = minute % 60;

        StringBuilder sb = Global.defaultStringBuilder;
        Clear(sb);
        if (day > 0)
        {
            sb.AppendFormat(LanUtil.GetLanStr(4705), day);
            sb.AppendFormat(LanUtil.GetLanStr(4706), h);
            sb.AppendFormat(LanUtil.GetLanStr(4702), min);
            sb.AppendFormat(LanUtil.GetLanStr(4372), second);
            return sb.ToString();
        }
        if (h > 0)
        {
            sb.AppendFormat(LanUtil.GetLanStr(4706), h);
            sb.AppendFormat(LanUtil.GetLanStr(4702), min);
            sb.AppendFormat(LanUtil.GetLanStr(4372), second);

            return sb.ToString();
        }
        if (min > 0)
        {
            sb.AppendFormat(LanUtil.GetLanStr(4702), min);
            sb.AppendFormat(LanUtil.GetLanStr(4372), second);

            return sb.ToString();
        }
        sb.AppendFormat(LanUtil.GetLanStr(4372), second);

        return sb.ToString();

    }

    /// <summary>
    /// Unsigned version of the reverse-then-swap approach, with no sign step. For 120, "021" is
    /// appended and then swapped to "120".
    /// </summary>
    public static StringBuilder AppendNumber(this StringBuilder sb, uint unumber)
    {
        int start = sb.Length;

        do
        {
            sb.Append(charToInt[unumber % 10]);
            unumber /= 10;
        } while (unumber != 0);

        Swap(sb, start, sb.Length - 1);
        return sb;
    }

    public static string NumberToString(float number)
    {
        // Rounds to the nearest integer before converting, so no fraction is shown.
        return Mathf.RoundToInt(number).ToString();
    }

	/// <summary>
	/// Minutes are not split into hours, so 3725 seconds gives "62:05". D2 pads the seconds to two
	/// digits.
	/// </summary>
	public static string TimeToString(float time)
	{
		StringBuilder sb = Global.defaultStringBuilder;
		Clear(sb);

		uint seconds = (uint)Mathf.RoundToInt(time);
		uint minute = seconds/60;
		uint second = seconds%60;
		AppendNumber(sb, minute);
		sb.Append(":");
		sb.AppendFormat("{0:D2}", second);
		return sb.ToString();
	}

    public static string TimeToString2(this int time)
    {
        return TimeToString2((float)time);
    }

    /// <summary>
    /// Hours are not wrapped at 24, and D2 only sets a minimum width, so 90061 seconds gives
    /// "25:01:01".
    /// </summary>
    public static string TimeToString2(this float time)
    {
        StringBuilder sb = Global.defaultStringBuilder;
        Clear(sb);

        int seconds = MathUtil.RoundToInt(time);
        //小时
        int hour = seconds / (60 * 60);
        int minute = (seconds % (60 * 60)) / 60;
        int second = (seconds % (60 * 60)) % 60;

        sb.AppendFormat("{0:D2}", (uint)hour);
        sb.Append(":");
        sb.AppendFormat("{0:D2}", (uint)minute);
        sb.Append(":");
        sb.AppendFormat("{0:D2}", (uint)second);

        return sb.ToString();
    }

    /// <summary>
    /// Picks the shape by size. With hours, the hour is unpadded, so 3723 gives "1:02:03". Under an
    /// hour but with minutes, it gives "mm:ss". Under a minute, it gives "00:ss" wrapped in the
    /// [ff0000] and [-] markers.
    /// </summary>
    public static string TimeToString3(float time)
    {
        int seconds = MathUtil.RoundToInt(time);
        //小时
        int hour = seconds / (60 * 60);
        int minute = (seconds % (60 * 60)) / 60;
        int second = (seconds % (60 * 60)) % 60;

        StringBuilder sb = Global.defaultStringBuilder;
        Clear(sb);
        if (hour > 0)
        {
            sb.Append(hour);
            sb.Append(":");
            sb.AppendFormat("{0:D2}", (uint)minute);
            sb.Append(":");
            sb.AppendFormat("{0:D2}", (uint)second);
        }
        else if (hour <= 0 && minute > 0)
        {
            sb.AppendFormat("{0:D2}", (uint)minute);
            sb.Append(":");
            sb.AppendFormat("{0:D2}", (uint)second);
        }
        else
        {
            sb.Append("[ff0000]");
            sb.Append("00:");
            sb.AppendFormat("{0:D2}", (uint)second);
            sb.Append("[-]");
        }

        return sb.ToString();
    }

    /// <summary>
    /// Splits the seconds into whole days and the remainder within the day. Template 4705 is
    /// prefixed only when day is above zero, so 90061 gives that template with 1 followed by
    /// "01:01:01".
    /// </summary>
    public static string TimeToString4(this float time)
    {
        int seconds = MathUtil.RoundToInt(time);
        int day = seconds / (24 * 60 * 60);
        int hour = (seconds % (24 * 60 * 60)) / (60 * 60);
        int minute = ((seconds % (24 * 60 * 60)) % (60 * 60)) / 60;
        int second = ((seconds % (24 * 60 * 60)) % (60 * 60)) % 60;

        StringBuilder sb = Global.defaultStringBuilder;
        Clear(sb);
        if (day > 0)
        {
            sb.AppendFormat(LanUtil.GetLanStr(4705), day);
        }
        sb.AppendFormat("{0:D2}", (uint)hour);
        sb.Append(":");
        sb.AppendFormat("{0:D2}", (uint)minute);
        sb.Append(":");
        sb.AppendFormat("{0:D2}", (uint)second);

        return sb.ToString();
    }

    /// <summary>
    /// Seconds are dropped after rounding, so 3599 seconds gives "00:59".
    /// </summary>
    public static string TimeToString5(this float time)
    {
        int seconds = MathUtil.RoundToInt(time);
        //小时
        int hour = seconds / (60 * 60);
        int minute = (seconds % (60 * 60)) / 60;

        StringBuilder sb = Global.defaultStringBuilder;
        Clear(sb);
        sb.AppendFormat("{0:D2}", (uint)hour);
        sb.Append(":");
        sb.AppendFormat("{0:D2}", (uint)minute);

        return sb.ToString();
    }

	/// <summary>
	/// Like TimeToString, but through templates 4702 and 4703; minutes are still not split into
	/// hours.
	/// </summary>
	public static string TimeToString6(float time)
	{
		StringBuilder sb = Global.defaultStringBuilder;
		Clear(sb);

		uint seconds = (uint)Mathf.RoundToInt(time);
		uint minute = seconds / 60;
		uint second = seconds % 60;
        sb.AppendFormat(LanUtil.GetLanStr(4702), minute);
        sb.AppendFormat(LanUtil.GetLanStr(4703), second);
		return sb.ToString();
	}
    public static string TimeToString7(long time, TimePrecision timePrecision)
    {
        StringBuilder sb = Global.defaultStringBuilder;
        Clear(sb);
        // TimeConverter reads the value as whole seconds, and months are counted as 30-day blocks.
        // From 30 days on, only template 4704 with the month count is written.
        TimeSpan ts = TimeConverter.ConvertUnixTimeToTimeDuration(time);
        int day = ts.Days;
        int month = day / 30;
        int hour = ts.Hours;
        int minut = ts.Minutes;
        if (month > 0)
        {
            sb.AppendFormat(LanUtil.GetLanStr(4704), month);
            return sb.ToString();
        }
        // Lowest precision shows only the largest nonzero unit among day and hour, else minutes.
        // For 100000 seconds (1 day, 3 h, 46 min), template 4705 gets 1.
        if (timePrecision == TimePrecision.UseLowestPrecision)
        {
            if (day > 0)
            {
                sb.AppendFormat(LanUtil.GetLanStr(4705), day);
            }
            else if (hour > 0)
            {
                sb.AppendFormat(LanUtil.GetLanStr(4706), hour);
            }
            else
            {
                sb.AppendFormat(LanUtil.GetLanStr(4702), minut);
            }
        }
        else
        {
            // These checks rely on the numeric order of the TimePrecision values. Day and hour are
            // appended when nonzero and the precision is at least that unit; minutes only when the
            // precision is exactly Minute.
            if ((int)timePrecision >= (int)TimePrecision.Day && day > 0)
            {
                sb.AppendFormat(LanUtil.GetLanStr(4705), day);
            }
            if ((int)timePrecision >= (int)TimePrecision.Hour && hour > 0)
            {
                sb.AppendFormat(LanUtil.GetLanStr(4706), hour);
            }
            if ((int)timePrecision == (int)TimePrecision.Minute)
            {
                sb.AppendFormat(LanUtil.GetLanStr(4702), minut);
            }
            // If every unit was skipped, Hour and Day precision still write their template with 0.
            if (sb.Length == 0)
            {
                if ((int)timePrecision == (int)TimePrecision.Hour)
                {
                    sb.AppendFormat(LanUtil.GetLanStr(4706), 0);
                }
                else if ((int)timePrecision == (int)TimePrecision.Day)
                {
                    sb.AppendFormat(LanUtil.GetLanStr(4705), 0);
                }
            }
        }

        return sb.ToString();
    }


    public static string TimeToString8(long timeUx)
    {
        // Shifts the 1970 epoch into the current time zone, adds the seconds, and formats with a
        // fixed month, day and clock pattern.
        return TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(timeUx).ToString("MM月dd日 HH:mm:ss");
    }
    /// <summary>
    /// 战力时间格式
    /// 1天/1小时/1分钟
    /// </summary>
    public static string FormatPassedTime(int second)
    {
        string str;
        // Counts are truncated to whole units. For 5400 seconds, minute is 90 and h is 1, so
        // template 2510 gets "1". Under an hour the minutes go to 2530, and from 24 hours on the
        // days go to 2511.
        int minute = second / 60;
        int h = minute / 60;
        int d = h / 24;
        if (h < 1)//小于一小时
        {
            str = string.Format(LanUtil.GetLanStr(2530), minute.ToString());
        }
        else if (h >= 1 && h < 24)//小于一天
        {
            str = string.Format(LanUtil.GetLanStr(2510), h.ToString());
        }
        else
        {
            str = string.Format(LanUtil.GetLanStr(2511), d.ToString());
        }
        return str;
    }
	/// <summary>
	/// 返回时间戳的 月-日
	/// </summary>
	public static string GetTimeFormat(int time)
	{
		System.DateTime dateTime = System.DateTime.MinValue;
		// GetTimeFormat and GetTimeFormat1 read time as seconds since 1970, shifted into the
		// current time zone.
		dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(time);
		return string.Format(LanUtil.GetLanStr(129500), dateTime.Month, dateTime.Day);
	}

	/// <summary>
	/// 返回时间戳的 月-日-小时-分钟
	/// </summary>
	public static string GetTimeFormat1(this int time)
	{
		System.DateTime dateTime = System.DateTime.MinValue;
		dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(time);
        string h = GetTimeStr(dateTime.Hour);
        string min = GetTimeStr(dateTime.Minute);
		return string.Format(LanUtil.GetLanStr(129501), dateTime.Month, dateTime.Day, h, min);
	}
    public static string GetTimeFormat2(long time)
    {
        System.DateTime dateTime = System.DateTime.MinValue;
        // This variant adds milliseconds rather than seconds, so time must be a millisecond count.
        dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddMilliseconds(time);
        string y = GetTimeStr(dateTime.Year);
        string ms = GetTimeStr(dateTime.Month);
        string d = GetTimeStr(dateTime.Day);
        string h = GetTimeStr(dateTime.Hour);
        string min = GetTimeStr(dateTime.Minute);
        return string.Format(LanUtil.GetLanStr(2008), y, ms, d, h, min);

    }
    public static string GetTimeFormat3(int time)
    {
        System.DateTime dateTime = System.DateTime.MinValue;
        dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddSeconds(time);
        string y = GetTimeStr(dateTime.Year);
        string ms = GetTimeStr(dateTime.Month);
        string d = GetTimeStr(dateTime.Day);
        string h = GetTimeStr(dateTime.Hour);
        string min = GetTimeStr(dateTime.Minute);
        string s = GetTimeStr(dateTime.Second);
        return string.Format(LanUtil.GetLanStr(129517), y, ms, d, h, min, s);

    }

    /// <summary>
    /// Pads values below 10 with one leading zero, so 7 gives "07". It clears the shared builder,
    /// so its result must be taken before anything else is built there; the GetTimeFormat methods
    /// call it before string.Format.
    /// </summary>
    private static string GetTimeStr(int time)
    {
        StringBuilder sb = Global.defaultStringBuilder;
        Clear(sb);
        if (time < 10)
        {
            sb.Append("0");
        }
        AppendNumber(sb, time);
        return sb.ToString();
    }


    public static string FormatPassedTime2(this int secend)
    {
        int minute = secend / 60;
        int second = minute % 60;
        int hour = minute / 60;
        int day = hour / 24;

        int h = hour % 24;

        // Unlike FormatPassedTime1, templates 4705, 4706 and 4702 are all appended even when day
        // or h is zero.
        StringBuilder sb = Global.defaultStringBuilder;
        Clear(sb);
        sb.AppendFormat(LanUtil.GetLanStr(4705), day);
        sb.AppendFormat(LanUtil.GetLanStr(4706), h);
        sb.AppendFormat(LanUtil.GetLanStr(4702), second);

        return sb.ToString();
    }
};
