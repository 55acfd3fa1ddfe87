/*
 * Reads login reward entries by reward id and turns their fields into values for the UI: icon
 * sprite names, tip text, and flattened name/count lists for weapon and picture rewards. Each
 * method looks the entry up again through LoginRewardData.GetData()[rewardId] and keeps nothing
 * between calls. GetRewardIconAndCheck also checks the icon against the sprite's current atlas
 * through NowAtlasIsContainSprite.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoginRewardDataInfo : MonoBehaviour {
	
	/// <summary>
	/// 根据id获得奖励的icon
	/// </summary>
	/// <returns>The reward icon.</returns>
	/// <param name="rewardId">奖励id.</param>
	public static string GetRewardIconAndCheck(UISprite sprite, int rewardId)
	{
		// If the stored entry is not a Dictionary<object,object>, the as-cast leaves getDictionary
		// null and the next line throws NullReferenceException.
		Dictionary<object,object> getDictionary = LoginRewardData.GetData () [rewardId] as Dictionary<object,object>;
		string spriteName = (string)getDictionary ["iconName"];
		if (NowAtlasIsContainSprite(sprite, spriteName))
		{
			return spriteName;
		}
		else
		{
			// Used whenever iconName is not in sprite.atlas; this fallback name is itself never
			// checked against the atlas.
			return "libao01";
		}
	}

	public static bool NowAtlasIsContainSprite(UISprite sprite, string spName)
	{
		// Linear scan using exact, case-sensitive string equality; an empty sprite list gives
		// false, and a null sprite or atlas throws.
		List<UISpriteData> spList = sprite.atlas.spriteList;
		foreach (UISpriteData spData in spList)
		{
			if (spData.name == spName)
			{
				return true;
			}
		}
		return false;
	}


	public static string GetRewardIcon(int rewardId)
	{
		Dictionary<object,object> getDictionary = LoginRewardData.GetData () [rewardId] as Dictionary<object,object>;
		string rewardIcon = (string)getDictionary ["iconName"];
		return rewardIcon;
	}

	/// <summary>
	/// 根据id获得奖励的tips
	/// </summary>
	/// <returns>The reward tips.</returns>
	/// <param name="rewardId">Identifier.</param>
	public static string GetRewardTipsById(int rewardId)
	{
		Dictionary<object,object> getDictionary = LoginRewardData.GetData () [rewardId] as Dictionary<object,object>;
		string rewardTip = (string)getDictionary ["tips"];
		return rewardTip;
	}

	/// <summary>
	/// 获取兵奖励
	/// </summary>
	/// <returns>The reward soldiers.</returns>
	/// <param name="rewardId">Reward identifier.</param>
	public static List<object> GetRewardWeapons(int rewardId)
	{
		Dictionary<object,object> getDictionary = LoginRewardData.GetData () [rewardId] as Dictionary<object,object>;
		object[] arr = getDictionary["weapon"] as object[];
		List<object> soldierList = new List<object>();
		// Flattens each [name, count] pair into alternating entries, so {{"a",2},{"b",5}} becomes
		// ["a", 2, "b", 5]; callers read the name at 2k and the count at 2k+1.
		for (int i = 0; i < arr.Length; i++) {
			object[] entry = arr[i] as object[];
			soldierList.Add(entry[0] as string);
			// Unboxing needs entry[1] to be a boxed int exactly; a boxed long or a string throws
			// InvalidCastException.
			soldierList.Add((int)entry[1]);
		}
		return soldierList;
	}

	/// <summary>
	/// 获取道具奖励
	/// </summary>
	/// <returns>The reward pictures.</returns>
	/// <param name="rewardId">Reward identifier.</param>
	public static List<object> GetRewardPicture(int rewardId)
	{
		Dictionary<object,object> getDictionary = LoginRewardData.GetData () [rewardId] as Dictionary<object,object>;
		object[] arr = getDictionary["picture"] as object[];
		List<object> picList = new List<object>();
		for (int i = 0; i < arr.Length; i++) {
			object[] entry = arr[i] as object[];
			picList.Add(entry[0] as string);
			picList.Add((int)entry[1]);
		}
		return picList;
	}
}
