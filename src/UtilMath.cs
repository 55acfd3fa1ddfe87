/*
 * Static helpers for geometry, number conversion, time display and gold costs. The geometry
 * helpers give signed angles, rectangle overlap and squared distances. The time helpers turn Unix
 * seconds into local DateTime values and build countdown strings from day, hour, minute and second
 * units. The cost helpers divide an amount or a duration and round up to whole gold. The rank
 * lookups read UserData and RankInfo, and the JSON getters read loosely typed values with null
 * defaults.
 */
using UnityEngine;
using System;

public class UtilMath : UnityEngine.Object
{
	public static float V2SignedAngle(Vector2 from, Vector2 to)
	{
		// Vector2.Angle is unsigned, from 0 to 180. The Vector2 arguments become Vector3 with z =
		// 0, so only the cross product's z carries the turn direction. A counterclockwise turn is
		// made negative: from (1,0) to (0,1) gives z = 1, so the result is -90.
		float angle = Vector2.Angle(from, to);
		
		if (Vector3.Cross(from, to).z > 0)
         	angle = -angle;
		
	    return angle;
	}
	
	public static bool IsRectOverlap(Rect r1, Rect r2)
	{
		return (r1.Overlaps(r2, true));
	}
	
	public static bool IsRectIntersect(Vector2 p1, Vector2 size1, Vector2 p2, Vector2 size2, float precission)
	{
		// p1 and p2 act as centres, because the limit is half the summed sizes. A positive
		// precission demands a deeper overlap: with sizes of 2 and centres 1.5 apart, precission 0
		// passes (1.5 ≤ 2) but 0.6 fails (1.5 > 1.4).
		bool conditionX = Mathf.Abs(p2.x - p1.x) <= (size2.x + size1.x) / 2.0f - precission;
		bool conditionY = Mathf.Abs(p2.y - p1.y) <= (size2.y + size1.y) / 2.0f - precission;
		
		return (conditionX && conditionY);
	}
	
	public static int ToInt(float v)
	{
		// The cast truncates toward zero, so -1.7 becomes -1, whereas FloorToInt gives -2.
		int i = (int)v;
		return (i);
	}
	
	public static int ToInt(string sv)
	{
		int i = Int32.Parse(sv);
		return (i);
	}
	
	public static float ToFloat(int v)
	{
		return ((float) v);
	}
	
	public static float ToFloat(string sv)
	{
		float i = float.Parse(sv);
		return (i);
	}
	
	public static int FloorToInt(float f)
	{
		return (int) Math.Floor(f);
	}
	
	public static int CeilToInt(float f)
	{
		return (int) Math.Ceiling(f);
	}
	
	public static float SquareDis(Vector2 p1, Vector2 p2)
	{
		float dx = p1.x - p2.x;
		float dy = p1.y - p2.y;
		return (dx * dx + dy * dy);
	}
	
	public static float SquareDis(Vector3 p1, Vector3 p2)
	{
		float dx = p1.x - p2.x;
		float dy = p1.y - p2.y;
		float dz = p1.z - p2.z;
		return (dx * dx + dy * dy + dz * dz);
	}

    //获取当前unix时间戳
    public static long UnixTimeStempNow()
    {
        // The parsed epoch has an unspecified kind, which ToLocalTime treats as UTC, so both
        // operands are local times. Their tick difference is therefore seconds since the UTC
        // epoch, and the integer division drops any partial second.
        return (System.DateTime.Now.ToLocalTime().Ticks - System.DateTime.Parse("1970-01-01 00:00:00").ToLocalTime().Ticks) / System.TimeSpan.TicksPerSecond;
    }

    //获取当前月份的最大天数
    public static int GetDaysInMonth()
    {
        // Adding Unix seconds to the local-converted epoch gives the current local time;
        // DaysInMonth then returns, for example, 29 for February of a leap year.
        System.DateTime now = (new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).ToLocalTime().AddSeconds(UnixTimeStempNow());
        return System.DateTime.DaysInMonth(now.Year, now.Month);
    }

