/*
 * Stores eight display strings keyed t001 to t008, each inside a dictionary under the single key
 * tips. Reading goes through the same GetData and null-returning GetValueByKey pair as the other
 * tables.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TipsData : ScriptableObject
{
	/// <summary>
	/// TipsInfo.RandomTip builds ids from the entry count, so ids must stay contiguous from t001;
	/// declaration order doesn't matter.
	/// </summary>
	private static Dictionary<object, object> data = new Dictionary<object, object>

	{{"t008", new Dictionary<object, object>{{"tips","商城中可以购买到很多资源！"}}},{"t001", new Dictionary<object, object>{{"tips","拥有3个建筑队列，3倍发展速度！"}}},{"t002", new Dictionary<object, object>{{"tips","军械库的配件，可以大幅提高兵种属性！"}}},{"t003", new Dictionary<object, object>{{"tips","聚变研究所可以解锁、升级兵种！"}}},{"t004", new Dictionary<object, object>{{"tips","建造、升级补给站，可以提高人口上限！"}}},{"t005", new Dictionary<object, object>{{"tips","在「活动界面」每天都可以参加丰富的游戏活动！"}}},{"t006", new Dictionary<object, object>{{"tips","点击『主界面』建造按钮上面的小锤子，有惊喜！"}}},{"t007", new Dictionary<object, object>{{"tips","可以在限购商城中购买建造队列！"}}}};

	public static Dictionary<object, object> GetData()
	{
		return data;
	}

	public static object GetValueByKey(object id, object key)
	{
		try
		{
			Dictionary<object, object> dic = (Dictionary<object, object>)data[id];
			return dic[key];
		}
		catch(Exception e)
		{
			return null;
		}
	}
}
