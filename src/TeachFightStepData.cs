/*
 * Holds a fixed, in-memory table of 46 numbered steps and offers two static ways to read it. Each
 * step is a small dictionary that maps string keys to boxed values. GetData hands out the whole
 * table, while GetValueByKey reaches one field of one step and turns any failed lookup into null.
 * Nothing here changes the table after the static initializer builds it, and neither method needs
 * an instance of the class.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TeachFightStepData : ScriptableObject
{
	/// <summary>
	/// Keys are boxed ints 1 through 46. Every step has buildType, type (a boxed int) and
	/// soldierType, with empty strings where a field is unused. Steps whose type is 2 or 7 also
	/// have area, a three-element object[] of boxed ints; the others have no area key. Keys are
	/// compared as objects, so a lookup must pass an int: a boxed long 1 or the string "1" finds
	/// nothing.
	/// </summary>
	private static Dictionary<object, object> data = new Dictionary<object, object>

	{{1, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{19,3,3}}}},{2, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s001"},{"area" ,new object[]{17,31,1}}}},{3, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s001"}}},{4, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s015"},{"area" ,new object[]{30,20,3}}}},{5, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s015"}}},{6, new Dictionary<object, object>{{"buildType","b1001"},{"type",3},{"soldierType",""}}},{7, new Dictionary<object, object>{{"buildType","b1001"},{"type",5},{"soldierType",""}}},{8, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{21,3,3}}}},{9, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s001"},{"area" ,new object[]{16,19,1}}}},{10, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s001"}}},{11, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{22,3,3}}}},{12, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s001"},{"area" ,new object[]{31,18,1}}}},{13, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s001"}}},{14, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{19,2,3}}}},{15, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s001"},{"area" ,new object[]{31,19,1}}}},{16, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s001"}}},{17, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{21,2,3}}}},{18, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s001"},{"area" ,new object[]{31,19,1}}}},{19, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s001"}}},{20, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{22,2,3}}}},{21, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s001"},{"area" ,new object[]{32,19,1}}}},{22, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s001"}}},{23, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{20,3,3}}}},{24, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s001"},{"area" ,new object[]{31,19,1}}}},{25, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s001"}}},{26, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{22,2,3}}}},{27, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s001"},{"area" ,new object[]{33,19,1}}}},{28, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s001"}}},{29, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{22,3,3}}}},{30, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s016"},{"area" ,new object[]{13,25,3}}}},{31, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s016"}}},{32, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{23,3,3}}}},{33, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s001"},{"area" ,new object[]{13,21,1}}}},{34, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s001"}}},{35, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{21,2,3}}}},{36, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s001"},{"area" ,new object[]{18,20,1}}}},{37, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s001"}}},{38, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{21,2,3}}}},{39, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s011"},{"area" ,new object[]{24,14,3}}}},{40, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s011"}}},{41, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{21,2,3}}}},{42, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s019"},{"area" ,new object[]{30,26,3}}}},{43, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s019"}}},{44, new Dictionary<object, object>{{"buildType",""},{"type",2},{"soldierType",""},{"area" ,new object[]{22,3,3}}}},{45, new Dictionary<object, object>{{"buildType",""},{"type",7},{"soldierType","s015"},{"area" ,new object[]{31,19,3}}}},{46, new Dictionary<object, object>{{"buildType",""},{"type",6},{"soldierType","s015"}}}};

	/// <summary>
	/// Returns the shared table itself, not a copy, so anything a caller adds, removes or replaces
	/// in it is seen by every later reader, GetValueByKey included.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		return data;
	}

	/// <summary>
	/// Looks up step id, then field key within that step. For example, GetValueByKey(3,
	/// "soldierType") yields "s001", while GetValueByKey(3, "area") and GetValueByKey(47, "type")
	/// both yield null.
	/// </summary>
	public static object GetValueByKey(object id, object key)
	{
		// A missing or null id, or a missing or null key, makes the indexers throw; the catch
		// below absorbs that instead of letting it reach the caller.
		try
		{
			Dictionary<object, object> dic = (Dictionary<object, object>)data[id];
			return dic[key];
		}
		catch(Exception e)
		{
			// Null means either the step or the field is absent, and callers can't tell which.
			// They must null-check before unboxing, since casting null with (int) throws.
			return null;
		}
	}
}
