using System;

/// <summary>
/// Typed reads of one daily challenge task from TableChallengeTask, shaped like MissionInfo so the
/// guides read a daily task the way they read a main-line one.
/// </summary>
public class ChallengeTaskInfo
{
	static T GetCellValue<T>(string id, string key)
	{
		return DataManager.GetTable<TableChallengeTask>().GetCell<T>(id, key);
	}

	public static string GetName(string id)
	{
		return GetCellValue<string>(id, TableChallengeTask.COL_NAME);
	}

	public static string GetDesc(string id)
	{
		return GetCellValue<string>(id, TableChallengeTask.COL_DESC);
	}

	public static BaseMissionGuide.MissionType GetMissionType(string id)
	{
		return (BaseMissionGuide.MissionType)Convert.ToByte(GetCellValue<int>(id, TableChallengeTask.COL_TYPE));
	}

	public static string GetBuildingType(string id)
	{
		return GetCellValue<string>(id, TableChallengeTask.COL_BUILD_TYPE);
	}

	public static int GetBuildAmount(string id)
	{
		return GetCellValue<int>(id, TableChallengeTask.COL_BUILD_AMOUNT);
	}

	/// <summary>
	/// Minerals are paid under cash, as in MissionData.
	/// </summary>
	public static int GetMineral(string id)
	{
		return GetCellValue<int>(id, TableChallengeTask.COL_CASH);
	}

	/// <summary>
	/// Gas is paid under food, as in MissionData.
	/// </summary>
	public static int GetGas(string id)
	{
		return GetCellValue<int>(id, TableChallengeTask.COL_FOOD);
	}

	public static int GetGold(string id)
	{
		return GetCellValue<int>(id, TableChallengeTask.COL_GOLD);
	}

	public static int GetExp(string id)
	{
		return GetCellValue<int>(id, TableChallengeTask.COL_EXP);
	}

	public static int GetStar(string id)
	{
		return GetCellValue<int>(id, TableChallengeTask.COL_STAR);
	}
}
