/*
 * Picks one tip string at random from TipsData.
 */
using UnityEngine;
using System.Collections.Generic;

public class TipsInfo : MonoBehaviour {
	
	public static string RandomTip(){
		Dictionary<object, object> tips = TipsData.GetData ();
		// The int overload of Range excludes its upper bound, so ran lies in 1..Count, which is
		// 1..8 for the current table; 3 becomes "t003" below.
		int ran = Random.Range (1, tips.Count + 1);
		string tipId = string.Format ("t{0:000}", ran);
		Dictionary<object, object> tip = (Dictionary<object, object>)tips [tipId];
		string tipDesc = (string)tip ["tips"];
		return tipDesc;
	}

}
