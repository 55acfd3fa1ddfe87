/*
 * Holds a fixed table of six items keyed "a001" to "a006". Each item has gold, gift, price, icon
 * name, icon width and height, and a description. GetData returns the live table, and
 * GetValueByKey does the id-then-key lookup, returning null on any exception.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class IOSGoodsData : ScriptableObject
{
	public static Dictionary<object, object> GetData()
	{
		return IOSGoodsData.data;
	}
	
	public static object GetValueByKey(object id, object key)
	{
		try
		{
			// If the id is missing, this throws KeyNotFoundException; if the entry is not a
			// dictionary, the next line throws NullReferenceException. The catch below swallows
			// both.
			Dictionary<object, object> dictionary = IOSGoodsData.data[id] as Dictionary<object, object>;
			return dictionary[key];
		}
		catch (Exception)
		{
		}
		return null;
	}
	
	/// <summary>
	/// Numeric fields are boxed ints, so read them with an (int) cast or Convert.ToInt32. Casting
	/// the object straight to float throws InvalidCastException. Example: price for "a003" unboxes
	/// to 980, and gold to 9800.
	/// </summary>
	static Dictionary<object,object> data = new Dictionary<object, object>(){
{"a006", new Dictionary<object,object>(){{"gold",99800}
,{"gift",4990}
,{"icon_width",140}
,{"price",9980}
,{"good_icon","junfei6"}
,{"icon_height",140}
,{"desc","充值9980军费"}
,
}},
{"a005", new Dictionary<object,object>(){{"gold",48000}
,{"gift",1464}
,{"icon_width",120}
,{"price",4880}
,{"good_icon","junfei5"}
,{"icon_height",140}
,{"desc","充值4880军费"}
,
}},
{"a004", new Dictionary<object,object>(){{"gold",19800}
,{"gift",396}
,{"icon_width",120}
,{"price",1980}
,{"good_icon","junfei4"}
,{"icon_height",160}
,{"desc","充值1980军费"}
,
}},
{"a003", new Dictionary<object,object>(){{"gold",9800}
,{"gift",98}
,{"icon_width",120}
,{"price",980}
,{"good_icon","junfei3"}
,{"icon_height",160}
,{"desc","充值980军费"}
,
}},
{"a002", new Dictionary<object,object>(){{"gold",5000}
,{"gift",0}
,{"icon_width",120}
,{"price",500}
,{"good_icon","junfei2"}
,{"icon_height",160}
,{"desc","充值500军费"}
,
}},
{"a001", new Dictionary<object,object>(){{"gold",1200}
,{"gift",0}
,{"icon_width",120}
,{"price",120}
,{"good_icon","junfei1"}
,{"icon_height",160}
,{"desc","充值120军费"}
,
}},
	};
}
