/*
 * Returns the level stored for a main-city level, so 4 gives 7; ids outside 1 to 20 throw
 * KeyNotFoundException.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class MainCityLevelLimitInfo : MonoBehaviour {

	public static int GetMainCityNeedLevel(int maincitylevel)
	{
		Dictionary<object,object> getDictionary = MainCityLevelLimit.GetData () [maincitylevel] as Dictionary<object,object>;
		int level =  Convert.ToInt32 (getDictionary ["level"]);
		return level;
	}
}
