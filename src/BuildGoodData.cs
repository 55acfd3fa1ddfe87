/*
 * Holds a fixed table that maps building ids to inner dictionaries, each with one "shopId" field
 * naming a shop id, and answers lookups into it. GetValueByKey indexes the outer table by id and
 * then the inner one by key.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BuildGoodData : ScriptableObject {
	/// <summary>
	/// Keys are typed object, so an id of another type (for example a boxed int) never matches
	/// these string keys.
	/// </summary>
	static Dictionary<object, object> data=new Dictionary<object, object>(){
		{"b1014",new Dictionary<object, object>(){{"shopId","s2007"},}},
		{"b1019",new Dictionary<object, object>(){{"shopId","s3004"},}},
		{"b1013",new Dictionary<object, object>(){{"shopId","s2005"},}},
		{"b1012",new Dictionary<object, object>(){{"shopId","s2006"},}},
		{"b1008",new Dictionary<object, object>(){{"shopId","s2002"},}},
		{"b1009",new Dictionary<object, object>(){{"shopId","s3005"},}},
		{"b1020",new Dictionary<object, object>(){{"shopId","s2008"},}},
		{"b1021",new Dictionary<object, object>(){{"shopId","s3006"},}},
		{"b1011",new Dictionary<object, object>(){{"shopId","s2004"},}},
		{"b1010",new Dictionary<object, object>(){{"shopId","s2003"},}},
		{"b1018",new Dictionary<object, object>(){{"shopId","s3003"},}},
		{"b1017",new Dictionary<object, object>(){{"shopId","s3002"},}},
		{"b1016",new Dictionary<object, object>(){{"shopId","s3001"},}},
		{"b1002",new Dictionary<object, object>(){{"shopId","s1001"},}},
		{"b1003",new Dictionary<object, object>(){{"shopId","s1002"},}},
		{"b1004",new Dictionary<object, object>(){{"shopId","s1003"},}},
		{"b1005",new Dictionary<object, object>(){{"shopId","s1004"},}},
		{"b1006",new Dictionary<object, object>(){{"shopId","s1005"},}},
		{"b1007",new Dictionary<object, object>(){{"shopId","s2001"},}},
		};
	/// <summary>
	/// Returns the shared table itself, so a caller's changes affect every later lookup.
	/// </summary>
	public static Dictionary<object, object> GetData (){
		return data;
	}
	public static object GetValueByKey(object id, object key){
		try{
			// An unknown id or key throws KeyNotFoundException, and the catch below turns it into
			// null.
			Dictionary<object, object> sampleDatas0 = (Dictionary<object, object>)data [id];
			return sampleDatas0 [key];
		}
		catch (Exception e){
			return null;
		}
	}
}
