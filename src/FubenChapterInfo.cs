/*
 * Typed accessors over the same shared chapter table; reading this field first runs the data
 * class's static constructor, so the table is already filled.
 */
using UnityEngine;
using System.Collections.Generic;

public class FubenChapterInfo 
{
	public static Dictionary<object, object> data = FubenChapterData.GetData();

	public static string GetChapterName(int id)
	{
		// Unlike GetValueByKey, an id outside 1 to 6 throws KeyNotFoundException here rather than
		// returning null.
		Dictionary<object, object> tempDictionary = (Dictionary<object, object>) data[id];
		return (string)tempDictionary["chapter_name"];
	}	

	public static string GetChapterDesc(int id)
	{
		Dictionary<object, object> tempDictionary = (Dictionary<object, object>) data[id];
		return (string)tempDictionary["chapter_desc"];
	}

	public static object[] GetChapterReward(int id)
	{
		Dictionary<object, object> tempDictionary = (Dictionary<object, object>) data[id];
		return (object[])tempDictionary["rewardIdList"];
	}
}
