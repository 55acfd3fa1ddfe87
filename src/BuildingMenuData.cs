/*
 * Holds a fixed table that maps each string identifier to a small settings dictionary, and hands
 * out either the whole table or one setting of one identifier. The static field is built once,
 * when the type initializes, from a collection initializer. GetData exposes that same instance,
 * and GetValueByKey reads two levels into it. Every inner dictionary shown carries a single
 * "Buttons" entry whose value is an object array of button-id strings, so callers must cast a
 * lookup result back to object[]. A lookup that fails at either level yields null rather than an
 * exception.
 */
using System.Collections.Generic;

/// <summary>
/// Derives from ScriptableObject, but every member is static, so the table is read through the type
/// name and no asset instance is needed.
/// </summary>
public class BuildingMenuData : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Keys and values are typed object, so a lookup matches only when the given key equals a
	/// stored one by Equals. A string id such as "b1012_02" matches, but the same text held in
	/// another type does not. Each entry goes in through Dictionary.Add, so listing a key twice
	/// throws while the type initializes and leaves the class unusable. The strings inside each
	/// Buttons array keep the order written, e.g. "b1009_09" yields btn01, btn13, btn14, btn27 in
	/// that order.
	/// </summary>
	static Dictionary<object,object> data = new Dictionary<object,object>()
	{
		{"b1012_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1012_02",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn19","btn20"}},
}},		{"b1012_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn18","btn22"}},
}},		{"b1021_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27"}},
}},		{"b1019_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1012_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1007_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn18","btn05"}},
}},		{"b1006_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1007_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1006_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27"}},
}},		{"b1007_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1019_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27"}},
}},		{"b1019_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1006_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1014_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1008_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1016_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1014_06",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn08"}},
}},		{"b1014_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn08"}},
}},		{"b1017_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1008_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn23"}},
}},		{"b1016_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27"}},
}},		{"b1014_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1008_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1016_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1018_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1002_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1004_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1018_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27"}},
}},		{"b1004_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1002_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn06"}},
}},		{"b1018_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1004_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27"}},
}},		{"b1002_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1005_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1005_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27"}},
}},		{"b1017_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27"}},
}},		{"b1005_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1010_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn26"}},
}},		{"b1009_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27"}},
}},		{"b1011_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1010_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1009_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1011_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn24","btn25"}},
}},		{"b1010_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1021_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1009_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn13","btn14","btn27"}},
}},		{"b1011_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1003_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1020_03",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn11"}},
}},		{"b1001_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1003_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27"}},
}},		{"b1020_07",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn11"}},
}},		{"b1020_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1021_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1001_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn06"}},
}},		{"b1020_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn13","btn14"}},
}},		{"b1003_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1001_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"btg001_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn02","btn27"}},
}},		{"b1007_02",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn19","btn20"}},
}},		{"b1013_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1017_09",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn13","btn14"}},
}},		{"b1013_05",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn30","btn27","btn03","btn29","btn04"}},
}},		{"b1013_01",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn01","btn27","btn18","btn21"}},
}},		{"b1013_02",new Dictionary<object,object>(){
		{"Buttons",new object[]{"btn19","btn20"}},
}},		};

	/// <summary>
	/// Returns the shared table itself, not a copy, so any entry a caller adds, removes or changes
	/// is seen by every later GetData and GetValueByKey call.
	/// </summary>
	public static Dictionary<object,object> GetData()
    {
        return data;
    }

    /// <summary>
    /// Looks up the inner dictionary for id, then the value stored under key in it. For example
    /// ("b1012_02", "Buttons") gives the array {"btn19", "btn20"}, while ("b1012_02", "Icon") gives
    /// null because the inner dictionary has no such key.
    /// </summary>
    public static object GetValueByKey(object id,object key)
    {
        try
        {
            // Throws KeyNotFoundException for an absent id, ArgumentNullException for a null id
            // and InvalidCastException for an entry that is not a Dictionary<object,object>; each
            // of these lands in the catch below.
            Dictionary<object,object> _table = (Dictionary<object,object>)data[id];
            return _table[key];
        }
        catch
        {
            // Every failure, at either level, is reported the same way, so a null result does not
            // tell a missing id from a missing key, and a stored null value would look identical.
            return null;
        }
    }

}
