/*
 * Typed getters over the building table that DataManager provides. Each getter reads one named
 * column for a building id through GetCellValue. The enum getters narrow an int column through
 * Convert.ToByte before casting. The list-valued getters convert each element into an int list or
 * into a Vector3 or Quaternion.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BuildingInfo
{
		/// <summary>
		/// Every getter in this class routes through here. ValType must match the form in which
		/// GetCell can return that column's value.
		/// </summary>
		public static ValType GetCellValue<ValType> (string id, string key)
		{
				return DataManager.GetTable<TableBuilding> ().GetCell<ValType> (id, key);
		}

		public static int GetMaxGrade (string id)
		{
				return GetCellValue<int> (id, "MaxGrade");
		}

		public static int GetBuildType (string id)
		{
				return GetCellValue<int> (id, "build_type");
		}

		public static BuildingCategory GetCategory (string id)
		{
				// The int from the "build_type" column is narrowed to a byte and then cast to the
				// enum, so 3 becomes (BuildingCategory)3. Convert.ToByte throws OverflowException
				// for values outside 0 to 255.
				return (BuildingCategory)Convert.ToByte (GetBuildType (id));
		}

		public static int GetCostTime (string id)
		{
				return GetCellValue<int> (id, "CostTime");
		}

		public static string GetName (string id)
		{
				return GetCellValue<string> (id, "Name");
		}

		public static float GetBlindRange (string id)
		{
				return GetCellValue<float> (id, "BlindRange");
		}

		public static int GetGrade (string id)
		{
				return GetCellValue<int> (id, "Grade");
		}

		public static string GetResourceId (string id)
		{
				return GetCellValue<string> (id, "ResourceId");
		}

		public static int GetPrice (string id)
		{
				return GetCellValue<int> (id, "Price");
		}

		public static string GetDescription (string id)
		{
				return GetCellValue<string> (id, "Des");
		}

		public static string GetTinyDescription (string id)
		{
				return GetCellValue<string> (id, "TinyDes");
		}

		public static int GetInterval (string id)
		{
				return GetCellValue<int> (id, "Interval");
		}
	
		public static float GetAttackRange (string id)
		{
				return GetCellValue<float> (id, "AttackRange");
		}
	
		public static float GetBuildingHeight (string id)
		{
				return GetCellValue<float> (id, "BuildingHeight");
		}
	
		public static CapacityType GetCapacityType (string id)
		{
				// Uses the same narrowing as GetCategory, so a CapacityType value outside 0 to 255
				// throws OverflowException.
				return (CapacityType)Convert.ToByte (GetCellValue<int> (id, "CapacityType"));
		}

		public static List<int> GetCost (string id)
		{
				// Each element goes through Convert.ToInt32, so boxed longs, doubles or numeric
				// strings all become ints; for example, [100, 50L] gives [100, 50]. A null list
				// throws in the foreach.
				List<object> costs = GetCellValue<List<object>> (id, "Cost");
				List<int> ret_costs = new List<int> ();
				foreach (var i in costs) {
						ret_costs.Add (Convert.ToInt32 (i));
				}
				return ret_costs;
		}
	
		public static int GetCapacity (string id)
		{
				return GetCellValue<int> (id, "Capacity");
		}

		public static int GetInfoLimit (string id)
		{
				return GetCellValue<int> (id, "InfoLimit");
		}
	
		public static int GetSize (string id)
		{
				return GetCellValue<int> (id, "Size");
		}

		public static string GetClickAudioId (string id)
		{
				return GetCellValue<string> (id, "ClickAudio");
		}

		public static int GetCashProducity (string id)
		{
				return GetCellValue<int> (id, "CashProducity");
		}

		public static int GetMineProducity (string id)
		{
				return GetCellValue<int> (id, "MineProducity");
		}
	
		public static Vector3 GetModelPos (string id)
		{
				List<object> pos = GetCellValue<List<object>> (id, "Transform_p");
				// Each element is turned into text and then parsed as a float, so any numeric
				// element type works; for example, [0, 2.5, -3] gives (0, 2.5, -3).
				Vector3 ret_pos = new Vector3 (float.Parse (pos [0].ToString ()), float.Parse (pos [1].ToString ()), float.Parse (pos [2].ToString ()));
				return ret_pos;
		}
	
		public static Quaternion GetModelRot (string id)
		{
				List<object> eular_angles = GetCellValue<List<object>> (id, "Transform_r");
				Vector3 euler_ret_rot_vec3 = new Vector3 (float.Parse (eular_angles [0].ToString ()), float.Parse (eular_angles [1].ToString ()), float.Parse (eular_angles [2].ToString ()));
				Quaternion ret_rot;
				// Quaternion is a struct, so this copy-in, set eulerAngles, copy-back sequence
				// returns the rotation built from those degree angles.
				ret_rot = new Quaternion { };
				Quaternion tmp_rot = ret_rot;
				tmp_rot.eulerAngles = euler_ret_rot_vec3;
				ret_rot = tmp_rot;
				return ret_rot;
		}
	
		public static Vector3 GetModelScale (string id)
		{
				List<object> scale = GetCellValue<List<object>> (id, "Transform_s");
				// Converts elements the same way as GetModelPos, from a three-element
				// "Transform_s" list.
				Vector3 ret_scale = new Vector3 (float.Parse (scale [0].ToString ()), float.Parse (scale [1].ToString ()), float.Parse (scale [2].ToString ()));
				return ret_scale;
		}
}
