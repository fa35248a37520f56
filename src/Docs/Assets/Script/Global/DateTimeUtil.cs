/*
 * Renders Unix seconds as UTC+8 time by adding them to an epoch set at 08:00, so 0 gives
 * "1970-01-01 08:00:00".
 */
using System;
using System.Globalization;

//unix 时间戳(秒) => 东八区时间
public class DateTimeUtil
{
	private static DateTime e8 = new DateTime(1970, 1, 1, 8, 0, 0);

	public static string time_to_string_e8(double t)
	{
		return e8.AddSeconds(t).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
	}

	public static string time_to_string_e8_short(long t)
	{
		return e8.AddSeconds(t).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
	}
}
