/*
 * Holds time-limited gold discounts sent by the server and applies them to the gold price of
 * finishing upgrades, research and training. AnalyzeLoginDiscountsS2CData merges the payload into
 * the static Data map. The getters look up each entry by the string that Table gives for a
 * DiscountsType. getDiscountsGold combines the start time, end time and percent with the server
 * clock to price a gold cost.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoginDiscounts
{
    public enum DiscountsType
    {
        finishUpgrade,
        finishResearch,
        finishTrain,
    }

    /// <summary>
    /// Keyed by the server's field name. Each discount value must be a list of boxed longs in the
    /// order start time, end time, percent, or the (int)(long) casts below throw.
    /// </summary>
    private static Dictionary<string, object> Data = new Dictionary<string,object>();

    private static Dictionary<DiscountsType, string> Table = new Dictionary<DiscountsType,string>() 
    {
        {DiscountsType.finishUpgrade,"finishUpgrade"},
        {DiscountsType.finishResearch, "finishResearch"},
        {DiscountsType.finishTrain, "finishTrain"}
    };

    public static int getLoginRewardKey()
    {
        return 3;
    }
    
    /// <summary>
    /// Merges rather than replaces: keys in the new payload overwrite old ones, keys it lacks keep
    /// their earlier value, and a null payload changes nothing.
    /// </summary>
    public static void AnalyzeLoginDiscountsS2CData(Dictionary<string, object> rwData)
    {
        if (rwData != null)
        {
            foreach (string key in rwData.Keys)
            {
                var data = rwData[key];
                Data[key] = data;
            }
        }
    }

    public static int getDiscountsStartTime(DiscountsType type)
    {
        string key = Table[type];
        if (!Data.ContainsKey(key))
        {
            return 0;
        }
        List<object> dateTimeList = (List<object>)Data[key];
        int startTime = (int)(long)dateTimeList[0];
        return startTime;
    }

    public static int getDiscountsEndTime(DiscountsType type)
    {
        string key = Table[type];
        if (!Data.ContainsKey(key))
        {
            return 0;
        }
        List<object> dateTimeList = (List<object>)Data[key];
        int endTime = (int)(long)dateTimeList[1];
        return endTime;
    }

    /// <summary>
    /// A missing entry yields 100, which getDiscountsGold treats as no discount.
    /// </summary>
    public static int getDiscountsPercent(DiscountsType type)
    {
        string key = Table[type];
        if (!Data.ContainsKey(key))
        {
            return 100;
        }
        List<object> dateTimeList = (List<object>)Data[key];
        int percent = (int)(long)dateTimeList[2];
        return percent;
    }
	
    public static int getDiscountsGold(DiscountsType type, int gold)
    {
        int startTime = getDiscountsStartTime(type);
        int endTime = getDiscountsEndTime(type);
        int discountsPercent = getDiscountsPercent(type);
        int nowTime = TimeManager.GetServerTime();
        // A percent of 100 returns the price unchanged before the time window is even checked.
        if (discountsPercent == 100)
        {
           return gold;
        }

        // Both bounds are inclusive. Example: gold 7 at percent 50 inside the window gives
        // ceil(3.5) = 4, so discounted prices round up; outside the window the full price is
        // returned.
        if (nowTime >= startTime && nowTime <= endTime)
        {
            return (int)Mathf.Ceil((float)(gold*1.0 * discountsPercent) / (100));
        }
        else 
        {
            return gold;    
        }
    }
}
