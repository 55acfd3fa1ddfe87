/*
 * A fixed static table maps each sound id to a row of fields, read whole through GetData or one
 * field at a time through GetValueByKey. Every row holds only the field "path", whose value is the
 * id followed by ".mp3". Ids run from m063 to m189 with gaps, such as m069 and m075, so many ids
 * in that range are absent. The table belongs to the type, so it can be read without any asset
 * instance existing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sound table keyed by audio id ("m150"); "path" is the clip's file under Audio/, which
/// AudioManager loads through AssetManager. Holds every id that the scripts and SoldierAudioData
/// play, each clip named after its id.
/// </summary>
public class AudioData : ScriptableObject
{
	/// <summary>
	/// Keys are strings compared with default object equality, so any string equal to "m150" finds
	/// its row, while a key that is not a string never matches. GetValueByKey casts each row back
	/// to Dictionary&lt;object, object&gt;, so a new row must have that type. A row of any other
	/// type makes every lookup of its id return null.
	/// </summary>
	static Dictionary<object, object> data = new Dictionary<object, object>()
	{
		{"m063", new Dictionary<object, object>() {{"path", "m063.mp3"}}},
		{"m064", new Dictionary<object, object>() {{"path", "m064.mp3"}}},
		{"m065", new Dictionary<object, object>() {{"path", "m065.mp3"}}},
		{"m066", new Dictionary<object, object>() {{"path", "m066.mp3"}}},
		{"m067", new Dictionary<object, object>() {{"path", "m067.mp3"}}},
		{"m068", new Dictionary<object, object>() {{"path", "m068.mp3"}}},
		{"m070", new Dictionary<object, object>() {{"path", "m070.mp3"}}},
		{"m071", new Dictionary<object, object>() {{"path", "m071.mp3"}}},
		{"m072", new Dictionary<object, object>() {{"path", "m072.mp3"}}},
		{"m073", new Dictionary<object, object>() {{"path", "m073.mp3"}}},
		{"m074", new Dictionary<object, object>() {{"path", "m074.mp3"}}},
		{"m076", new Dictionary<object, object>() {{"path", "m076.mp3"}}},
		{"m077", new Dictionary<object, object>() {{"path", "m077.mp3"}}},
		{"m091", new Dictionary<object, object>() {{"path", "m091.mp3"}}},
		{"m096", new Dictionary<object, object>() {{"path", "m096.mp3"}}},
		{"m097", new Dictionary<object, object>() {{"path", "m097.mp3"}}},
		{"m098", new Dictionary<object, object>() {{"path", "m098.mp3"}}},
		{"m099", new Dictionary<object, object>() {{"path", "m099.mp3"}}},
		{"m100", new Dictionary<object, object>() {{"path", "m100.mp3"}}},
		{"m101", new Dictionary<object, object>() {{"path", "m101.mp3"}}},
		{"m102", new Dictionary<object, object>() {{"path", "m102.mp3"}}},
		{"m103", new Dictionary<object, object>() {{"path", "m103.mp3"}}},
		{"m104", new Dictionary<object, object>() {{"path", "m104.mp3"}}},
		{"m105", new Dictionary<object, object>() {{"path", "m105.mp3"}}},
		{"m106", new Dictionary<object, object>() {{"path", "m106.mp3"}}},
		{"m107", new Dictionary<object, object>() {{"path", "m107.mp3"}}},
		{"m108", new Dictionary<object, object>() {{"path", "m108.mp3"}}},
		{"m109", new Dictionary<object, object>() {{"path", "m109.mp3"}}},
		{"m110", new Dictionary<object, object>() {{"path", "m110.mp3"}}},
		{"m111", new Dictionary<object, object>() {{"path", "m111.mp3"}}},
		{"m112", new Dictionary<object, object>() {{"path", "m112.mp3"}}},
		{"m113", new Dictionary<object, object>() {{"path", "m113.mp3"}}},
		{"m117", new Dictionary<object, object>() {{"path", "m117.mp3"}}},
		{"m118", new Dictionary<object, object>() {{"path", "m118.mp3"}}},
		{"m119", new Dictionary<object, object>() {{"path", "m119.mp3"}}},
		{"m120", new Dictionary<object, object>() {{"path", "m120.mp3"}}},
		{"m121", new Dictionary<object, object>() {{"path", "m121.mp3"}}},
		{"m122", new Dictionary<object, object>() {{"path", "m122.mp3"}}},
		{"m123", new Dictionary<object, object>() {{"path", "m123.mp3"}}},
		{"m124", new Dictionary<object, object>() {{"path", "m124.mp3"}}},
		{"m125", new Dictionary<object, object>() {{"path", "m125.mp3"}}},
		{"m126", new Dictionary<object, object>() {{"path", "m126.mp3"}}},
		{"m127", new Dictionary<object, object>() {{"path", "m127.mp3"}}},
		{"m128", new Dictionary<object, object>() {{"path", "m128.mp3"}}},
		{"m129", new Dictionary<object, object>() {{"path", "m129.mp3"}}},
		{"m130", new Dictionary<object, object>() {{"path", "m130.mp3"}}},
		{"m131", new Dictionary<object, object>() {{"path", "m131.mp3"}}},
		{"m132", new Dictionary<object, object>() {{"path", "m132.mp3"}}},
		{"m133", new Dictionary<object, object>() {{"path", "m133.mp3"}}},
		{"m134", new Dictionary<object, object>() {{"path", "m134.mp3"}}},
		{"m135", new Dictionary<object, object>() {{"path", "m135.mp3"}}},
		{"m136", new Dictionary<object, object>() {{"path", "m136.mp3"}}},
		{"m137", new Dictionary<object, object>() {{"path", "m137.mp3"}}},
		{"m138", new Dictionary<object, object>() {{"path", "m138.mp3"}}},
		{"m139", new Dictionary<object, object>() {{"path", "m139.mp3"}}},
		{"m140", new Dictionary<object, object>() {{"path", "m140.mp3"}}},
		{"m141", new Dictionary<object, object>() {{"path", "m141.mp3"}}},
		{"m143", new Dictionary<object, object>() {{"path", "m143.mp3"}}},
		{"m144", new Dictionary<object, object>() {{"path", "m144.mp3"}}},
		{"m145", new Dictionary<object, object>() {{"path", "m145.mp3"}}},
		{"m146", new Dictionary<object, object>() {{"path", "m146.mp3"}}},
		{"m147", new Dictionary<object, object>() {{"path", "m147.mp3"}}},
		{"m148", new Dictionary<object, object>() {{"path", "m148.mp3"}}},
		{"m149", new Dictionary<object, object>() {{"path", "m149.mp3"}}},
		{"m150", new Dictionary<object, object>() {{"path", "m150.mp3"}}},
		{"m151", new Dictionary<object, object>() {{"path", "m151.mp3"}}},
		{"m152", new Dictionary<object, object>() {{"path", "m152.mp3"}}},
		{"m153", new Dictionary<object, object>() {{"path", "m153.mp3"}}},
		{"m154", new Dictionary<object, object>() {{"path", "m154.mp3"}}},
		{"m155", new Dictionary<object, object>() {{"path", "m155.mp3"}}},
		{"m157", new Dictionary<object, object>() {{"path", "m157.mp3"}}},
		{"m158", new Dictionary<object, object>() {{"path", "m158.mp3"}}},
		{"m159", new Dictionary<object, object>() {{"path", "m159.mp3"}}},
		{"m160", new Dictionary<object, object>() {{"path", "m160.mp3"}}},
		{"m161", new Dictionary<object, object>() {{"path", "m161.mp3"}}},
		{"m162", new Dictionary<object, object>() {{"path", "m162.mp3"}}},
		{"m163", new Dictionary<object, object>() {{"path", "m163.mp3"}}},
		{"m164", new Dictionary<object, object>() {{"path", "m164.mp3"}}},
		{"m165", new Dictionary<object, object>() {{"path", "m165.mp3"}}},
		{"m166", new Dictionary<object, object>() {{"path", "m166.mp3"}}},
		{"m167", new Dictionary<object, object>() {{"path", "m167.mp3"}}},
		{"m168", new Dictionary<object, object>() {{"path", "m168.mp3"}}},
		{"m185", new Dictionary<object, object>() {{"path", "m185.mp3"}}},
		{"m186", new Dictionary<object, object>() {{"path", "m186.mp3"}}},
		{"m187", new Dictionary<object, object>() {{"path", "m187.mp3"}}},
		{"m188", new Dictionary<object, object>() {{"path", "m188.mp3"}}},
		{"m189", new Dictionary<object, object>() {{"path", "m189.mp3"}}},
	};

	/// <summary>
	/// The live table, not a copy.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		// Both this method and GetValueByKey read the same static object. Rows added or removed
		// through the returned map are therefore seen by every later lookup.
		return data;
	}

	/// <summary>
	/// Null for an unknown id or field, so AudioManager logs a missing clip instead of failing.
	/// </summary>
	public static object GetValueByKey(object id, object key)
	{
		// Any failure here gives null: a null id, an absent id, a row of the wrong type or an
		// absent field.
		try
		{
			// Example: id "m150" gives its row, and key "path" then gives "m150.mp3". Id "m069" is
			// not in the table, so the indexer throws KeyNotFoundException and the result is null.
			Dictionary<object, object> row = (Dictionary<object, object>)data[id];
			// Each row has only "path", so any other key fails the same way and also gives null.
			return row[key];
		}
		catch (System.Exception)
		{
			// The catch takes every exception, so a null result alone cannot tell which of these
			// cases happened.
			return null;
		}
	}
}
