/*
 * Forwards an int row id and a column name to SignRewardData's lookup.
 */
using UnityEngine;

public class SignRewardInfo
{

    public static object GetCellValue(int id, string key)
    {
        return SignRewardData.GetValueByKey(id, key);
    }
}
