/*
 * Keeps a static two-level lookup table and fetches one value by outer id and inner key.
 */
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using System;


public partial class LoginRewardData : ScriptableObject {

	static Dictionary<object, object> data;

	public LoginRewardData() {
	}

	public static Dictionary<object, object> GetData()
	{
		return data;
	}
	
	public static object GetValueByKey( object id, object key )
	{
		try
		{
			// A missing id or key, or a non-dictionary entry, ends in null.
			var dic = ( Dictionary<object, object> )data[ id ];
			return dic[ key ];
		}
		catch ( Exception ex )
		{
			return null;
		}
	}


	

}
