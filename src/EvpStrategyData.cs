/*
 * Holds a fixed table of random battle events for each base id in a static dictionary, read whole
 * through GetData (which EvpStrategyInfo.GetStrategy indexes by id) or field by field through
 * GetValueByKey. The ids are the same 1 to 27 as in EvpBaseData, and each entry has a single
 * "strategy" key holding an object[] of one or two event arrays. Each event array has five
 * elements: an int that is 0 in every entry, a float that is 0.5f in every entry, a string, an
 * int, and an object[] of four ints. That last array is {62,-26,-21,-26} for every first event and
 * {-18,73,53,73} for every second event, except under id 3.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 作战随机事件数据
/// </summary>
public class EvpStrategyData : ScriptableObject
{
	/// <summary>
	/// 战略数据id对应多种可能出现的随机事件id。
	/// 这里写事件的原因是方便增加和修改。
	/// </summary>
	private static Dictionary<object,object> data =new Dictionary<object,object>()
	{
		{
			1,//基地1
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s001_06",5,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			2,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s003_05",5,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			3,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s011_02",3,new object[]{-27,-16,-17,66}},
						new object[]{0,0.5f,"s011_02",2,new object[]{56,62,56,-13}}
					}
				}
			}
		},
		{
			4,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s001_06",5,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s003_05",5,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			5,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s015_03",8,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			6,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s015_04",5,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s004_05",5,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			7,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s005_03",15,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			8,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s011_04",15,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			9,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s005_03",15,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s004_05",15,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			10,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s012_04",15,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			11,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s016_06",15,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			12,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s016_06",8,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s018_05",8,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			13,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s007_04",8,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			14,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s007_05",5,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s016_06",8,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			15,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s011_05",8,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s016_06",8,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			16,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s007_05",5,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s015_05",8,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			17,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s007_05",8,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s015_05",15,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			18,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s019_01",8,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			19,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s019_02",8,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			20,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s019_03",8,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			21,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s019_04",5,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s005_06",8,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			22,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s019_04",5,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s011_06",8,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			23,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s016_08",15,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			24,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s019_06",6,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s016_08",15,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			25,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s019_07",8,new object[]{62,-26,-21,-26}},
					}
				}
			}
		},
		{
			26,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s007_07",8,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s015_09",8,new object[]{-18,73,53,73}},
					}
				}
			}
		},
		{
			27,
			new Dictionary<object,object>{
				{"strategy",new object[]{ //本关卡可能出现的事件合集
						new object[]{0,0.5f,"s007_07",8,new object[]{62,-26,-21,-26}},
						new object[]{0,0.5f,"s019_07",8,new object[]{-18,73,53,73}},
					}
				}
			}
		},

	};



	/// <summary>
	/// 获取战略随机事件数据 用key 来定位 
	/// </summary>
	/// <returns>The data.</returns>
	public static Dictionary<object,object> GetData()
	{
		// Returns the live static table, so a caller's edits affect later reads here and in
		// EvpStrategyInfo. In every entry except id 3, each event's string and fourth element
		// match the same id's soldierMap in EvpBaseData. The string is that soldier key, an
		// underscore and the key's first number padded to two digits, and the int is its second
		// number: id 1 has s001 {6,5} and the event "s001_06", 5. Id 3 has s011 {2,5} but events
		// "s011_02" with 3 and with 2. The two tables are separate literals, so changing one
		// leaves the other as it is.
		return data;
	}


	/// <summary>
	/// 根据 基地ID 与 键值 取单条数据
	/// </summary>
	/// <returns>The value by key.</returns>
	/// <param name="id">base id</param>
	/// <param name="key">key</param>
	public static object GetValueByKey(object id,object key)
	{
		// One try covers both lookups, so an unknown id, a key other than "strategy", a null
		// argument or a failed cast all yield null. Each entry stores only "strategy", so
		// GetValueByKey(1, "strategy") returns id 1's event array and any other key returns null.
		try{
			// Ids are boxed ints, so only an int id matches; a long or string id misses and falls
			// to the catch.
			Dictionary<object,object> c=(Dictionary<object,object>)data[id];
			// The event array is returned as stored, not copied, so changes to it reach every
			// later read.
			return  c[key];
		}catch (System.Exception){
			// EvpStrategyInfo.GetStrategy does not go through here: it indexes the table directly,
			// so there an unknown id throws rather than returning null. That method returns null
			// only when an entry lacks "strategy", and no entry here does.
			return null;
		}
		
	}
}
