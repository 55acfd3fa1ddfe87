using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  !!!意义同 EvpStrategyData 
/// </summary>
public class EvpStrategyInfo : ScriptableObject {

	/// <summary>
	/// 取单个可能出现的随机事件
	/// </summary>
	/// <returns>The strategy events.</returns>
	/// <param name="id">战略数据id</param>
	public static object[] GetStrategy(int id)
	{
		Dictionary<object,object> data=EvpStrategyData.GetData();
		// An unknown id throws KeyNotFoundException here. Null returns only when an entry lacks
		// "strategy", and no entry in EvpStrategyData does.
		Dictionary<object,object> map=(Dictionary<object,object>)data[id];
		if(!map.ContainsKey("strategy"))
			return null;

		return (object[])map["strategy"];
	}


	

}
