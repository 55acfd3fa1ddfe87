/*
 * Static table mapping each main-city level from 1 to 20 to a required level. GetData exposes the
 * table directly, and GetValueByKey looks up one field and returns null on failure.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoBuf;

public class MainCityLevelLimit : ScriptableObject
{
	/// <summary>
	/// Keys are boxed ints, and each entry holds one "level" equal to 2×key−1, so key 5 gives 9 and
	/// key 20 gives 39; a long or string id will not match these keys.
	/// </summary>
	static Dictionary<object, object> data = new Dictionary<object, object>()
	{

		{1,new Dictionary<object, object>()
			{

				{"level",1}
			}   
		}
		,

		{2,new Dictionary<object, object>()
			{

				{"level",3}
			}   
		}
		,

		{3,new Dictionary<object, object>()
			{

				{"level",5}
			}   
		}
		,

		{4,new Dictionary<object, object>()
			{

				{"level",7}
			}   
		}
		,

		{5,new Dictionary<object, object>()
			{

				{"level",9}
			}   
		}
		,

		{6,new Dictionary<object, object>()
			{

				{"level",11}
			}   
		}
	,

		{7,new Dictionary<object, object>()
			{

				{"level",13}
			}   
		}
	,

		{8,new Dictionary<object, object>()
			{

				{"level",15}
			}   
		}
	,

		{9,new Dictionary<object, object>()
			{

				{"level",17}
			}   
		}
	,

		{10,new Dictionary<object, object>()
			{

				{"level",19}
			}   
		}
	,

		{11,new Dictionary<object, object>()
			{

				{"level",21}
			}   
		}
	,

		{12,new Dictionary<object, object>()
			{

				{"level",23}
			}   
		}
	,

		{13,new Dictionary<object, object>()
			{

				{"level",25}
			}   
		}
	,

		{14,new Dictionary<object, object>()
			{

				{"level",27}
			}   
		}
	,

		{15,new Dictionary<object, object>()
			{

				{"level",29}
			}   
		}
	,

		{16,new Dictionary<object, object>()
			{

				{"level",31}
			}   
		}
	,

		{17,new Dictionary<object, object>()
			{

				{"level",33}
			}   
		}
	,

		{18,new Dictionary<object, object>()
			{

				{"level",35}
			}   
		}
	,

		{19,new Dictionary<object, object>()
			{

				{"level",37}
			}   
		}
	,

		{20,new Dictionary<object, object>()
			{

				{"level",39}
			}   
		}

	}
	;


	public static Dictionary<object, object> GetData()
	{
		// Returns the shared static instance, so any change a caller makes is seen by every later
		// reader.
		return data;
	}
	
	public static object GetValueByKey( object id, object key )
	{
		// Any failure, whether a missing id, a missing key or a non-dictionary entry, is caught
		// and returned as null.
		try
		{
			var dic = ( Dictionary<object, object> )data[ id ];
			return dic[ key ];
		}
		catch ( Exception ex )
		{
			return null;
		}
	}
}
