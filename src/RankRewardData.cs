/*
 * Builds a static lookup table of 97 ranks. Each rank is keyed by a boxed integer from 1 to 97 and
 * maps to a row dictionary with the string keys "firstReward", "dailyReward" and "name". The
 * static constructor fills the table once, before either accessor is first used, and publishes it
 * only when it is complete. GetData hands out the whole table. GetValueByKey reads one field of
 * one row and turns any failed lookup into null. The reward fields hold object arrays of integers
 * and the name field holds a string, so callers cast the returned object themselves.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// The class derives from ScriptableObject but declares only static members, so lookups go through
/// the class name and no instance state is involved.
/// </summary>
public class RankRewardData : ScriptableObject
{
/// <summary>
/// This is the outer table, whose values are Dictionary&lt;object, object&gt; rows. Because keys
/// are typed as object, a lookup matches only a boxed int of the same value: a boxed long 5, a
/// short 5 or the string "5" finds nothing.
/// </summary>
private static Dictionary<object, object> data;
/// <summary>
/// The runtime runs this once, before the first access to data, GetData or GetValueByKey. A
/// duplicate key in any Add call would throw ArgumentException. That surfaces as
/// TypeInitializationException, and every later use of the class in the same run fails as well.
/// </summary>
static RankRewardData()
{
// This local shadows the static field, so the table is filled completely before the assignment at
// the end makes it visible.
Dictionary<object, object> data = new Dictionary<object, object>();
// Rank 1 is the only row whose dailyReward array is empty, and its firstReward array is empty too.
// Code that indexes dailyReward[0] for rank 1 would throw IndexOutOfRangeException.
data.Add(1, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{}}, {"name", "见习士兵"}});
// From rank 2 on, every row has exactly one dailyReward entry, and the value rises by one per
// rank, so rank n holds n + 142. For example, rank 2 holds 144, rank 50 holds 192 and rank 97
// holds 239. Only six rows carry a firstReward entry: ranks 2, 15, 27, 38, 66 and 86, holding 240
// through 245 in that order.
data.Add(2, new Dictionary<object, object>{{"firstReward", new object[]{240}}, {"dailyReward", new object[]{144}}, {"name", "新兵"}});
data.Add(3, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{145}}, {"name", "列兵1级"}});
data.Add(4, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{146}}, {"name", "列兵2级"}});
data.Add(5, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{147}}, {"name", "列兵3级"}});
data.Add(6, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{148}}, {"name", "三等兵1级"}});
data.Add(7, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{149}}, {"name", "三等兵2级"}});
data.Add(8, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{150}}, {"name", "三等兵3级"}});
data.Add(9, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{151}}, {"name", "二等兵1级"}});
data.Add(10, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{152}}, {"name", "二等兵2级"}});
data.Add(11, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{153}}, {"name", "二等兵3级"}});
data.Add(12, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{154}}, {"name", "一等兵1级"}});
data.Add(13, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{155}}, {"name", "一等兵2级"}});
data.Add(14, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{156}}, {"name", "一等兵3级"}});
// This is the second of the six non-empty firstReward rows. All rows between them keep an empty
// firstReward array rather than omitting the key, so a lookup of "firstReward" succeeds for every
// rank, but callers must check Length before reading an element.
data.Add(15, new Dictionary<object, object>{{"firstReward", new object[]{241}}, {"dailyReward", new object[]{157}}, {"name", "上等兵1级"}});
data.Add(16, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{158}}, {"name", "上等兵2级"}});
data.Add(17, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{159}}, {"name", "上等兵3级"}});
data.Add(18, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{160}}, {"name", "下士1级"}});
data.Add(19, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{161}}, {"name", "下士2级"}});
data.Add(20, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{162}}, {"name", "下士3级"}});
data.Add(21, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{163}}, {"name", "中士1级"}});
data.Add(22, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{164}}, {"name", "中士2级"}});
data.Add(23, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{165}}, {"name", "中士3级"}});
data.Add(24, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{166}}, {"name", "上士1级"}});
data.Add(25, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{167}}, {"name", "上士2级"}});
data.Add(26, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{168}}, {"name", "上士3级"}});
data.Add(27, new Dictionary<object, object>{{"firstReward", new object[]{242}}, {"dailyReward", new object[]{169}}, {"name", "军士长"}});
data.Add(28, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{170}}, {"name", "士官长"}});
data.Add(29, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{171}}, {"name", "少尉1级"}});
data.Add(30, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{172}}, {"name", "少尉2级"}});
data.Add(31, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{173}}, {"name", "少尉3级"}});
data.Add(32, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{174}}, {"name", "中尉1级"}});
data.Add(33, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{175}}, {"name", "中尉2级"}});
data.Add(34, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{176}}, {"name", "中尉3级"}});
data.Add(35, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{177}}, {"name", "上尉1级"}});
data.Add(36, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{178}}, {"name", "上尉2级"}});
data.Add(37, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{179}}, {"name", "上尉3级"}});
data.Add(38, new Dictionary<object, object>{{"firstReward", new object[]{243}}, {"dailyReward", new object[]{180}}, {"name", "少校1级"}});
data.Add(39, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{181}}, {"name", "少校2级"}});
data.Add(40, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{182}}, {"name", "少校3级"}});
data.Add(41, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{183}}, {"name", "少校4级"}});
data.Add(42, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{184}}, {"name", "中校1级"}});
data.Add(43, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{185}}, {"name", "中校2级"}});
data.Add(44, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{186}}, {"name", "中校3级"}});
data.Add(45, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{187}}, {"name", "中校4级"}});
data.Add(46, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{188}}, {"name", "上校1级"}});
data.Add(47, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{189}}, {"name", "上校2级"}});
data.Add(48, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{190}}, {"name", "上校3级"}});
data.Add(49, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{191}}, {"name", "上校4级"}});
data.Add(50, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{192}}, {"name", "大校1级"}});
data.Add(51, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{193}}, {"name", "大校2级"}});
data.Add(52, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{194}}, {"name", "大校3级"}});
data.Add(53, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{195}}, {"name", "大校4级"}});
data.Add(54, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{196}}, {"name", "准将1级"}});
data.Add(55, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{197}}, {"name", "准将2级"}});
data.Add(56, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{198}}, {"name", "准将3级"}});
data.Add(57, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{199}}, {"name", "准将4级"}});
data.Add(58, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{200}}, {"name", "少将1级"}});
data.Add(59, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{201}}, {"name", "少将2级"}});
data.Add(60, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{202}}, {"name", "少将3级"}});
data.Add(61, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{203}}, {"name", "少将4级"}});
data.Add(62, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{204}}, {"name", "中将1级"}});
data.Add(63, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{205}}, {"name", "中将2级"}});
data.Add(64, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{206}}, {"name", "中将3级"}});
data.Add(65, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{207}}, {"name", "中将4级"}});
data.Add(66, new Dictionary<object, object>{{"firstReward", new object[]{244}}, {"dailyReward", new object[]{208}}, {"name", "一星上将1级"}});
data.Add(67, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{209}}, {"name", "一星上将2级"}});
data.Add(68, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{210}}, {"name", "一星上将3级"}});
data.Add(69, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{211}}, {"name", "一星上将4级"}});
data.Add(70, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{212}}, {"name", "二星上将1级"}});
data.Add(71, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{213}}, {"name", "二星上将2级"}});
data.Add(72, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{214}}, {"name", "二星上将3级"}});
data.Add(73, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{215}}, {"name", "二星上将4级"}});
data.Add(74, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{216}}, {"name", "三星上将1级"}});
data.Add(75, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{217}}, {"name", "三星上将2级"}});
data.Add(76, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{218}}, {"name", "三星上将3级"}});
data.Add(77, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{219}}, {"name", "三星上将4级"}});
data.Add(78, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{220}}, {"name", "四星上将1级"}});
data.Add(79, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{221}}, {"name", "四星上将2级"}});
data.Add(80, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{222}}, {"name", "四星上将3级"}});
data.Add(81, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{223}}, {"name", "四星上将4级"}});
data.Add(82, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{224}}, {"name", "五星上将1级"}});
data.Add(83, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{225}}, {"name", "五星上将2级"}});
data.Add(84, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{226}}, {"name", "五星上将3级"}});
data.Add(85, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{227}}, {"name", "五星上将4级"}});
data.Add(86, new Dictionary<object, object>{{"firstReward", new object[]{245}}, {"dailyReward", new object[]{228}}, {"name", "元帅1级"}});
data.Add(87, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{229}}, {"name", "元帅2级"}});
data.Add(88, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{230}}, {"name", "元帅3级"}});
data.Add(89, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{231}}, {"name", "元帅4级"}});
data.Add(90, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{232}}, {"name", "大元帅1级"}});
data.Add(91, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{233}}, {"name", "大元帅2级"}});
data.Add(92, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{234}}, {"name", "大元帅3级"}});
data.Add(93, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{235}}, {"name", "大元帅4级"}});
data.Add(94, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{236}}, {"name", "联邦大元帅1级"}});
data.Add(95, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{237}}, {"name", "联邦大元帅2级"}});
data.Add(96, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{238}}, {"name", "联邦大元帅3级"}});
data.Add(97, new Dictionary<object, object>{{"firstReward", new object[]{}}, {"dailyReward", new object[]{239}}, {"name", "联邦大元帅4级"}});
// Publishing the finished local here means the field goes from null straight to the full 97-row
// table.
RankRewardData.data = data;
}
/// <summary>
/// Returns the same dictionary instance the class uses internally, not a copy. Adding, removing or
/// replacing entries through it changes what GetValueByKey returns for every caller afterwards.
/// </summary>
public static Dictionary<object, object> GetData()
{
return data;
}
/// <summary>
/// The method looks up the row by id, then the field by key, and returns the stored object as is.
/// For example, (15, "firstReward") yields object[]{241} and (2, "dailyReward") yields
/// object[]{144]. Both (98, "name") and (15L, "name") yield null: there is no row 98, and a boxed
/// long never equals the boxed int key 15.
/// </summary>
public static object GetValueByKey(object id, object key)
{
try
{
// The outer indexer throws KeyNotFoundException for an unknown id and ArgumentNullException for a
// null id. The cast would throw InvalidCastException if a row were not a Dictionary<object,
// object>. Each of these lands in the catch below.
Dictionary<object, object> temp = (Dictionary<object, object>)data[id];
// Field names are matched with ordinary string equality, which is case-sensitive, so "Name" or
// "daily_reward" misses. A missing key or a null key likewise throws and is caught.
return temp[key];
}
catch (System.Exception)
{
// Every failure collapses to null, so a caller cannot tell an unknown rank from an unknown field
// name. The callers are responsible for null checks before casting the result to object[] or
// string.
return null;
}
}
}
