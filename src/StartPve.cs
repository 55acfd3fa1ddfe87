/*
 * Builds a fixed sample battle description and logs it as a warning instead of sending it
 * anywhere. FakeData assembles four building entries, five attacker entries and five defender
 * entries as dictionaries and groups each set into a list. It puts the lists under top-level keys
 * next to fight_type, fuben_id and battle_id. MiniJSON then serializes the whole tree, and OnClick
 * is the only caller shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class StartPve : MonoBehaviour
{
	/// <summary>
	/// Only logs the generated JSON; nothing here stores or transmits it.
	/// </summary>
	void OnClick()
	{
		string str = FakeData();
		Debug.LogWarning(str);
	}
	
	string FakeData()
	{
		Dictionary<string, object> dict = new Dictionary<string, object>();
		
		Dictionary<string, object> building0;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("bldtype", "b1001");
			temp.Add("bldlvl", 1);
			// bldcoor is a two-element integer list, so it serializes as a JSON array such as [10,
			// 20].
			temp.Add("bldcoor", new List<int> {10, 20});
			building0 = temp;
		}
		
		Dictionary<string, object> building1;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("bldtype", "b1002");
			temp.Add("bldlvl", 1);
			temp.Add("bldcoor", new List<int> {20, 25});
			building1 = temp;
		}
		
		Dictionary<string, object> building2;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("bldtype", "b1003");
			temp.Add("bldlvl", 1);
			temp.Add("bldcoor", new List<int> {34, 41});
			building2 = temp;
		}
		
		Dictionary<string, object> building3;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("bldtype", "b1004");
			temp.Add("bldlvl", 1);
			temp.Add("bldcoor", new List<int> {11, 41});
			building3 = temp;
		}
		
		List<Dictionary<string, object>> buildings = new List<Dictionary<string, object>>();
		buildings.Add(building0);
		buildings.Add(building1);
		buildings.Add(building2);
		buildings.Add(building3);
		
		Dictionary<string, object> attacker0;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			// Attacker entries carry only id and amount, while defender entries below carry id
			// plus x and y.
			temp.Add("id", "s001_01");
			temp.Add("amount", 10);
			attacker0 = temp;
		}
		
		Dictionary<string, object> attacker1;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("id", "s002_01");
			temp.Add("amount", 10);
			attacker1 = temp;
		}
		
		Dictionary<string, object> attacker2;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("id", "s003_01");
			temp.Add("amount", 10);
			attacker2 = temp;
		}
		
		Dictionary<string, object> attacker3;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("id", "s004_01");
			temp.Add("amount", 10);
			attacker3 = temp;
		}
		
		Dictionary<string, object> attacker4;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("id", "s005_01");
			temp.Add("amount", 10);
			attacker4 = temp;
		}
		
		List<Dictionary<string, object>> attackers = new List<Dictionary<string, object>>();
		attackers.Add(attacker0);
		attackers.Add(attacker1);
		attackers.Add(attacker2);
		attackers.Add(attacker3);
		attackers.Add(attacker4);

		Dictionary<string, object> defender0;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			// Defenders reuse the attacker ids and sit in a row at y = 10, with x running from 10
			// to 14.
			temp.Add("id", "s001_01");
			temp.Add("x", 10);
			temp.Add("y", 10);
			defender0 = temp;
		}
		
		Dictionary<string, object> defender1;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("id", "s002_01");
			temp.Add("x", 11);
			temp.Add("y", 10);
			defender1 = temp;
		}
		
		Dictionary<string, object> defender2;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("id", "s003_01");
			temp.Add("x", 12);
			temp.Add("y", 10);
			defender2 = temp;
		}
		
		Dictionary<string, object> defender3;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("id", "s004_01");
			temp.Add("x", 13);
			temp.Add("y", 10);
			defender3 = temp;
		}
		
		Dictionary<string, object> defender4;
		{
			Dictionary<string, object> temp = new Dictionary<string, object>();
			temp.Add("id", "s005_01");
			temp.Add("x", 14);
			temp.Add("y", 10);
			defender4 = temp;
		}
		
		List<Dictionary<string, object>> defenders = new List<Dictionary<string, object>>();
		defenders.Add(defender0);
		defenders.Add(defender1);
		defenders.Add(defender2);
		defenders.Add(defender3);
		defenders.Add(defender4);
		
		// Boxed as a byte whose value 0 equals FightType.Pve.
		dict.Add("fight_type", (byte)0);
		dict.Add("fuben_id", 1);
		// A new GUID is generated on every call, so the output differs between calls even though
		// everything else is fixed.
		dict.Add("battle_id", Guid.NewGuid().ToString());
		dict.Add("buildings", buildings);
		dict.Add("attacker_soldier", attackers);
		dict.Add("defender_soldier", defenders);
		
		// Json.Serialize walks the nested dictionaries and lists and returns the JSON text.
		return Json.Serialize(dict);
	}
}
