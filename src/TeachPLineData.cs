/*
 * Keeps a fixed table of 14 entries keyed by the strings p_line_01 to p_line_14, each listing one
 * or more placements made of a coordinate pair, a direction and a building id. GetData exposes the
 * shared table for callers to walk, and GetValueByKey wraps a two-level lookup whose failures come
 * back as null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeachPLineData : ScriptableObject
{
	/// <summary>
	/// Each value is an object[] of dictionaries, not a dictionary itself. Every list begins with
	/// building b1001_01 at {20,23}; p_line_04 adds one more placement, and p_line_06, p_line_08
	/// and p_line_12 add two. coordinate is a two-element object[] of boxed ints, and direction is
	/// 1 throughout.
	/// </summary>
	private static Dictionary<object, object> data = new Dictionary<object, object>

	{{"p_line_09", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}}}},{"p_line_08", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}},new Dictionary<object, object>{{"coordinate" ,new object[]{14,22}},{"direction",1},{"building_id","b1016_01"}},new Dictionary<object, object>{{"coordinate" ,new object[]{30,22}},{"direction",1},{"building_id","b1017_01"}}}},{"p_line_11", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}}}},{"p_line_01", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}}}},{"p_line_13", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}}}},{"p_line_03", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}}}},{"p_line_02", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}}}},{"p_line_05", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}}}},{"p_line_04", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}},new Dictionary<object, object>{{"coordinate" ,new object[]{28,17}},{"direction",1},{"building_id","b1017_01"}}}},{"p_line_07", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}}}},{"p_line_06", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}},new Dictionary<object, object>{{"coordinate" ,new object[]{14,22}},{"direction",1},{"building_id","b1016_01"}},new Dictionary<object, object>{{"coordinate" ,new object[]{30,22}},{"direction",1},{"building_id","b1017_01"}}}},{"p_line_12", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}},new Dictionary<object, object>{{"coordinate" ,new object[]{14,22}},{"direction",1},{"building_id","b1018_01"}},new Dictionary<object, object>{{"coordinate" ,new object[]{30,22}},{"direction",1},{"building_id","b1019_01"}}}},{"p_line_14", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}}}},{"p_line_10", new object[]{new Dictionary<object, object>{{"coordinate" ,new object[]{20,23}},{"direction",1},{"building_id","b1001_01"}}}}};

	/// <summary>
	/// Hands back the live table, so edits by one caller change what every other reader sees.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		return data;
	}

	/// <summary>
	/// Indexes the table by id, then casts the result to a dictionary before reading key. Any
	/// exception from a missing id, the cast or a missing key is swallowed, and null is returned.
	/// </summary>
	public static object GetValueByKey(object id, object key)
	{
		try
		{
			Dictionary<object, object> dic = (Dictionary<object, object>)data[id];
			return dic[key];
		}
		catch(Exception e)
		{
			return null;
		}
	}
}
