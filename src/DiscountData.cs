/*
 * Holds a fixed table of ten discount offers and exposes it through two static lookups. The table
 * is keyed by the boxed ints 1 to 10, and each entry is a dictionary of four named fields. GetData
 * hands out the whole table, while GetValueByKey fetches one field of one entry and turns any
 * lookup failure into null. The static initializer builds the table once, and it is never
 * reloaded.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DiscountData : ScriptableObject
{
	/// <summary>
	/// Each entry's "price" is a four-slot array whose only nonzero value sits at index 2, for
	/// example 168 for entry 1. "percent" maps float keys to [low, high] pairs; read as inclusive
	/// bounds, these cover 1 to 100 with no gaps or overlaps in every entry, as entry 1 does with
	/// 1–50, 51–80 and 81–100. "rewardIdList" maps an id to a count. "finalRewardIdList" holds one
	/// id, and it is the same in every entry.
	/// </summary>
	private static Dictionary<object, object> data = new Dictionary<object, object>()
	{{
	    1, new Dictionary<object, object>()
	{{"price",new object[]{0,0,168,0}},{"percent",new Dictionary<object,object>(){{0.3f,new object[]{81,100}},{0.2f,new object[]{51,80}},{0.1f,new object[]{1,50}}}},{"rewardIdList",new Dictionary<object,object>(){{565,10},{540,10},{533,10},{567,10}}},{"finalRewardIdList",new object[]{578}}}},
 
	{
	    2, new Dictionary<object, object>()
	{{"price",new object[]{0,0,98,0}},{"percent",new Dictionary<object,object>(){{0.3f,new object[]{61,100}},{0.2f,new object[]{31,60}},{0.1f,new object[]{1,30}}}},{"rewardIdList",new Dictionary<object,object>(){{546,20},{541,20},{534,20},{557,2}}},{"finalRewardIdList",new object[]{578}}}},
 
	{
	    3, new Dictionary<object, object>()
	{{"price",new object[]{0,0,258,0}},{"percent",new Dictionary<object,object>(){{0.3f,new object[]{81,100}},{0.2f,new object[]{21,80}},{0.1f,new object[]{1,20}}}},{"rewardIdList",new Dictionary<object,object>(){{546,20},{558,10},{541,20},{534,20}}},{"finalRewardIdList",new object[]{578}}}},
 
	{
	    4, new Dictionary<object, object>()
	{{"price",new object[]{0,0,148,0}},{"percent",new Dictionary<object,object>(){{0.5f,new object[]{51,70}},{0.2f,new object[]{6,10}},{0.4f,new object[]{16,50}},{0.3f,new object[]{11,15}},{0.6f,new object[]{71,100}},{0.1f,new object[]{1,5}}}},{"rewardIdList",new Dictionary<object,object>(){{546,20},{555,10},{572,1},{542,50}}},{"finalRewardIdList",new object[]{578}}}},
 
	{
	    5, new Dictionary<object, object>()
	{{"price",new object[]{0,0,568,0}},{"percent",new Dictionary<object,object>(){{0.5f,new object[]{51,70}},{0.2f,new object[]{6,10}},{0.4f,new object[]{16,50}},{0.3f,new object[]{11,15}},{0.6f,new object[]{71,80}},{0.1f,new object[]{1,5}},{0.7f,new object[]{81,100}}}},{"rewardIdList",new Dictionary<object,object>(){{547,40},{573,5},{542,50},{535,50}}},{"finalRewardIdList",new object[]{578}}}},
 
	{
	    6, new Dictionary<object, object>()
	{{"price",new object[]{0,0,998,0}},{"percent",new Dictionary<object,object>(){{0.7f,new object[]{11,30}},{0.9f,new object[]{61,100}},{0.6f,new object[]{1,10}},{0.8f,new object[]{31,60}}}},{"rewardIdList",new Dictionary<object,object>(){{560,20},{546,20},{566,20},{559,10}}},{"finalRewardIdList",new object[]{578}}}},
 
	{
	    7, new Dictionary<object, object>()
	{{"price",new object[]{0,0,1988,0}},{"percent",new Dictionary<object,object>(){{0.7f,new object[]{11,30}},{0.9f,new object[]{61,100}},{0.6f,new object[]{1,10}},{0.8f,new object[]{31,60}}}},{"rewardIdList",new Dictionary<object,object>(){{545,200},{538,200},{570,5},{566,20}}},{"finalRewardIdList",new object[]{578}}}},
 
	{
	    8, new Dictionary<object, object>()
	{{"price",new object[]{0,0,1988,0}},{"percent",new Dictionary<object,object>(){{0.7f,new object[]{11,30}},{0.9f,new object[]{61,100}},{0.6f,new object[]{1,10}},{0.8f,new object[]{31,60}}}},{"rewardIdList",new Dictionary<object,object>(){{545,200},{570,5},{547,40},{566,20}}},{"finalRewardIdList",new object[]{578}}}},
 
	{
	    9, new Dictionary<object, object>()
	{{"price",new object[]{0,0,1988,0}},{"percent",new Dictionary<object,object>(){{0.7f,new object[]{11,30}},{0.9f,new object[]{61,100}},{0.6f,new object[]{1,10}},{0.8f,new object[]{31,60}}}},{"rewardIdList",new Dictionary<object,object>(){{545,200},{548,80},{573,5},{566,20}}},{"finalRewardIdList",new object[]{578}}}},
 
	{
	    10, new Dictionary<object, object>()
	{{"price",new object[]{0,0,1988,0}},{"percent",new Dictionary<object,object>(){{0.7f,new object[]{11,30}},{0.9f,new object[]{61,100}},{0.6f,new object[]{1,10}},{0.8f,new object[]{31,60}}}},{"rewardIdList",new Dictionary<object,object>(){{577,8},{579,3},{581,1},{551,300}}},{"finalRewardIdList",new object[]{578}}}}};
	 
	/// <summary>
	/// Returns the live static table rather than a copy, so any change made through it is seen by
	/// every later lookup, including GetValueByKey.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		return data ;
	}
	public static object GetValueByKey(object id, object key)
	{
		try{
			// Keys compare with object.Equals, so the id must be a boxed int: a long or string 1
			// finds nothing and falls to the catch.
			Dictionary<object, object> dic = (Dictionary<object, object>)data[id];
			return dic[key];
		}
		catch(Exception e)
		{
			// A missing id, a missing field or a null id lands here and yields null instead of an
			// exception.
			return null;
		}
	}
}
