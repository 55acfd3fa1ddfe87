/*
 * Static table of prizes for ranks 1 to 3. GetData exposes the table directly, and GetValueByKey
 * returns one field or null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoBuf;

public class MilitaryRankPrizeData : ScriptableObject
{
    /// <summary>
    /// Each "rewardMap" is a four-element array whose only non-zero slot is index 2, which
    /// MilitaryRankPrizeInfo.GetGoldPrize reads. That slot holds 500, 350 and 200 for keys 1, 2 and
    /// 3, and the keys are boxed ints.
    /// </summary>
    static Dictionary<object, object> data = new Dictionary<object, object>()
    {
        {1 ,
            new Dictionary<object, object>()
                {
                    {"rewardMap" ,
                        new object[]
                            {
                                0,0,500,0
                            }
                    }
                
                }
         }
        ,
        {2 ,
            new Dictionary<object, object>()
                {
                    {"rewardMap" ,
                        new object[]
                            {
                                0,0,350,0
                            }
                    }
                
                }
         }
        ,
        {3 ,
            new Dictionary<object, object>()
                {
                    {"rewardMap" ,
                        new object[]
                            {
                                0,0,200,0
                            }
                    }
                
                }
         }
    }
	;


	public static Dictionary<object, object> GetData()
	{
		return data;
	}
	
	public static object GetValueByKey( object id, object key )
	{
		// A missing id or key, or a bad cast, returns null instead of throwing.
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
