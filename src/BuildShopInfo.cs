/*
 * Typed getters over the BuildShopData table, looked up by good id. Each getter fetches the entry
 * through GetCustGoodInfo, which loads the shared table on first use. It then unboxes the field,
 * or builds a Vector3 or Quaternion from a three-int array. GetGoodIdsByTypeKey scans every id
 * through GetGoodTypeKey.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BuildShopInfo
{
		/// <summary>
		/// Starts empty so that InitData's Count check can detect the not-yet-loaded state. After
		/// loading, this refers to the same instance that BuildShopData holds.
		/// </summary>
		static Dictionary<object,object> data = new Dictionary<object,object>();


		static void InitData ()
		{
				if (data.Count <= 0) {
						data = BuildShopData.GetData ();
				}
		}

		static Dictionary<object,object> GetCustGoodInfo (string goodId)
		{
				InitData ();
				// An unknown goodId throws KeyNotFoundException here, so the empty-entry check
				// below only ever sees ids that exist.
				Dictionary<object,object> good_info = (Dictionary<object,object>)data [goodId];
				if (good_info.Count <= 0) {
						UtilLog.LogError ("Wrong goodId!");
						return null;
				}

				return good_info;
		}

		public static List<string> GetGoodIdsByTypeKey (int goodTypeKey)
		{
				InitData ();
				List<string> id_list = new List<string> ();
				// Casts each key to string, and keeps the table's enumeration order. Key 1 yields
				// 5 ids, key 2 yields 8 and key 3 yields 6; any other key yields an empty list.
				foreach (string id in data.Keys) {
						if (goodTypeKey == GetGoodTypeKey (id)) {
								id_list.Add (id);
						}
				}

				return id_list;
		}

		public static int GetGoodTypeKey (string goodId)
		{
				Dictionary<object,object> info = GetCustGoodInfo (goodId);
				// The stored value must be a boxed int for this unboxing cast to succeed.
				return (int)info ["good_type_key"];
		}
		
		
		public static string GetGoodTypeName (string goodId)
		{
				Dictionary<object,object> info = GetCustGoodInfo (goodId);
				return (string)info ["good_type_name"];
		}

		public static string GetBuildType (string goodId)
		{
				Dictionary<object,object> info = GetCustGoodInfo (goodId);
				return (string)info ["build_type"];
		}
	
		public static Vector3 GetModelPos (string goodId)
		{
				Dictionary<object,object> info = GetCustGoodInfo (goodId);
				object[] pos = (object[])info ["model_pos"];
				// Each boxed int is unboxed and then widened to float, so (0, 18, -40) becomes
				// (0f, 18f, -40f).
				Vector3 ret_pos = new Vector3 ((int)pos [0], (int)pos [1], (int)pos [2]);
				return ret_pos;
		}
	
		public static Quaternion GetModelRot (string goodId)
		{
				Dictionary<object,object> info = GetCustGoodInfo (goodId);
				object[] eular_angles = (object[])info ["model_rot"];
				Vector3 euler_ret_rot_vec3 = new Vector3 ((int)eular_angles [0], (int)eular_angles [1], (int)eular_angles [2]);
				// The stored angles are Euler angles in degrees, applied through the eulerAngles
				// setter of a new Quaternion.
				Quaternion ret_rot = new Quaternion {eulerAngles = euler_ret_rot_vec3
			};
				return ret_rot;
		}
	
		public static Vector3 GetModelScale (string goodId)
		{
				Dictionary<object,object> info = GetCustGoodInfo (goodId);
				object[] scale = (object[])info ["model_scale"];
				Vector3 ret_scale = new Vector3 ((int)scale [0], (int)scale [1], (int)scale [2]);
				return ret_scale;
		}
}
