/*
 * Time constants and conversions between DateTime values and Unix-style second counts measured
 * from a 1970 base. The current timestamp comes from TimeManager's server time. GetNextDateTime
 * finds the next local occurrence of a clock time, and GetNextTimeStamp turns it into seconds.
 */
using UnityEngine;
using System;

public static class UtilTime
{
	public const int ONE_DAY_SECONDS = 24*60*60;
	public const int ONE_HOUR_SECONDS = 60*60;
	public const int ONE_MINUTE_SECONDS = 60;
	
	private static readonly DateTime baseDateTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
	
	public static DateTime GetBaseTime()
	{
		return (baseDateTime);
	}
	
	public static int DeltaSeconds(DateTime a, DateTime b)
	{
		return ((int) a.Subtract(b).TotalSeconds);
	}
	
	public static DateTime GetDateTime(string strTime)
    {
        return Convert.ToDateTime(strTime);
    }

    public static int GetTimeStamp()
    {
		int timestamp = TimeManager.GetServerTime();
		
		return (timestamp);
    }
	
	public static int GetTimeStamp(DateTime dt)
	{
		return (UtilTime.DeltaSeconds (dt, baseDateTime));
	}
	
	public static int GetTimeOfDay(int hour, int minute, int second)
	{
		return (hour*ONE_HOUR_SECONDS + minute*ONE_MINUTE_SECONDS + second);
	}
	
	public static DateTime GetNextDateTime(int hour, int minute, int second)
    {
        DateTime dtNow = DateTime.Now;
        int nToday = (int) dtNow.TimeOfDay.TotalSeconds;

        int nTimeOfDay = GetTimeOfDay(hour, minute, second);
        // A target not yet reached today is used today; otherwise, including an exact match, it
        // moves to tomorrow. At 10:00 (36000) with a target of 09:00 (32400), it gives 32400 +
        // 86400 − 36000 = 82800 seconds.
        int nSeconds = nToday < nTimeOfDay ? nTimeOfDay - nToday : nTimeOfDay + ONE_DAY_SECONDS - nToday;

        return (dtNow.AddSeconds(nSeconds));
    }
	
	public static int GetNextTimeStamp(int hour, int minute, int second)
	{
		DateTime dt = GetNextDateTime(hour, minute, second);
		
		// The time is converted to UTC first, so subtracting the base yields seconds since the UTC
		// epoch.
		return (GetTimeStamp(dt.ToUniversalTime()));
	}
	
	public static DateTime GetServerDateTime()
	{
		int timestamp = TimeManager.GetServerTime();
		// Adding 8 hours gives UTC+8 wall-clock time, in a DateTime whose kind is unspecified.
		DateTime dt = baseDateTime.AddSeconds(timestamp + 8 * 3600);
		
		return dt;
	}
	
	public static DateTime GetServerDateTime(int time)
	{
		int timestamp = time;
		DateTime dt = baseDateTime.AddSeconds(timestamp + 8 * 3600);
		
		return dt;
	}
}
