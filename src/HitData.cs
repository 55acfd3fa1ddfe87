/*
 * Holds a fixed table that maps string ids to small dictionaries, each holding one "ArmyEffect"
 * id. GetData and GetValueByKey expose it. GetValueByKey looks up the id first and then the key,
 * and turns any failure into null, so callers such as HitDataInfo can treat null as meaning no
 * effect.
 */
using UnityEngine;

public class HitData : ScriptableObject {
	#region Data
	/// <summary>
	/// Keys are typed object, so lookups rely on object equality: the string "s007" matches by
	/// value, but a non-string id never matches. Several ids share one effect, for example s015,
	/// s010, s012 and s001 all give "e006".
	/// </summary>
	static System.Collections.Generic.Dictionary<object, object> data = new System.Collections.Generic.Dictionary<object, object>()
	{
			{"s007", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e051"},
					}
			},
			{"s015", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e006"},
					}
			},
			{"s013", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e008"},
					}
			},
			{"s118", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e058"},
					}
			},
			{"s018", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e053"},
					}
			},
			{"s008", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e011"},
					}
			},
			{"s005", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e048"},
					}
			},
			{"b2009", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e059"},
					}
			},
			{"n002", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e012"},
					}
			},
			{"b1021", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e055"},
					}
			},
			{"s017", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e062"},
					}
			},
			{"s016", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e052"},
					}
			},
			{"s010", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e006"},
					}
			},
			{"s012", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e006"},
					}
			},
			{"s009", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e009"},
					}
			},
			{"s019", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e043"},
					}
			},
			{"s011", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e051"},
					}
			},
			{"s003", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e008"},
					}
			},
			{"s001", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e006"},
					}
			},
			{"s014", 
					new System.Collections.Generic.Dictionary<object,object>()
					{
							{"ArmyEffect","e007"},
					}
			},
	};
	
	/// <summary>
	/// Returns the live static dictionary rather than a copy, so any change a caller makes is seen
	/// by every later GetValueByKey call.
	/// </summary>
	public static System.Collections.Generic.Dictionary<object, object> GetData()
	{
		return data;
	}
	#endregion
	
	public static object GetValueByKey(object id, object key)
	{
		try
		{
			// A missing id throws KeyNotFoundException and a null id throws ArgumentNullException,
			// and the catch swallows both. If the entry is not a dictionary, `as` yields null and
			// the next line throws NullReferenceException, which is also swallowed.
			System.Collections.Generic.Dictionary<object,object> dict = data[id] as System.Collections.Generic.Dictionary<object, object>;
			return dict[key];
		}
		catch(System.Exception)
		{
		}
		// This is reached only after a caught exception. For example, ("s999", "ArmyEffect") and
		// ("s007", "Other") both return null here.
		return null;
	}
}
