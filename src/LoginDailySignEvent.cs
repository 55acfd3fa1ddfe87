/*
 * Holds a fixed month of sign-in rewards in a static table that GetData hands out; nothing here
 * reads or checks it. In every row signCnt equals the day, and the single reward id is the day
 * plus 52, so day 1 gives 53 and day 31 gives 83. VIP bonus entries appear on every fifth day
 * under level 2 and on every seventh day under level 4. Each bonus points at that day's own reward
 * id, for example day 14 has level 4 mapped to 66.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Daily sign-in rewards of a month, keyed by day 1 to 31 as boxed ints. Each day holds the sign
/// count that earns it ("signCnt"), its reward ids ("rewardIdList", the first one is given; ids of
/// LoginRewardData) and the VIP bonus ("vipRewardIdList": VIP level from which the reward is
/// doubled, to the reward id); an empty bonus map means no VIP double on that day.
/// </summary>
public class LoginDailySignEvent : ScriptableObject
{
	/// <summary>
	/// Returns the live static table, not a copy, so any change a caller makes is seen by every
	/// later caller. There is no lookup helper: callers index the table themselves, and a day
	/// outside 1 to 31 makes the indexer throw KeyNotFoundException.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		return LoginDailySignEvent.data;
	}

	/// <summary>
	/// Day keys and all numbers inside are boxed ints, so lookups must use an int. data[5] finds
	/// day 5, but data[5L] or data["5"] finds nothing, because a boxed long or a string never
	/// equals a boxed int. Reading a number back needs an (int) cast, since casting the boxed int
	/// straight to long throws InvalidCastException. rewardIdList is an object[] with one element,
	/// and vipRewardIdList is a Dictionary&lt;object, object&gt; from VIP level to reward id that
	/// is empty on most days.
	/// </summary>
	static Dictionary<object,object> data = new Dictionary<object, object>(){
{1, new Dictionary<object,object>(){{"signCnt",1},{"rewardIdList",new object[]{53}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{2, new Dictionary<object,object>(){{"signCnt",2},{"rewardIdList",new object[]{54}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{3, new Dictionary<object,object>(){{"signCnt",3},{"rewardIdList",new object[]{55}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{4, new Dictionary<object,object>(){{"signCnt",4},{"rewardIdList",new object[]{56}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{5, new Dictionary<object,object>(){{"signCnt",5},{"rewardIdList",new object[]{57}},{"vipRewardIdList",new Dictionary<object,object>(){{2, 57}}}}},
{6, new Dictionary<object,object>(){{"signCnt",6},{"rewardIdList",new object[]{58}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{7, new Dictionary<object,object>(){{"signCnt",7},{"rewardIdList",new object[]{59}},{"vipRewardIdList",new Dictionary<object,object>(){{4, 59}}}}},
{8, new Dictionary<object,object>(){{"signCnt",8},{"rewardIdList",new object[]{60}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{9, new Dictionary<object,object>(){{"signCnt",9},{"rewardIdList",new object[]{61}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{10, new Dictionary<object,object>(){{"signCnt",10},{"rewardIdList",new object[]{62}},{"vipRewardIdList",new Dictionary<object,object>(){{2, 62}}}}},
{11, new Dictionary<object,object>(){{"signCnt",11},{"rewardIdList",new object[]{63}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{12, new Dictionary<object,object>(){{"signCnt",12},{"rewardIdList",new object[]{64}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{13, new Dictionary<object,object>(){{"signCnt",13},{"rewardIdList",new object[]{65}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{14, new Dictionary<object,object>(){{"signCnt",14},{"rewardIdList",new object[]{66}},{"vipRewardIdList",new Dictionary<object,object>(){{4, 66}}}}},
{15, new Dictionary<object,object>(){{"signCnt",15},{"rewardIdList",new object[]{67}},{"vipRewardIdList",new Dictionary<object,object>(){{2, 67}}}}},
{16, new Dictionary<object,object>(){{"signCnt",16},{"rewardIdList",new object[]{68}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{17, new Dictionary<object,object>(){{"signCnt",17},{"rewardIdList",new object[]{69}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{18, new Dictionary<object,object>(){{"signCnt",18},{"rewardIdList",new object[]{70}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{19, new Dictionary<object,object>(){{"signCnt",19},{"rewardIdList",new object[]{71}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{20, new Dictionary<object,object>(){{"signCnt",20},{"rewardIdList",new object[]{72}},{"vipRewardIdList",new Dictionary<object,object>(){{2, 72}}}}},
{21, new Dictionary<object,object>(){{"signCnt",21},{"rewardIdList",new object[]{73}},{"vipRewardIdList",new Dictionary<object,object>(){{4, 73}}}}},
{22, new Dictionary<object,object>(){{"signCnt",22},{"rewardIdList",new object[]{74}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{23, new Dictionary<object,object>(){{"signCnt",23},{"rewardIdList",new object[]{75}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{24, new Dictionary<object,object>(){{"signCnt",24},{"rewardIdList",new object[]{76}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{25, new Dictionary<object,object>(){{"signCnt",25},{"rewardIdList",new object[]{77}},{"vipRewardIdList",new Dictionary<object,object>(){{2, 77}}}}},
{26, new Dictionary<object,object>(){{"signCnt",26},{"rewardIdList",new object[]{78}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{27, new Dictionary<object,object>(){{"signCnt",27},{"rewardIdList",new object[]{79}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{28, new Dictionary<object,object>(){{"signCnt",28},{"rewardIdList",new object[]{80}},{"vipRewardIdList",new Dictionary<object,object>(){{4, 80}}}}},
{29, new Dictionary<object,object>(){{"signCnt",29},{"rewardIdList",new object[]{81}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
{30, new Dictionary<object,object>(){{"signCnt",30},{"rewardIdList",new object[]{82}},{"vipRewardIdList",new Dictionary<object,object>(){{2, 82}}}}},
{31, new Dictionary<object,object>(){{"signCnt",31},{"rewardIdList",new object[]{83}},{"vipRewardIdList",new Dictionary<object,object>(){}}}},
	};
}
