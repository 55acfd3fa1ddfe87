using System;
using System.Collections.Generic;

public class BuildNumLimitInfo
{
	/// <summary>
	/// Highest castle level; limits are read at this level for the maximum, and scans stop here
	/// inclusive.
	/// </summary>
	static int MAIN_CASTLE_MAX_LEVEL = 20;

	/// <summary>
	/// Filled lazily on first lookup; an empty table triggers a reload.
	/// </summary>
	static Dictionary<object,object> data = new Dictionary<object,object>();
	static void InitData()
	{
		data = BuildNumLimitData.GetData();
	}
	
	public static int GetLimitNum(int level, string buildId)
	{
		if (data.Count <= 0)
			InitData();
		Dictionary<object, object> dict = (Dictionary<object, object>)data[buildId];
		if (dict.Count <= 0)
		{
			UtilLog.LogError("Wrong buildId!");
			return -1;
		}
		// Limits are stored per level, e.g. level 5 reads key "count_limit_5".
		string limit_count_key = string.Format("count_limit_{0}", level);
		int num = (int)dict[limit_count_key];
		return num;
	}

	public static int GetMaxLevelNum(string buildType)
	{
		return GetLimitNum(MAIN_CASTLE_MAX_LEVEL, buildType);
	}

	public static int GetNextCastleLevel(string buildType, int curCastleLvl, int curNum)
	{
		if (data.Count <= 0)
			InitData();
		Dictionary<object, object> dict = (Dictionary<object, object>)data[buildType];
		// Finds the first level at or above curCastleLvl whose limit exceeds curNum; e.g. curNum 2
		// with limits 2, 2, 3 from level 3 gives 5, otherwise -1.
		for (int i = curCastleLvl; i <= MAIN_CASTLE_MAX_LEVEL; i++)
		{
			if (GetLimitNum(i, buildType) > curNum)
				return i;
		}
		return -1;
	}
}
