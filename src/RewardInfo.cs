/*
 * Builds the display list for one login reward by zipping the row's parallel iconName, iconAtlas,
 * amount and mark arrays.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardInfo
{
    public static List<RewardUIInfo> GetRewardUIInfo(int rewardId)
    {
        Dictionary<object, object> obj = (Dictionary<object, object>)LoginRewardData.GetData()[rewardId];
        List<RewardUIInfo> list = new List<RewardUIInfo>();
        object[] icons = (object[])obj["iconName"];
        object[] atlass = (object[])obj["iconAtlas"];
        object[] amounts = (object[])obj["amount"];
        object[] marks = (object[])obj["mark"];
        // The length of iconName drives the loop, so any shorter parallel array throws. The mark
        // value is stored in assetName.
        for (int i = 0; i < icons.Length; i++)
        {
            list.Add(new RewardUIInfo((string)icons[i], (string)atlass[i], System.Convert.ToInt32(amounts[i]), (string)marks[i]));
        }
        return list;
    }
}
