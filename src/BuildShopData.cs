/*
 * A fixed table of nineteen shop goods, keyed by ids such as "s3006", built once and exposed
 * through two static lookups. Each entry is an inner dictionary holding an int good_type_key, a
 * good_type_name string, a build_type string such as "b1021", and three-element object arrays of
 * boxed ints for model_pos, model_rot and model_scale. GetData hands callers the whole table, and
 * GetValueByKey reads one field of one entry.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BuildShopData : ScriptableObject
{
	/// <summary>
	/// Keys and values are typed object. Lookups must use a string id to match the keys: a boxed
	/// int or other type never equals "s3006". Each value is itself a Dictionary&lt;object,
	/// object&gt;.
	/// </summary>
	static Dictionary<object, object> data;

	/// <summary>
	/// The static constructor runs once, before the first access to any static member, so data is
	/// always filled before GetData or GetValueByKey can read it.
	/// </summary>
	static BuildShopData ()
	{
		// In every entry good_type_key equals the first digit of its id (s1xxx gives 1, s2xxx
		// gives 2, s3xxx gives 3), and entries sharing a key share the same good_type_name. All
		// numbers are boxed ints, so readers must unbox with (int); unboxing them as float throws.
		// Every scale is 15 on each axis, and every rotation is -20, -55, 30 except s3006.
		data = new Dictionary<object, object> () { 
			{"s3006" , new Dictionary<object, object>() {
					{"good_type_key", 3}, {"model_rot", new object[] {-20, -57, 31}}, {"model_pos", new object[] {-2, 11, -31}}, {"good_type_name", "防御建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1021"}}
			}, 
			{"s3001" , new Dictionary<object, object>() {
					{"good_type_key", 3}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 16, -40}}, {"good_type_name", "防御建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1016"}}
			}, 
			{"s1005" , new Dictionary<object, object>() {
					{"good_type_key", 1}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 21, -50}}, {"good_type_name", "资源建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1006"}}
			}, 
			{"s1004" , new Dictionary<object, object>() {
					{"good_type_key", 1}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 14, -50}}, {"good_type_name", "资源建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1005"}}
			}, 
			{"s3005" , new Dictionary<object, object>() {
					{"good_type_key", 3}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 37, -40}}, {"good_type_name", "防御建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1009"}}
			}, 
			{"s1001" , new Dictionary<object, object>() {
					{"good_type_key", 1}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 18, -40}}, {"good_type_name", "资源建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1002"}}
			}, 
			{"s1003" , new Dictionary<object, object>() {
					{"good_type_key", 1}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 23, -40}}, {"good_type_name", "资源建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1004"}}
			}, 
			{"s1002" , new Dictionary<object, object>() {
					{"good_type_key", 1}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 24, -40}}, {"good_type_name", "资源建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1003"}}
			}, 
			{"s3003" , new Dictionary<object, object>() {
					{"good_type_key", 3}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 7, -40}}, {"good_type_name", "防御建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1018"}}
			}, 
			{"s2008" , new Dictionary<object, object>() {
					{"good_type_key", 2}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {-1, 15, -55}}, {"good_type_name", "军事建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1020"}}
			}, 
			{"s3004" , new Dictionary<object, object>() {
					{"good_type_key", 3}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 9, -40}}, {"good_type_name", "防御建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1019"}}
			}, 
			{"s3002" , new Dictionary<object, object>() {
					{"good_type_key", 3}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 16, -40}}, {"good_type_name", "防御建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1017"}}
			}, 
			{"s2004" , new Dictionary<object, object>() {
					{"good_type_key", 2}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 11, -40}}, {"good_type_name", "军事建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1011"}}
			}, 
			{"s2005" , new Dictionary<object, object>() {
					{"good_type_key", 2}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 20, -50}}, {"good_type_name", "军事建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1013"}}
			}, 
			{"s2006" , new Dictionary<object, object>() {
					{"good_type_key", 2}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 18, -50}}, {"good_type_name", "军事建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1012"}}
			}, 
			{"s2007" , new Dictionary<object, object>() {
					{"good_type_key", 2}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 18, -40}}, {"good_type_name", "军事建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1014"}}
			}, 
			{"s2001" , new Dictionary<object, object>() {
					{"good_type_key", 2}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 5, -30}}, {"good_type_name", "军事建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1007"}}
			}, 
			{"s2002" , new Dictionary<object, object>() {
					{"good_type_key", 2}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {-3, 24, -40}}, {"good_type_name", "军事建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1008"}}
			}, 
			{"s2003" , new Dictionary<object, object>() {
					{"good_type_key", 2}, {"model_rot", new object[] {-20, -55, 30}}, {"model_pos", new object[] {0, 27, -40}}, {"good_type_name", "军事建筑"}, {"model_scale", new object[] {15, 15, 15}}, {"build_type", "b1010"}}
			}		};
	}

	/// <summary>
	/// Returns the live dictionary rather than a copy, so any caller that adds, removes or edits
	/// entries changes what every other reader sees.
	/// </summary>
	public static Dictionary<object, object> GetData ()
	{
		return data;
	}

	/// <summary>
	/// Both indexers throw KeyNotFoundException for an unknown id or field, and
	/// ArgumentNullException for a null one. The catch turns each of these into a null result. For
	/// example, ("s2001", "build_type") gives "b1007", while ("s9999", "build_type") gives null.
	/// </summary>
	public static object GetValueByKey (object id, object key)
	{
		try {
			Dictionary<object, object> da = (Dictionary<object, object>)data [id];
			return da [key];
		} catch (Exception e) {

			// The exception is discarded, so a null result does not tell a missing id apart from a
			// missing field.
			return null;
		}
	}
}
