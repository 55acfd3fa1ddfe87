/*
 * Keeps a fixed lookup table from string effect ids to a prefab path and a play time, and offers
 * it through two static methods. GetData exposes the whole table, while GetValueByKey reads one
 * field of one effect and returns null when the id or field is absent. EffectInfo builds its typed
 * getters on GetValueByKey, so a lookup failure reaches them as null rather than as an exception.
 * The static initializer builds the table once, and it is never reloaded.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class EffectData : ScriptableObject
{
 
	/// <summary>
	/// Every entry has exactly two fields: "path", a string beginning with effect/ and ending in
	/// .prefab, and "PlayTime", a boxed float between 0.3 and 6.0. Ids run from e001 to e063 in no
	/// set order, and e025 through e035 are absent, so lookups for them return null. Several ids
	/// share one path with different times. For example, e014, e018 and e019 all point at
	/// openfire_02.prefab with 0.3, 0.7 and 1.0, so the id, not the path, picks the duration.
	/// </summary>
	private static Dictionary<object, object> data = new Dictionary<object, object>()
	{{
	    "e058", new Dictionary<object, object>()
	{{"path","effect/Combat/fushiyeti.prefab"},{"PlayTime",2.0f}}},{
	    "e059", new Dictionary<object, object>()
	{{"path","effect/Combat/dici_gongji.prefab"},{"PlayTime",2.0f}}},{
	    "e054", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s001.prefab"},{"PlayTime",0.5f}}},{
	    "e055", new Dictionary<object, object>()
	{{"path","effect/Combat/hit_b1021.prefab"},{"PlayTime",5.0f}}},{
	    "e056", new Dictionary<object, object>()
	{{"path","effect/Combat/openfire_b1021.prefab"},{"PlayTime",1.0f}}},{
	    "e057", new Dictionary<object, object>()
	{{"path","effect/Combat/fushiyeti.prefab"},{"PlayTime",1.0f}}},{
	    "e050", new Dictionary<object, object>()
	{{"path","effect/UI_yuanbing_02.prefab"},{"PlayTime",2.0f}}},{
	    "e051", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s015_01.prefab"},{"PlayTime",2.0f}}},{
	    "e052", new Dictionary<object, object>()
	{{"path","effect/Combat/BuildingHit4.prefab"},{"PlayTime",1.6f}}},{
	    "e053", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s015_AirBoom.prefab"},{"PlayTime",2.0f}}},{
	    "e062", new Dictionary<object, object>()
	{{"path","effect/Combat/shenbing_beiji.prefab"},{"PlayTime",1.0f}}},{
	    "e061", new Dictionary<object, object>()
	{{"path","effect/Combat/yuzhoushenbing_zidan.prefab"},{"PlayTime",1.0f}}},{
	    "e003", new Dictionary<object, object>()
	{{"path","effect/Combat/BuildingBoom1.prefab"},{"PlayTime",6.0f}}},{
	    "e002", new Dictionary<object, object>()
	{{"path","effect/struck_04.prefab"},{"PlayTime",1.5f}}},{
	    "e001", new Dictionary<object, object>()
	{{"path","effect/openfire_01.prefab"},{"PlayTime",1.0f}}},{
	    "e007", new Dictionary<object, object>()
	{{"path","effect/BuildingHit2.prefab"},{"PlayTime",1.0f}}},{
	    "e006", new Dictionary<object, object>()
	{{"path","effect/Combat/BuildingHit1.prefab"},{"PlayTime",0.8f}}},{
	    "e005", new Dictionary<object, object>()
	{{"path","effect/BuildingBoom3.prefab"},{"PlayTime",2.0f}}},{
	    "e004", new Dictionary<object, object>()
	{{"path","effect/Combat/BuildingBoom2.prefab"},{"PlayTime",3.0f}}},{
	    "e021", new Dictionary<object, object>()
	{{"path","effect/Combat/LongFire.prefab"},{"PlayTime",1.0f}}},{
	    "e020", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s003.prefab"},{"PlayTime",2.0f}}},{
	    "e009", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_004.prefab"},{"PlayTime",1.3f}}},{
	    "e022", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s007.prefab"},{"PlayTime",1.5f}}},{
	    "e024", new Dictionary<object, object>()
	{{"path","effect/Combat/soliderblood.prefab"},{"PlayTime",0.5f}}},{
	    "e060", new Dictionary<object, object>()
	{{"path","effect/Combat/chongzubao.prefab"},{"PlayTime",1.0f}}},{
	    "e044", new Dictionary<object, object>()
	{{"path","effect/Combat/openfire_b1020.prefab"},{"PlayTime",0.8f}}},{
	    "e038", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s005.prefab"},{"PlayTime",0.5f}}},{
	    "e049", new Dictionary<object, object>()
	{{"path","effect/Combat/openfire_b1017.prefab"},{"PlayTime",0.5f}}},{
	    "e048", new Dictionary<object, object>()
	{{"path","effect/Combat/hit_jiguang.prefab"},{"PlayTime",0.45f}}},{
	    "e047", new Dictionary<object, object>()
	{{"path","effect/Combat/openfire_dibao_(ring_031).prefab"},{"PlayTime",0.5f}}},{
	    "e046", new Dictionary<object, object>()
	{{"path","effect/Combat/AirBoom_01.prefab"},{"PlayTime",3.0f}}},{
	    "e045", new Dictionary<object, object>()
	{{"path","effect/Combat/openfire_b1018.prefab"},{"PlayTime",0.8f}}},{
	    "e039", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s002.prefab"},{"PlayTime",0.5f}}},{
	    "e043", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s015_01.prefab"},{"PlayTime",1.5f}}},{
	    "e042", new Dictionary<object, object>()
	{{"path","effect/FX_s015.prefab"},{"PlayTime",0.3f}}},{
	    "e041", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_b1016.prefab"},{"PlayTime",0.6f}}},{
	    "e040", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s004.prefab"},{"PlayTime",1.0f}}},{
	    "e036", new Dictionary<object, object>()
	{{"path","effect/openfire_s102.prefab"},{"PlayTime",1.0f}}},{
	    "e037", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s006.prefab"},{"PlayTime",0.6f}}},{
	    "e023", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s011.prefab"},{"PlayTime",1.5f}}},{
	    "e008", new Dictionary<object, object>()
	{{"path","effect/Combat/BuildingHit3.prefab"},{"PlayTime",1.5f}}},{
	    "e010", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_007.prefab"},{"PlayTime",1.3f}}},{
	    "e011", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_008.prefab"},{"PlayTime",1.1f}}},{
	    "e012", new Dictionary<object, object>()
	{{"path","effect/struck_02.prefab"},{"PlayTime",1.0f}}},{
	    "e013", new Dictionary<object, object>()
	{{"path","effect/Combat/AirBoom.prefab"},{"PlayTime",3.0f}}},{
	    "e014", new Dictionary<object, object>()
	{{"path","effect/openfire_02.prefab"},{"PlayTime",0.3f}}},{
	    "e015", new Dictionary<object, object>()
	{{"path","effect/Combat/openfire_03.prefab"},{"PlayTime",1.0f}}},{
	    "e016", new Dictionary<object, object>()
	{{"path","effect/Combat/FX_s001.prefab"},{"PlayTime",0.5f}}},{
	    "e017", new Dictionary<object, object>()
	{{"path","effect/openfire_05.prefab"},{"PlayTime",2.0f}}},{
	    "e018", new Dictionary<object, object>()
	{{"path","effect/openfire_02.prefab"},{"PlayTime",0.7f}}},{
	    "e019", new Dictionary<object, object>()
	{{"path","effect/openfire_02.prefab"},{"PlayTime",1.0f}}},{
	    "e063", new Dictionary<object, object>()
	{{"path","effect/Combat/openfire_b1022.prefab"},{"PlayTime",1.0f}}}};
	
	/// <summary>
	/// Returns the live static table rather than a copy, so edits made through it change what every
	/// later GetValueByKey call sees.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		return data ;
	}
	/// <summary>
	/// Two dictionary reads happen in sequence: the outer one finds the effect's entry and the
	/// inner one finds its field, so either failing ends in the same null result.
	/// </summary>
	public static object GetValueByKey(object id, object key)
	{ 
		try{
			// Lookup uses default string equality, which is case-sensitive, so "E001" or "e1"
			// finds nothing and falls to the catch.
			Dictionary<object, object> dic = (Dictionary<object, object>)data[id];
			return dic[key];
		}
		catch(Exception e)
		{
			return null;
		}
	}
} 
