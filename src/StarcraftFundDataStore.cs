/*
 * Keeps the fund data as static state and exchanges it with the server. GetStarcraftFundData sets
 * IsWaitingDataReturn and sends a request. The reply handler rebuilds Data, counts the claimable
 * items into NewCount, clears the flag and refreshes the panel if it exists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class StarcraftFundDataStore : MonoBehaviour
{
	public static bool IsWaitingDataReturn;

	public static int NewCount;

	public static StarcraftFundData Data = null;

	public static void GetStarcraftFundData()
	{
		StarcraftFundDataStore.IsWaitingDataReturn = true;
		TcpRpc.Call(2106, new List<object>());
	}

	public static void OnStarcraftFundDataReturned(object json)
	{
		Dictionary<string, object> dictionary = (Dictionary<string, object>)json;
		if (StarcraftFundDataStore.Data == null)
		{
			StarcraftFundDataStore.Data = new StarcraftFundData();
		}
		// A reply without desc keeps the previous description.
		if (dictionary.ContainsKey("desc"))
		{
			StarcraftFundDataStore.Data.Desc = dictionary["desc"].ToString();
		}
		StarcraftFundDataStore.Data.State = (StarcraftFundState)Convert.ToInt32(dictionary["buy"]);
		StarcraftFundDataStore.Data.Limitation = string.Format("需达到VIP等级{0}才能购买", dictionary["vip"]);
		// status maps each item id to [state, fund, level]. When the fund is not bought, every
		// item is forced to UnFinish, so "3": [s, 500, 10] becomes Id 3, UnFinish, Fund 500, Level
		// 10.
		Dictionary<string, object> dictionary2 = (Dictionary<string, object>)dictionary["status"];
		StarcraftFundDataStore.Data.Items = new List<StarcraftFundItemData>();
		int num = 0;
		foreach (KeyValuePair<string, object> current in dictionary2)
		{
			List<object> list = (List<object>)current.Value;
			StarcraftFundItemData starcraftFundItemData = new StarcraftFundItemData
			{
				Id = Convert.ToInt32(current.Key),
				State = ((StarcraftFundDataStore.Data.State != StarcraftFundState.Buyed) ? StarcraftFundItemState.UnFinish : ((StarcraftFundItemState)Convert.ToInt32(list[0]))),
				Fund = Convert.ToInt32(list[1]),
				Level = Convert.ToInt32(list[2])
			};
			StarcraftFundDataStore.Data.Items.Add(starcraftFundItemData);
			if (starcraftFundItemData.State == StarcraftFundItemState.Finished)
			{
				num++;
			}
		}
		// NewCount counts Finished items, which can appear only once the fund is bought.
		StarcraftFundDataStore.NewCount = num;
		StarcraftFundDataStore.IsWaitingDataReturn = false;
		// Refreshes only if the panel has been created; otherwise Show applies the data later.
		if (StarcraftFundCtrl.Instance)
		{
			StarcraftFundCtrl.Instance.ApplyData();
		}
	}

	public static void OnStarcraftFundCountReturned(object json)
	{
		// Overwrites NewCount from a separate count reply without touching Data.
		StarcraftFundDataStore.NewCount = Convert.ToInt32(json);
	}

	public static void PurchaseFund()
	{
		TcpRpc.Call(2105, new List<object>());
	}

	public static void PickFund(int id)
	{
		List<object> list = new List<object>();
		list.Add(id);
		TcpRpc.Call(2107, list);
	}

	public static void Clear()
	{
		if (StarcraftFundDataStore.Data == null)
		{
			return;
		}
		if (StarcraftFundDataStore.Data.Items != null)
		{
			StarcraftFundDataStore.Data.Items.Clear();
		}
		StarcraftFundDataStore.Data = null;
	}
}
