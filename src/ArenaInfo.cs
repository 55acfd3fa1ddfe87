/*
 * Fetches the array stored for one arena row at a given main level.
 */
using System.Collections.Generic;
using UnityEngine;
public class ArenaInfo
{
	public ArenaInfo()
	{
	}
	public static object[] GetInfo(int index, int mainlevel)
	{
		// Levels of 2 or less yield null. Level 3 reads the key "mainlevel3".
		if (mainlevel <= 2)
		{
			return null;
		}
		Dictionary<object, object> data = ArenaData.GetData();
		Dictionary<object, object> dictionary = (Dictionary<object, object>)data[index];
		string text = "mainlevel" + mainlevel.ToString();
		return (object[])dictionary[text];
	}
}
