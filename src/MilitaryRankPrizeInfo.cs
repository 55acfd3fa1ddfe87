/// <summary>
/// Reads rank prize values from MilitaryRankPrizeData, converting string ids to int keys.
/// </summary>
public class MilitaryRankPrizeInfo
{
    public static object GetCellValue(string id, string key)
    {
        return MilitaryRankPrizeData.GetValueByKey(System.Convert.ToInt32(id), key);
    }

    public static int GetGoldPrize(int idx)
    {
        // An unknown idx gives null here, so objList[2] throws.
        object[] objList = MilitaryRankPrizeData.GetValueByKey(idx, "rewardMap") as object[];
        return System.Convert.ToInt32(objList[2]);
    }
}