    public static System.DateTime GetNowDateTime()
    {
        System.DateTime now = (new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).ToLocalTime().AddSeconds(UnixTimeStempNow());
        return now;
    }
	
	public static string FormatTime(long seconds)
	{
		// Zero returns a fixed placeholder instead of formatting the epoch itself.
		if (seconds == 0)
		{
			return "无";
		}
		
       System.DateTime result = (new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).ToLocalTime().AddSeconds(seconds);
       return result.ToString("yyyy.MM.dd.HH.mm.ss");
	}

    public static string FormatTime(long seconds, string formatStr)
    {
        System.DateTime result = (new System.DateTime(1970, 1, 1, 0, 0, 0, 0)).ToLocalTime().AddSeconds(seconds);
        return result.ToString(formatStr);
    }
	
	public static string FormatCdTime(int t)
	{
		// Shows at most two nonzero units, and adds seconds only when fewer than two units were
		// written. Smaller units are dropped, not rounded: 90061 gives "1天1小时" and loses the 1
		// minute 1 second. Units need not be adjacent: 86405 gives "1天5秒", and 125 gives "2分钟5秒".
		if (t <= 0)
		{
			return "0秒";
		}
		
		int[] timeUnits = { 86400, 3600, 60 }; // day, hour, minute
		string[] unitsName = { "天", "小时", "分钟" };
		int time = t;
		int index = 0;
		string retStr = string.Empty;
		
		for (int i = 0; i < timeUnits.Length; ++i)
		{			
			if (index >= 2)
			{
				break;
			}
			
			int unit = timeUnits[i];
			string unitName = unitsName[i];
			int n = time / unit;
			time %= unit;
			
			if (n > 0)
			{
				++index;
				retStr += string.Format("{0:d}{1:s}", n, unitName);
			}
			
			if (time <= 0)
			{
				break;
			}
		}
		
		if (time != 0 && index < 2)
		{
			retStr += string.Format("{0:d}秒", time);
		}
		
		return retStr; 
	}

    public static string FormatColourCdTime(int t, string colour)
    {
        // Same unit selection as FormatCdTime, but colour is placed before each number verbatim,
        // and each number is closed with [-] ahead of its unit name.
        if (t <= 0)
        {
            return colour + "0[-]秒" ;
        }

        int[] timeUnits = { 86400, 3600, 60 }; // day, hour, minute
        string[] unitsName = { "天", "小时", "分钟" };
        int time = t;
        int index = 0;
        string retStr = string.Empty;

        for (int i = 0; i < timeUnits.Length; ++i)
        {
            if (index >= 2)
            {
                break;
            }

            int unit = timeUnits[i];
            string unitName = unitsName[i];
            int n = time / unit;
            time %= unit;

            if (n > 0)
            {
                ++index;
                retStr += string.Format("{0}{1:d}[-]{2:s}", colour, n, unitName);
            }

            if (time <= 0)
            {
                break;
            }
        }

        if (time != 0 && index < 2)
        {
            retStr += colour + string.Format("{0:d}", time) + "[-]秒";
        }

        return retStr;
    }

    public static string getLeftTime(long leftTime)
    {
        // The long is narrowed to int before formatting, and then a fixed suffix is appended.
        return UtilMath.FormatCdTime((int)leftTime) + "前";
    }

    public static string getLeftColorTime(long leftTime, string colorStr)
    {
        return UtilMath.FormatCdTime((int)leftTime) + "前";
    }
	
	public static int ConvertGasToGold(int res)
	{
		// Negative amounts log a warning and cost nothing. Otherwise the cost is rounded up at 150
		// gas per gold, so 151 gives 2.
		if (res < 0)
		{
			UtilLog.LogWarning ("bad gas num when calc:" + res);
			return 0;
		}
		
		if (res == 0)
		{
			return 0;
		}
		
		int gold = CeilToInt (res / 150.0f);
		return (gold);
	}
	
