/*
 * Holds a fixed configuration table for each base in a static dictionary and exposes it through
 * two static reads: GetData hands out the whole table, and GetValueByKey pulls one field of one
 * base. Each entry is keyed by an int id from 1 to 27 and has a four-number resourceMap, a
 * soldierMap from string keys to two-number arrays, and a next id. EvpBaseInfo wraps these reads
 * with typed casts. The static field initializer builds the table once, and no code here changes
 * it afterward.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 基地配置
/// </summary>
public class EvpBaseData : ScriptableObject 
{
	/// <summary>
	/// 基地数据，键为基地id
	/// </summary>
	static Dictionary<object,object> data=new Dictionary<object,object>()
	{
		{
			1,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{1000,1000,0,1000}},
				{"soldierMap",new Dictionary<object,object>{
					{"s001",new object[]{6,5}},
				}},
				{"next",2}
			}
		},
		{
			2,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{1300,1300,0,1150}},
				{"soldierMap",new Dictionary<object,object>{
					{"s003",new object[]{5,5}},
				}},
				{"next",3}
			}
		},
		{
			3,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{1600,1600,0,1300}},
				{"soldierMap",new Dictionary<object,object>{
					{"s011",new object[]{2,5}},
				}},
				{"next",4}
			}
		},
		{
			4,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{1900,1900,0,1450}},
				{"soldierMap",new Dictionary<object,object>{
					{"s001",new object[]{6,5}},
					{"s003",new object[]{5,5}},
				}},
				{"next",5}
			}
		},
		{
			5,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{2200,2200,0,1600}},
				{"soldierMap",new Dictionary<object,object>{
					{"s015",new object[]{3,8}},
				}},
				{"next",6}
			}
		},
		{
			6,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{2500,2500,0,1750}},
				{"soldierMap",new Dictionary<object,object>{
					{"s004",new object[]{5,5}},
					{"s015",new object[]{4,5}},
				}},
				{"next",7}
			}
		},
		{
			7,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{2800,2800,0,1900}},
				{"soldierMap",new Dictionary<object,object>{
					{"s005",new object[]{3,15}},
				}},
				{"next",8}
			}
		},
		{
			8,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{3100,3100,0,2050}},
				{"soldierMap",new Dictionary<object,object>{
					{"s011",new object[]{4,15}},
				}},
				{"next",9}
			}
		},
		{
			9,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{3400,3400,0,2200}},
				{"soldierMap",new Dictionary<object,object>{
					{"s005",new object[]{3,15}},
					{"s004",new object[]{5,15}},
				}},
				{"next",10}
			}
		},
		{
			10,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{3700,3700,0,2350}},
				{"soldierMap",new Dictionary<object,object>{
					{"s012",new object[]{4,15}},
				}},
				{"next",11}
			}
		},
		{
			11,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{4000,4000,0,2500}},
				{"soldierMap",new Dictionary<object,object>{
					{"s016",new object[]{6,15}},
				}},
				{"next",12}
			}
		},
		{
			12,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{4300,4300,0,2650}},
				{"soldierMap",new Dictionary<object,object>{
					{"s018",new object[]{5,8}},
					{"s016",new object[]{6,8}},
				}},
				{"next",13}
			}
		},
		{
			13,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{4600,4600,0,2800}},
				{"soldierMap",new Dictionary<object,object>{
					{"s007",new object[]{4,8}},
				}},
				{"next",14}
			}
		},
		{
			14,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{4900,4900,0,2950}},
				{"soldierMap",new Dictionary<object,object>{
					{"s007",new object[]{5,5}},
					{"s016",new object[]{6,8}},
				}},
				{"next",15}
			}
		},
		{
			15,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{5200,5200,0,3100}},
				{"soldierMap",new Dictionary<object,object>{
					{"s011",new object[]{5,8}},
					{"s016",new object[]{6,8}},
				}},
				{"next",16}
			}
		},
		{
			16,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{5500,5500,0,3250}},
				{"soldierMap",new Dictionary<object,object>{
					{"s007",new object[]{5,5}},
					{"s015",new object[]{5,8}},
				}},
				{"next",17}
			}
		},
		{
			17,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{5800,5800,0,3400}},
				{"soldierMap",new Dictionary<object,object>{
					{"s007",new object[]{5,8}},
					{"s015",new object[]{5,15}},
				}},
				{"next",18}
			}
		},
		{
			18,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{6100,6100,0,3550}},
				{"soldierMap",new Dictionary<object,object>{
					{"s019",new object[]{1,8}},
				}},
				{"next",19}
			}
		},
		{
			19,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{6400,6400,0,3700}},
				{"soldierMap",new Dictionary<object,object>{
					{"s019",new object[]{2,8}},
				}},
				{"next",20}
			}
		},
		{
			20,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{6700,6700,0,3850}},
				{"soldierMap",new Dictionary<object,object>{
					{"s019",new object[]{3,8}},
				}},
				{"next",21}
			}
		},
		{
			21,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{7000,7000,0,4000}},
				{"soldierMap",new Dictionary<object,object>{
					{"s005",new object[]{6,8}},
					{"s019",new object[]{4,5}},
				}},
				{"next",22}
			}
		},
		{
			22,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{7300,7300,0,4150}},
				{"soldierMap",new Dictionary<object,object>{
					{"s019",new object[]{4,5}},
					{"s011",new object[]{6,8}},
				}},
				{"next",23}
			}
		},
		{
			23,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{7600,7600,0,4300}},
				{"soldierMap",new Dictionary<object,object>{
					{"s016",new object[]{8,15}},
				}},
				{"next",24}
			}
		},
		{
			24,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{7900,7900,0,4450}},
				{"soldierMap",new Dictionary<object,object>{
					{"s019",new object[]{6,6}},
					{"s016",new object[]{8,15}},
				}},
				{"next",25}
			}
		},
		{
			25,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{8200,8200,0,4600}},
				{"soldierMap",new Dictionary<object,object>{
					{"s019",new object[]{7,8}},
				}},
				{"next",26}
			}
		},
		{
			26,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{8500,8500,0,4750}},
				{"soldierMap",new Dictionary<object,object>{
					{"s007",new object[]{7,8}},
					{"s015",new object[]{9,8}},
				}},
				{"next",27}
			}
		},
		{
			27,
			new Dictionary<object,object>{
				{"resourceMap",new object[]{8800,8800,0,4900}},
				{"soldierMap",new Dictionary<object,object>{
					{"s007",new object[]{7,8}},
					{"s019",new object[]{7,8}},
				}},
				{"next",0}
			}
		},
	};


	/// <summary>
	/// 获取整体数据
	/// </summary>
	/// <returns>The data.</returns>
	public static Dictionary<object,object> GetData()
	{
		// Returns the live static table itself, so a caller that adds, removes or edits entries
		// changes what every later GetData, GetValueByKey and EvpBaseInfo call sees. The next
		// fields chain ids 1 → 2 → … → 27, and id 27's next is 0, which is not a key, so a walk
		// along the chain must stop at 0 (GetValueByKey(0, ...) yields null). Along that chain,
		// resourceMap indexes 0 and 1 rise by 300 per step and index 3 by 150: id 1 is
		// {1000,1000,0,1000}, id 2 is {1300,1300,0,1150} and id 27 is {8800,8800,0,4900}. Index 2
		// is 0 throughout.
		return data;
    }

    /// <summary>
    /// 根据基地ID 与 键值 取单条数据
    /// </summary>
    /// <returns>The value by key.</returns>
    /// <param name="id">base id</param>
    /// <param name="key">key</param>
	public static object GetValueByKey(object id,object key)
	{
		// Both lookups sit in one try, so any failure becomes a null result. An unknown id or key
		// throws KeyNotFoundException, a null id or key throws ArgumentNullException, and an entry
		// that is not a dictionary would throw InvalidCastException. A null return does not say
		// which of these happened.
		try{
			// Keys are boxed ints, and a boxed value only equals another of the same type, so id
			// must be an int. GetValueByKey(1, "next") finds entry 1, while GetValueByKey(1L,
			// "next") misses and returns null.
			Dictionary<object,object> c=(Dictionary<object,object>)data[id];
			// The value comes back as object in its stored shape. For id 1, "next" gives a boxed
			// 2, "resourceMap" gives an object[] of four boxed ints, and "soldierMap" gives the
			// inner dictionary itself, so callers must cast and can mutate it.
			return  c[key];
		}catch (System.Exception){
			// Callers cannot tell a missing id or key apart from a stored null, though none of the
			// stored values here is null.
			return null;
		}
		
	}
}
