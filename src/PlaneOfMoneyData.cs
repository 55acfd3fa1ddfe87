/*
 * Builds a static table of eight tiers once, keyed by the strings "1" to "8", and exposes it
 * through two static readers. Each tier is a dictionary of three two-number ranges, one nested
 * dictionary of two more ranges and two plain integers. The static constructor fills the tiers,
 * adds them under their keys and then publishes the table in data. GetData returns that shared
 * table, and GetValueByKey reads one field of one tier, turning any failure into null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using Object = System.Object;

public class PlaneOfMoneyData : ScriptableObject {
		/// <summary>
		/// Shared tier table; every value is a Dictionary&lt;Object,Object&gt;, so the cast in
		/// GetValueByKey succeeds for every key set here.
		/// </summary>
		private static Dictionary<Object,Object> data;
		   
		/// <summary>
		/// Runs once before first use; a repeated key in any Add would throw and leave the class
		/// unusable.
		/// </summary>
		static PlaneOfMoneyData ()
		{
			Dictionary<Object,Object> dictionary = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicPlaneOfMoney4 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicPlaneOfMoney3 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicPlaneOfMoney2 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicPlaneOfMoney1 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicPlaneOfMoney7 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicPlaneOfMoney8 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicPlaneOfMoney5 = new Dictionary<Object,Object> ();
						Dictionary<Object,Object> dicPlaneOfMoney6 = new Dictionary<Object,Object> ();
	
			// In every tier, expectScope starts where scope1 starts and ends where scope2 ends,
			// and scope2 starts inside scope1: here 170–1000, 170–207 and 188–1000.
			dicPlaneOfMoney4.Add("expectScope",new Object[]{170,1000});
			// The nested percent table holds scope1 as 1–99 and scope2 as 100–100 in every tier,
			// together covering 1 to 100 with no gap or overlap. GetValueByKey stops at the tier
			// level, so reaching these takes a second cast and lookup.
			Dictionary<Object,Object> dicPlaneOfMoney4_percent = new Dictionary<Object,Object> ();
			dicPlaneOfMoney4_percent.Add("scope2",new Object[]{100,100});
			dicPlaneOfMoney4_percent.Add("scope1",new Object[]{1,99});
			dicPlaneOfMoney4.Add("percent",dicPlaneOfMoney4_percent);
			dicPlaneOfMoney4.Add("scope1",new Object[]{170,207});
			// Plain boxed ints. In each tier highValue is larger than needGold, for example 1488
			// against 988 here.
			dicPlaneOfMoney4.Add("highValue",1488);
			dicPlaneOfMoney4.Add("needGold",988);
			dicPlaneOfMoney4.Add("scope2",new Object[]{188,1000});
			dicPlaneOfMoney3.Add("expectScope",new Object[]{71,400});
			Dictionary<Object,Object> dicPlaneOfMoney3_percent = new Dictionary<Object,Object> ();
			dicPlaneOfMoney3_percent.Add("scope2",new Object[]{100,100});
			dicPlaneOfMoney3_percent.Add("scope1",new Object[]{1,99});
			dicPlaneOfMoney3.Add("percent",dicPlaneOfMoney3_percent);
			dicPlaneOfMoney3.Add("scope1",new Object[]{71,86});
			dicPlaneOfMoney3.Add("highValue",588);
			dicPlaneOfMoney3.Add("needGold",388);
			dicPlaneOfMoney3.Add("scope2",new Object[]{78,400});
			dicPlaneOfMoney2.Add("expectScope",new Object[]{27,100});
			Dictionary<Object,Object> dicPlaneOfMoney2_percent = new Dictionary<Object,Object> ();
			dicPlaneOfMoney2_percent.Add("scope2",new Object[]{100,100});
			dicPlaneOfMoney2_percent.Add("scope1",new Object[]{1,99});
			dicPlaneOfMoney2.Add("percent",dicPlaneOfMoney2_percent);
			dicPlaneOfMoney2.Add("scope1",new Object[]{27,33});
			dicPlaneOfMoney2.Add("highValue",148);
			dicPlaneOfMoney2.Add("needGold",98);
			dicPlaneOfMoney2.Add("scope2",new Object[]{30,100});
			dicPlaneOfMoney1.Add("expectScope",new Object[]{15,40});
			Dictionary<Object,Object> dicPlaneOfMoney1_percent = new Dictionary<Object,Object> ();
			dicPlaneOfMoney1_percent.Add("scope2",new Object[]{100,100});
			dicPlaneOfMoney1_percent.Add("scope1",new Object[]{1,99});
			dicPlaneOfMoney1.Add("percent",dicPlaneOfMoney1_percent);
			dicPlaneOfMoney1.Add("scope1",new Object[]{15,18});
			dicPlaneOfMoney1.Add("highValue",58);
			dicPlaneOfMoney1.Add("needGold",38);
			dicPlaneOfMoney1.Add("scope2",new Object[]{16,40});
			dicPlaneOfMoney7.Add("expectScope",new Object[]{2865,20000});
			Dictionary<Object,Object> dicPlaneOfMoney7_percent = new Dictionary<Object,Object> ();
			dicPlaneOfMoney7_percent.Add("scope2",new Object[]{100,100});
			dicPlaneOfMoney7_percent.Add("scope1",new Object[]{1,99});
			dicPlaneOfMoney7.Add("percent",dicPlaneOfMoney7_percent);
			dicPlaneOfMoney7.Add("scope1",new Object[]{2865,3502});
			dicPlaneOfMoney7.Add("highValue",28888);
			dicPlaneOfMoney7.Add("needGold",19888);
			dicPlaneOfMoney7.Add("scope2",new Object[]{3183,20000});
			dicPlaneOfMoney8.Add("expectScope",new Object[]{6601,51111});
			Dictionary<Object,Object> dicPlaneOfMoney8_percent = new Dictionary<Object,Object> ();
			dicPlaneOfMoney8_percent.Add("scope2",new Object[]{100,100});
			dicPlaneOfMoney8_percent.Add("scope1",new Object[]{1,99});
			dicPlaneOfMoney8.Add("percent",dicPlaneOfMoney8_percent);
			dicPlaneOfMoney8.Add("scope1",new Object[]{6601,8068});
			dicPlaneOfMoney8.Add("highValue",74444);
			dicPlaneOfMoney8.Add("needGold",48888);
			dicPlaneOfMoney8.Add("scope2",new Object[]{7334,51111});
			dicPlaneOfMoney5.Add("expectScope",new Object[]{485,3000});
			Dictionary<Object,Object> dicPlaneOfMoney5_percent = new Dictionary<Object,Object> ();
			dicPlaneOfMoney5_percent.Add("scope2",new Object[]{100,100});
			dicPlaneOfMoney5_percent.Add("scope1",new Object[]{1,99});
			dicPlaneOfMoney5.Add("percent",dicPlaneOfMoney5_percent);
			dicPlaneOfMoney5.Add("scope1",new Object[]{485,592});
			dicPlaneOfMoney5.Add("highValue",4488);
			dicPlaneOfMoney5.Add("needGold",2988);
			dicPlaneOfMoney5.Add("scope2",new Object[]{538,3000});
			dicPlaneOfMoney6.Add("expectScope",new Object[]{1360,10000});
			Dictionary<Object,Object> dicPlaneOfMoney6_percent = new Dictionary<Object,Object> ();
			dicPlaneOfMoney6_percent.Add("scope2",new Object[]{100,100});
			dicPlaneOfMoney6_percent.Add("scope1",new Object[]{1,99});
			dicPlaneOfMoney6.Add("percent",dicPlaneOfMoney6_percent);
			dicPlaneOfMoney6.Add("scope1",new Object[]{1360,1663});
			dicPlaneOfMoney6.Add("highValue",13888);
			dicPlaneOfMoney6.Add("needGold",8888);
			dicPlaneOfMoney6.Add("scope2",new Object[]{1511,10000});
	
	// Keys are strings, and only the string form matches: GetValueByKey("4","needGold") returns
	// boxed 988, while GetValueByKey(4,"needGold") misses and returns null. The insertion order
	// 4,3,2,1,7,8,5,6 is not numeric, so code that lists tiers in order should sort the keys.
	dictionary.Add("4",dicPlaneOfMoney4);
	dictionary.Add("3",dicPlaneOfMoney3);
	dictionary.Add("2",dicPlaneOfMoney2);
	dictionary.Add("1",dicPlaneOfMoney1);
	dictionary.Add("7",dicPlaneOfMoney7);
	dictionary.Add("8",dicPlaneOfMoney8);
	dictionary.Add("5",dicPlaneOfMoney5);
	dictionary.Add("6",dicPlaneOfMoney6);
	data = dictionary;
    }
		
	/// <summary>
	/// Returns the live table, not a copy; changes made through it reach every later reader.
	/// </summary>
	public static Dictionary<Object,Object> GetData(){
				return data;
		}

		/// <summary>
		/// Finds the tier by id, then the field by key. Any exception, including an unknown tier,
		/// an unknown field or a null argument, comes back as null.
		/// </summary>
		public static Object GetValueByKey(Object id,Object key){
				try {
						Dictionary<Object,Object> objValue = (Dictionary<Object,Object>)data[id];
						return objValue[key];
				} catch (Exception) {
						return null;
				}
		}
}
