/*
 * Static helpers read one vip level's cells through TableVip and convert them to numbers, and
 * GetVipIds lists the levels.
 */
using System;
using System.Collections.Generic;

public class VipInfo
{
	public VipInfo()
	{
	}

	/// <summary>
	/// Asks GetCell for object so the cell comes back unconverted, and a missing row or column
	/// gives null.
	/// </summary>
	public static object GetCellValue(int id, string key)
	{
		return DataManager.GetTable<TableVip>().GetCell<object>(id, key);
	}

	public static float GetFreePopulationPercent(int id)
	{
		return (float)Convert.ToDouble(VipInfo.GetCellValue(id, "freePopulationPercent"));
	}

	public static int GetFreeBuildTime(int id)
	{
		// Convert.ToInt32(null) is 0, so a missing cell reads as 0 here and in the other getters.
		return Convert.ToInt32(VipInfo.GetCellValue(id, "freeBuildTime"));
	}

	public static int GetFreeArenaFightCnt(int id)
	{
		return Convert.ToInt32(VipInfo.GetCellValue(id, "freeArenaFightCnt"));
	}

	public static int GetFreeTrainTime(int id)
	{
		return Convert.ToInt32(VipInfo.GetCellValue(id, "freeTrainTime"));
	}

	public static int GetRechargeAmount(int id)
	{
		return Convert.ToInt32(VipInfo.GetCellValue(id, "rechargeAmount"));
	}

	public static int GetFreeLotteryCnt(int id)
	{
		return Convert.ToInt32(VipInfo.GetCellValue(id, "freeLotteryCnt"));
	}

	public static int GetFreeBuilderAmount(int id)
	{
		return Convert.ToInt32(VipInfo.GetCellValue(id, "freeBuilderAmount"));
	}

	public static List<int> GetVipIds()
	{
		List<int> allIDList = DataManager.GetTable<TableVip>().GetAllIDList();
		// Removes only the first level equal to 0, leaving level 0 out of the returned ids.
		allIDList.Remove(0);
		return allIDList;
	}
}
