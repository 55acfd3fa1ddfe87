using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The crystal spots the base's workers walk to, keyed 1 to N (FarmerCrystal draws a key from
/// 1..Count). Farmer_Target is the spot on the 50 by 50 ground as {x, z}; Farmer_Direction holds
/// the worker's facing there in degrees as a boxed float, which FarmerCrystal unboxes with
/// (float). The spots lie just inside the ground's edges, one pair on each long side and one at
/// each end.
/// </summary>
public class CrystalFarmerTargets : ScriptableObject
{
	static Dictionary<object, object> data = new Dictionary<object, object>()
	{
		{1, new Dictionary<object, object>() {
			{"Farmer_Target", new object[] {3, 12}}, {"Farmer_Direction", new object[] {270f}}}},
		{2, new Dictionary<object, object>() {
			{"Farmer_Target", new object[] {3, 38}}, {"Farmer_Direction", new object[] {270f}}}},
		{3, new Dictionary<object, object>() {
			{"Farmer_Target", new object[] {47, 12}}, {"Farmer_Direction", new object[] {90f}}}},
		{4, new Dictionary<object, object>() {
			{"Farmer_Target", new object[] {47, 38}}, {"Farmer_Direction", new object[] {90f}}}},
		{5, new Dictionary<object, object>() {
			{"Farmer_Target", new object[] {25, 3}}, {"Farmer_Direction", new object[] {180f}}}},
		{6, new Dictionary<object, object>() {
			{"Farmer_Target", new object[] {25, 47}}, {"Farmer_Direction", new object[] {0f}}}},
	};

	/// <summary>
	/// The live table, not a copy.
	/// </summary>
	public static Dictionary<object, object> GetData()
	{
		return data;
	}

	/// <summary>
	/// Null for an unknown key or field; keys are boxed ints, so a string "1" finds nothing.
	/// </summary>
	public static object GetValueByKey(object id, object key)
	{
		try
		{
			Dictionary<object, object> row = (Dictionary<object, object>)data[id];
			return row[key];
		}
		catch (System.Exception)
		{
			return null;
		}
	}
}