	public static int ConvertMineralToGold(int res)
	{
		if (res < 0)
		{
			UtilLog.LogWarning ("bad mine num when calc:" + res);
			return 0;
		}
		
		if (res == 0)
		{
			return 0;
		}
		
		// Rounds up at 1000 per gold, so 1 gives 1 and 1001 gives 2.
		int gold = CeilToInt (res / 1000.0f);
		return (gold);
	}
	
	public static int ConvertTrainArmyTimeToGold(int time)
	{
		if (time < 0)
		{
			UtilLog.LogWarning ("bad time num when calc train army:" + time);
			return 0;
		}
		
		if (time == 0)
		{
			return 0;
		}
		
		// Rounds up at 300 seconds per gold, so 301 gives 2. The research and build variants below
		// use the same rate but log negatives as errors.
		int gold = CeilToInt (time / 300.0f);
		return (gold);
	}
	
	public static int ConvertResearchTimeToGold(int time)
	{
		if (time < 0)
		{
			UtilLog.LogError ("bad time when calc research:" + time);
			return 0;
		}
		
		if (time == 0)
		{
			return 0;
		}
		
		int gold = CeilToInt (time / 300.0f);
		
		return (gold);
	}
	
	public static int ConvertBuildTimeToGold(int time)
	{
		if (time < 0)
		{
			UtilLog.LogError ("bad time when cacl build:" + time);
			return 0;
		}
		
		if (time == 0)
		{
			return 0;
		}
		
		int gold = CeilToInt (time / 300.0f);
		
		return (gold);
	}
	
	public static string FormatScience(int value)
	{
		string strReturn = string.Empty;
		// The thresholds are strict, so 1000 stays "1000" while 1500 becomes "1.5K" and 2500000
		// becomes "2.5M".
		if (value > 1000000000)
		{
			strReturn = (value / 1e9f).ToString("0.0") + "B";
		}
		else if (value > 1000000)
		{
			strReturn = (value / 1e6f).ToString("0.0") + "M";
		}
		else if (value > 1000)
		{
			strReturn = (value / 1e3f).ToString("0.0") + "K";
		}
		else
		{
			strReturn = value.ToString();
		}
		
		return strReturn;
	}
	
	public static string FormatDouHao(int value)
	{
		string res = string.Empty;
		
	    // Relies on the current culture's currency pattern putting a one-character symbol first;
	    // Substring(1) removes it, so "$1,234" becomes "1,234".
	    res = value.ToString("C0");
	    res = res.Substring(1);
		
		return (res);
	}
	
	public static string GetCurrentJungongName()
	{
		int len = RankInfo.GetMax();
		
		// Finds the first rank whose threshold is above the user's Jungong and returns the rank
		// before it. If no threshold is higher, it returns the top rank. GetCurrentJungongId below
		// returns the matching index.
		for(int i = 1;i <= len; i++)
		{
			if(UserData.Instance.Jungong < RankInfo.GetJunGong(i))
			{
				return RankInfo.GetName(i - 1);
			}
		}
		
		return RankInfo.GetName(len);
	}
	
	public static int GetCurrentJungongId()
	{
		int len = RankInfo.GetMax();
		
		for(int i = 1;i <= len; i++)
		{
			if(UserData.Instance.Jungong < RankInfo.GetJunGong(i))
			{
				return i - 1;
			}
		}
		
		return len;
	}
	
	public static string GetJsonString(object json)
	{
		if (json == null)
		{
			return (string.Empty);
		}
		
		return json.ToString();
	}
	
	public static int GetJsonInt(object json)
	{
		if (json == null)
		{
			return 0;
		}
		
		// json must be a boxed long. Unboxing straight to int would throw InvalidCastException,
		// and a boxed int or double throws here too. Values outside the int range keep only their
		// low 32 bits.
		return ((int) (long) json);
	}
}
