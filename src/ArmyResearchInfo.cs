using System;
using System.Collections.Generic;

/// <summary>
/// Typed reads of ArmyResearchData. Keys are the soldier type and the target level, as in
/// "s002_01"; Cost lists mineral, gas, gold and dark matter in that order.
/// </summary>
public class ArmyResearchInfo
{
	public static object GetCellValue(string id, string key)
	{
		return ArmyResearchData.GetValueByKey(id, key);
	}

	public static List<int> GetCost(string id)
	{
		List<int> cost = new List<int>();
		object[] values = GetCellValue(id, "Cost") as object[];
		if (values == null)
		{
			return cost;
		}
		foreach (object value in values)
		{
			cost.Add(Convert.ToInt32(value));
		}
		return cost;
	}

	/// <summary>
	/// Research time in seconds.
	/// </summary>
	public static int GetCostTime(string id)
	{
		return Convert.ToInt32(GetCellValue(id, "CostTime"));
	}

	/// <summary>
	/// Level the research building must have for this research.
	/// </summary>
	public static int GetLevelLimit(string id)
	{
		return Convert.ToInt32(GetCellValue(id, "LevelLimit"));
	}
}
