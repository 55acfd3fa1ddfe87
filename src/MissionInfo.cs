/*
 * Typed accessors that read the fields of one mission id from MissionData. Every getter goes
 * through GetCellValue to MissionData.GetValueByKey, so an unknown id or a field the entry lacks
 * arrives as null. Numeric getters then use Convert.ToInt32, which maps null to 0, and string
 * getters use a cast, which keeps null. Missing data therefore reads as 0 or null instead of
 * throwing; for example, GetBuildAmount("1001") is 0 because only 1003 has "buildAmount".
 */
using System;
using System.Collections.Generic;

public class MissionInfo
{
    public static object GetCellValue(string id, string key)
    {
        return MissionData.GetValueByKey(id, key);
    }

    public static string GetBuildingType(string id)
    {
        object value = GetCellValue(id, "buildType");
        return (string)value;
    }

    public static string GetName(string id)
    {
        return (string)GetCellValue(id, "name");
    }

    public static int GetGas(string id)
    {
        return Convert.ToInt32(GetCellValue(id, "food"));
    }

    public static int GetBuildAmount(string id)
    {
        object value = GetCellValue(id, "buildAmount");
        return Convert.ToInt32(value);
    }

    public static string GetSoldierType(string id)
    {
        object value = GetCellValue(id, "soldierType");
        return (string)value;
    }

    public static int GetMineral(string id)
    {
        // 始终取整数值
        return Convert.ToInt32 (GetCellValue (id, "cash"));
    }

    public static int GetExp(string id)
    {
        return Convert.ToInt32(GetCellValue(id, "exp"));
    }
    
    public static BaseMissionGuide.MissionType GetMissionType(string id)
    {
        object value = GetCellValue(id, "type");
        // Convert.ToByte turns a missing type into 0 and throws OverflowException outside 0–255.
        // "1004" stores 17, which gives the MissionType whose underlying value is 17.
        return (BaseMissionGuide.MissionType)Convert.ToByte(value);
    }

    public static string GetDesc( string id )
    {
        object value = GetCellValue(id, "desc");
        return (string)value;
    }

    public static int GetBuildRequireLevel(string id)
    {
        object value = GetCellValue(id, "buildLevel");
        return Convert.ToInt32(value);
    }

    public static List<string> GetUiList(string id)
    {
        object value = GetCellValue(id, "uiList");
        object[] arr = value as object[];
        // Unlike the other getters, this returns null rather than an empty list when "uiList" is
        // absent, which is the case for nine of the thirteen missions.
        if (arr == null) return null;

        List<string> list = new List<string>();
        foreach (object i in arr)
        {
            list.Add((string)i);
        }
        return list;
    }

    public static int GetFubenId(string id)
    {
        object value = GetCellValue(id, "fbId");
        return Convert.ToInt32(value);
    }

    public static int GetSoldierRequireAmount(string id)
    {
        object value = GetCellValue(id, "soldierAmount");
        return Convert.ToInt32(value);
    }

    public static string GetChapter(string id)
    {
        // No MissionData entry has a "UIPath" field, so this returns null for every current id.
        object value = GetCellValue(id, "UIPath");
        return (string)value;
    }

    public static int GetGold(string id)
    {
        object value = GetCellValue(id, "gold");
        // Gives the same result as a plain Convert.ToInt32, since that also maps null to 0; no
        // current entry has "gold".
        return value == null ? 0 : Convert.ToInt32(value);
    }

    public static int GetCurTaskNum(string id)
    {
        // No current entry has "curNum", so this returns 0.
        object value = GetCellValue(id, "curNum");
        return Convert.ToInt32(value);
    }

    public static string GetForecastId(string id)
    {
        object value = GetCellValue(id, "forecastid");
        return (string)value;
    }

    public static int GetResearchRequireLevel(string id)
    {
        object value = GetCellValue(id, "soldierLevel");
        return Convert.ToInt32(value);
    }

    public static string GetRewardsSoldierType(string id)
    {
        object value = GetCellValue(id, "reward_soldierTpye");
        return (string)value;
    }

    public static int GetRewardsSoldierAmount(string id)
    {
        object value = GetCellValue(id, "reward_soldierAmount");
        return Convert.ToInt32(value);
    }

    public static int GetRewardsSoldierLevel(string id)
    {
        object value = GetCellValue(id, "reward_soldierLevel");
        return Convert.ToInt32(value);
    }

    public static int GetVipExp(string id)
    {
        // No current entry has "vip", so this returns 0 for every id.
        object value = GetCellValue(id, "vip");
        return Convert.ToInt32(value);
    }

    public static string GetTips(string id)
    {
        object value = GetCellValue(id, "tips");
        return (string)value;
    }
}
