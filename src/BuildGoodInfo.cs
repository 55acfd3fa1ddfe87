/*
 * Maps a building id to its shop id through BuildGoodData, giving null when either is absent.
 */
using UnityEngine;

public class BuildGoodInfo
{

    public static object GetCellValue(string id, string key)
    {
        return BuildGoodData.GetValueByKey(id, key);
    }
    public static string GetBuildGoodId(string id)
    {

        return (string)BuildGoodInfo.GetCellValue(id, "shopId");
    }
}
