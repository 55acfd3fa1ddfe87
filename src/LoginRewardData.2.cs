using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoBuf;

public partial class LoginRewardData : ScriptableObject
{
	static Dictionary<object, object> data;

	public static Dictionary<object, object> GetData()
	{
		return data;
	}
	
	/// <summary>
	/// Any failure, such as an unknown id, a missing key or a non-dictionary entry, yields null.
	/// </summary>
	public static object GetValueByKey( object id, object key )
	{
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
