/*
 * Typed static wrappers over EvpBaseData.GetData: each looks up a base id and casts one field out.
 * GetMineral, GetGas, GetGold and GetDark read resourceMap indexes 0, 1, 2 and 3.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
///  !!!意义同 EvpBaseData 
/// </summary>
public  class EvpBaseInfo : ScriptableObject
{
    /// <summary>
    /// 获取矿石初始值
    /// </summary>
    /// <returns>The mineral.</returns>
    /// <param name="id">基地ID</param>
	public static int GetMineral(int id)
	{
		Dictionary<object,object> data=EvpBaseData.GetData();
		// Indexes the table directly with no try, so unlike EvpBaseData.GetValueByKey, an unknown
		// id throws KeyNotFoundException instead of returning null. The int id boxes to a key that
		// matches.
		Dictionary<object,object> item=(Dictionary<object,object>)data[id];
		object[] map=(object[])item["resourceMap"];
		return Convert.ToInt32(map[0]);
	}

    /// <summary>
    ///  获取石油初始值
    /// </summary>
    /// <returns>The gas.</returns>
    /// <param name="id">基地ID</param>
	public static int GetGas(int id)
	{

		Dictionary<object,object> data=EvpBaseData.GetData();
		Dictionary<object,object> item=(Dictionary<object,object>)data[id];
		object[] map=(object[])item["resourceMap"];
		return Convert.ToInt32(map[1]);
	}
	public static int GetDark(int id){
		Dictionary<object,object> data=EvpBaseData.GetData();
		Dictionary<object,object> item=(Dictionary<object,object>)data[id];
		object[] map=(object[])item["resourceMap"];
		return Convert.ToInt32(map[3]);
	}
	public static int GetGold(int id){
		Dictionary<object,object> data=EvpBaseData.GetData();
		Dictionary<object,object> item=(Dictionary<object,object>)data[id];
		object[] map=(object[])item["resourceMap"];
		return Convert.ToInt32(map[2]);
	}

	/// <summary>
	/// 获取兵种配置
	/// </summary>
	/// <returns>兵种id对应的配置.</returns>
	/// <param name="id">基地ID</param>
	public static Dictionary<object,object> GetSoldierMap(int id)
	{
		Dictionary<object,object> data=EvpBaseData.GetData();
		Dictionary<object,object> item=(Dictionary<object,object>)data[id];
		// Returns the stored inner dictionary, not a copy, so edits to it reach EvpBaseData's
		// table.
		return (Dictionary<object,object>)item["soldierMap"];
	}

	/// <summary>
	/// Gets the count.
	/// </summary>
	/// <returns>The count.</returns>
	public static int GetCount()
	{
		Dictionary<object,object> data=EvpBaseData.GetData();
		// Ids run from 1 to 27 with no gaps, so this count of 27 is also the highest id.
		return data.Count;
	}
}
