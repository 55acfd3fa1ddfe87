/*
 * Reads the rank reward table that RankRewardData supplies, keyed by level, and returns the first
 * id in a row's firstReward or dailyReward array, or 0 when the row or array is empty.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankRewardInfo
{
    /// <summary>
    /// Set once, when the class is first used. Both getters index it directly, so an unknown level
    /// throws instead of returning 0.
    /// </summary>
    public static Dictionary<object, object> data = RankRewardData.GetData();

    public static int GetMax()
    {
        return data.Count;
    }

    public static int GetFirstRewardByLevel(int level)
    {
        Dictionary<object, object> obj = (Dictionary<object, object>)data[level];
        if (obj.Count <= 0)
        {
            UtilLog.LogError("Wrong goodId!");
            return 0;
        }

        object[] rewardIds = (object[])obj["firstReward"];
        if (rewardIds.Length == 0)
        {
            return 0;
        }

        return System.Convert.ToInt32(rewardIds[0]);
    }

    public static int GetDailyRewardByLevel(int level)
    {
        Dictionary<object, object> obj = (Dictionary<object, object>)data[level];
        if (obj.Count <= 0)
        {
            UtilLog.LogError("Wrong goodId!");
            return 0;
        }

        object[] rewardIds = (object[])obj["dailyReward"];
        if (rewardIds.Length == 0)
        {
            return 0;
        }

        return System.Convert.ToInt32(rewardIds[0]);
    }
}
