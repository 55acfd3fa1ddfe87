/*
 * Wraps DiscountData with typed getters that unbox its fields to ints; an id outside 1 to 10
 * throws here instead of returning null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class DiscountInfo  {
    //************************************Get******************************************
	static Dictionary<object, object> GetCellVale(int id) 
	{
		Dictionary<object, object> data = DiscountData.GetData();
		// Unlike DiscountData.GetValueByKey, a missing id throws KeyNotFoundException.
		return (Dictionary<object, object>)data[id];
	}
    public static List<int> GetGoodsInfo(int id)
    {
        Dictionary<object, object> szDic = (Dictionary<object, object>)GetCellVale(id)["rewardIdList"];
        List<int>  List = new List<int>();
        foreach (KeyValuePair<object, object> kv in szDic)
        {
            // Each pair becomes id then count, so the list holds twice the entries, 8 for id 1.
            List.Add(Convert.ToInt32(kv.Key));
            List.Add(Convert.ToInt32(kv.Value)); 
        }
        return List;
    }
    public static int  GetPrice(int id)
    {
        object[] tempOjb =  (object[])GetCellVale(id)["price"];
        // Index 2 is the only nonzero slot, so id 2 gives 98.
        int price = Convert.ToInt32(tempOjb[2]);
        return price;
    }

    /// <summary>
    /// id为1的值和finalReward一致
    /// </summary>
    /// <returns></returns>
    public static int GetFinalRewardId()
    {
        object[] tempOjb = (object[])GetCellVale(1)["finalRewardIdList"];
        return Convert.ToInt32(tempOjb[0]);
    }
}
