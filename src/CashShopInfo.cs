/*
 * Reads per-item shop settings out of a shared table keyed by item id, where each value is a
 * List<object> holding its fields at fixed positions. Every getter first checks that the id is
 * present and otherwise returns a default: 0, an empty string or null. It then casts its slot to
 * the expected type. Integer slots are expected as boxed long values and narrowed to int, string
 * slots are cast directly, and a few slots come back as raw objects for the caller to cast.
 * GetGoodIdsByTypeKey builds on GetGoodType to filter all ids at once.
 */
using System;
using System.Collections.Generic;

public class CashShopInfo
{
	/// <summary>
	/// Starts empty, so every getter returns its default until entries are put into this public
	/// field. Each value must be a List&lt;object&gt; long enough for the slot a getter reads, up
	/// to index 28, or the index throws ArgumentOutOfRangeException.
	/// </summary>
	public static Dictionary<string,object> goodsServerInfo = new Dictionary<string, object>(){
		
	};

	public static int GetCdOverTime(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		// Unboxes to long before narrowing, so a slot holding a boxed int or another numeric type
		// throws InvalidCastException; the integer getters below share this pattern. In the
		// default unchecked context a long above int.MaxValue wraps, e.g. 3000000000 becomes
		// -1294967296.
		return (int)(long)task[0];
	}

	public static int GetUserLimit(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[1];
	}

	public static int GetMaxUserLimit(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[2];
	}

	public static int GetServerLimit(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[3];
	}

	public static int GetMaxServerLimit(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[4];
	}

	public static int GetStartTime(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[5];
	}

	public static int GetEndTime(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[6];
	}

	public static int GetLimitType(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[7];
	}

	public static int GetGoodType(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[9];
	}

	public static string GetGoodDesc(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return string.Empty;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		// A slot holding null gives null here, not string.Empty, so callers see the empty-string
		// default only for an unknown id.
		return (string)task[10];
	}

	public static string GetResIcon(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return string.Empty;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (string)task[11];
	}

	public static string GetGoodName(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return string.Empty;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (string)task[12];
	}

	public static string GetGoodIcon(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return string.Empty;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (string)task[13];
	}

	public static int GetIconHeight(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[14];
	}

	public static int GetIconWidth(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[15];
	}

	/// <summary>
	/// Returns the first positive entry of the price list in slot 16. For example {0, 0, 150, 80}
	/// gives 150, while an empty list, or one with no entry above zero, gives 0.
	/// </summary>
	public static int GetPrice(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		List<object> prices = (List<object>)task[16];
		foreach(object price in prices)
		{
			// Convert.ToInt32 accepts long, int, double or numeric strings and maps null to 0,
			// unlike the direct unboxing used elsewhere. A value outside the int range throws
			// OverflowException.
			int p = Convert.ToInt32(price);
			if(p > 0)
				return p;
		}
		return 0;
	}

	public static int GetShowStartTime(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[17];
	}

	public static int GetShowEndTime(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[18];
	}

	public static int GetSaleOff(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[19];
	}

	public static int GetBuyResType(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[20];
	}

	public static int GetBuyResPercent(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[21];
	}

	public static int GetVipLevelLimit(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[22];
	}

	public static int GetMainBuildLevelLimit(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[23];
	}

	public static int GetMilitaryRankLevelLimit(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[24];
	}

	public static object GetShowWeekDay(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return null;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		// Returned as stored, without a cast, so the caller decides the element type.
		return task[25];
	}

	public static object GetRewardIdList(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return null;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return task[26];
	}

	/// <summary>
	/// Scans every id in goodsServerInfo and keeps those whose slot 9 equals goodTypeKey, in the
	/// dictionary's enumeration order. No match gives an empty list, never null. Changing
	/// goodsServerInfo while this loop runs throws InvalidOperationException.
	/// </summary>
	public static List<string> GetGoodIdsByTypeKey(int goodTypeKey)
	{
		List<string> goodIds = new List<string>();
		foreach(string goodId in goodsServerInfo.Keys)
		{
			// GetGoodType repeats the presence check, which always passes here because the id
			// comes from the key set.
			if(goodTypeKey == GetGoodType(goodId))
				goodIds.Add(goodId);
		}
		return goodIds;
	}
	
	public static int GetSaleOffStartTime(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		// As with the other integer getters, a missing id gives 0, which cannot be told apart from
		// a stored 0.
		return (int)(long)task[27];
	}

	public static int GetSaleOffEndTime(string goodId)
	{
		if(!goodsServerInfo.ContainsKey(goodId))
			return 0;
		List<object> task = (List<object>)goodsServerInfo[goodId];
		return (int)(long)task[28];
	}

}
