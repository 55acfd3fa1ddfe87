/*
 * Lists the ids of ArmyCategoryData as strings.
 */
using System.Collections.Generic;
using UnityEngine;

public class ArmyCategoryInfo
{
	public ArmyCategoryInfo()
	{
	}
	public static List<string> GetArmyCategory()
	{
		List<string> list = new List<string>();
		Dictionary<object, object> data = ArmyCategoryData.GetData();
		// The order follows dictionary enumeration, not sorting. A key that is not a string would
		// throw on the cast.
		foreach (object obj in data.Keys)
		{
			string item = (string)obj;
			list.Add(item);
		}
		return list;
	}
}
