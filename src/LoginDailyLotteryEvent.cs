/*
 * Holds a fixed table keyed by the integers 1 to 7. Each entry has a "rewardIdList" dictionary
 * that maps a reward id to a two-element [low, high] pair. GetData returns the live table, and
 * GetValueByKey does an id-then-key lookup that returns null on any exception.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LoginDailyLotteryEvent : ScriptableObject
{
	public static Dictionary<object, object> GetData()
	{
		return LoginDailyLotteryEvent.data;
	}
	
	public static object GetValueByKey(object id, object key)
	{
		try
		{
			// Ids are boxed ints, so the string "1" or a long 1L does not match the int key 1; the
			// lookup throws and the method returns null.
			Dictionary<object, object> dictionary = LoginDailyLotteryEvent.data[id] as Dictionary<object, object>;
			return dictionary[key];
		}
		catch (Exception)
		{
		}
		return null;
	}
	
	/// <summary>
	/// Reading both bounds as inclusive, the ranges in every entry cover 1 to 100 with no gap or
	/// overlap. For example, entry 4 runs 1-20, 21-40, 41-52, 53-64, 65-66, 67-67, 68-85 and
	/// 86-100, so any value in 1 to 100 falls into exactly one range. A range's width out of 100 is
	/// high minus low plus one; reward 53 in entry 1 spans 1-10, which is ten values. Entries list
	/// their reward ids out of order (entry 2 begins at 64), and Dictionary enumeration order is
	/// unspecified. Sort by the low bound instead of relying on iteration order.
	/// </summary>
	static Dictionary<object,object> data = new Dictionary<object, object>(){
{1, new Dictionary<object,object>(){{"rewardIdList",new Dictionary<object,object>(){{53,new object[]{1,10}},
{54,new object[]{11,20}},
{55,new object[]{21,25}},
{56,new object[]{26,28}},
{57,new object[]{29,43}},
{58,new object[]{44,55}},
{59,new object[]{56,80}},
{60,new object[]{81,100}},
}
}
	,
}},
{2, new Dictionary<object,object>(){{"rewardIdList",new Dictionary<object,object>(){{64,new object[]{27,28}},
{65,new object[]{29,43}},
{66,new object[]{44,55}},
{67,new object[]{56,80}},
{68,new object[]{81,100}},
{61,new object[]{1,12}},
{62,new object[]{13,24}},
{63,new object[]{25,26}},
}
}
	,
}},
{3, new Dictionary<object,object>(){{"rewardIdList",new Dictionary<object,object>(){{69,new object[]{1,20}},
{70,new object[]{21,40}},
{71,new object[]{41,52}},
{72,new object[]{53,64}},
{73,new object[]{65,69}},
{74,new object[]{70,72}},
{75,new object[]{73,86}},
{76,new object[]{87,100}},
}
}
	,
}},
{4, new Dictionary<object,object>(){{"rewardIdList",new Dictionary<object,object>(){{80,new object[]{53,64}},
{81,new object[]{65,66}},
{82,new object[]{67,67}},
{83,new object[]{68,85}},
{84,new object[]{86,100}},
{77,new object[]{1,20}},
{78,new object[]{21,40}},
{79,new object[]{41,52}},
}
}
	,
}},
{5, new Dictionary<object,object>(){{"rewardIdList",new Dictionary<object,object>(){{85,new object[]{1,17}},
{86,new object[]{18,34}},
{87,new object[]{35,46}},
{88,new object[]{47,58}},
{89,new object[]{59,68}},
{90,new object[]{69,73}},
{91,new object[]{74,88}},
{92,new object[]{89,100}},
}
}
	,
}},
{6, new Dictionary<object,object>(){{"rewardIdList",new Dictionary<object,object>(){{96,new object[]{53,64}},
{97,new object[]{65,68}},
{98,new object[]{69,70}},
{99,new object[]{71,86}},
{100,new object[]{87,100}},
{93,new object[]{1,20}},
{94,new object[]{21,40}},
{95,new object[]{41,52}},
}
}
	,
}},
{7, new Dictionary<object,object>(){{"rewardIdList",new Dictionary<object,object>(){{101,new object[]{1,20}},
{102,new object[]{21,40}},
{103,new object[]{41,53}},
{104,new object[]{54,66}},
{105,new object[]{67,68}},
{106,new object[]{69,69}},
{107,new object[]{70,87}},
{108,new object[]{88,100}},
}
}
	,
}},
	};
}
