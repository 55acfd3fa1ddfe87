/*
 * Builds, once, a fixed table mapping the int ids 1 to 14 to a dictionary holding a "soldierList"
 * plus "cash" and "mine", which are 0 for every id. Each soldierList element is a four-item
 * object[]: a string code, an int that is 1 or 2, and two further ints; in every list the entries
 * marked 1 come before those marked 2. GetData returns the whole table and GetValueByKey one field
 * of one id, with null standing for any failed lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeachFightSoldierData : ScriptableObject
{
	/// <summary>
	/// Assigned only after all fourteen entries are added, so no reader sees a half-filled table.
	/// </summary>
	private static Dictionary<object,object> data;
	
	public TeachFightSoldierData()
	{
	}
	
	/// <summary>
	/// Runs once, before the first use of GetData or GetValueByKey; a duplicate id passed to
	/// root.Add would throw here and leave the type unusable on every later access.
	/// </summary>
	static TeachFightSoldierData()
	{
		Dictionary<object,object> root = new Dictionary<object,object>();
		// Id 1 lists 24 soldiers: twenty "s001_01" marked 1, whose third value runs 19 to 28 on
		// each of fourth values 3 and 2, then one "s015_01" and three "s001_01" marked 2.
		root.Add(1,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s001_01",1,19,3},new object[]{"s001_01",1,20,3},new object[]{"s001_01",1,21,3},new object[]{"s001_01",1,22,3},new object[]{"s001_01",1,23,3},new object[]{"s001_01",1,24,3},new object[]{"s001_01",1,25,3},new object[]{"s001_01",1,26,3},new object[]{"s001_01",1,27,3},new object[]{"s001_01",1,28,3},new object[]{"s001_01",1,19,2},new object[]{"s001_01",1,20,2},new object[]{"s001_01",1,21,2},new object[]{"s001_01",1,22,2},new object[]{"s001_01",1,23,2},new object[]{"s001_01",1,24,2},new object[]{"s001_01",1,25,2},new object[]{"s001_01",1,26,2},new object[]{"s001_01",1,27,2},new object[]{"s001_01",1,28,2},new object[]{"s015_01",2,30,20},new object[]{"s001_01",2,15,16},new object[]{"s001_01",2,16,16},new object[]{"s001_01",2,17,16}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 2 lists 28: ten "s003_01" marked 1 on fourth values 3 and 2, then eighteen "s001_01"
		// marked 2.
		root.Add(2,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s003_01",1,21,3},new object[]{"s003_01",1,22,3},new object[]{"s003_01",1,23,3},new object[]{"s003_01",1,24,3},new object[]{"s003_01",1,25,3},new object[]{"s003_01",1,21,2},new object[]{"s003_01",1,22,2},new object[]{"s003_01",1,23,2},new object[]{"s003_01",1,24,2},new object[]{"s003_01",1,25,2},new object[]{"s001_01",2,15,31},new object[]{"s001_01",2,17,31},new object[]{"s001_01",2,16,30},new object[]{"s001_01",2,17,30},new object[]{"s001_01",2,15,29},new object[]{"s001_01",2,17,29},new object[]{"s001_01",2,16,21},new object[]{"s001_01",2,18,21},new object[]{"s001_01",2,17,20},new object[]{"s001_01",2,18,20},new object[]{"s001_01",2,30,20},new object[]{"s001_01",2,32,20},new object[]{"s001_01",2,16,19},new object[]{"s001_01",2,18,19},new object[]{"s001_01",2,31,19},new object[]{"s001_01",2,32,19},new object[]{"s001_01",2,30,18},new object[]{"s001_01",2,32,18}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 3 lists 25: five each of "s001_01", "s003_01" and "s002_01" marked 1, on fourth
		// values 3, 2 and 4 in that order, then ten "s001_01" marked 2.
		root.Add(3,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s001_01",1,22,3},new object[]{"s001_01",1,23,3},new object[]{"s001_01",1,24,3},new object[]{"s001_01",1,25,3},new object[]{"s001_01",1,26,3},new object[]{"s003_01",1,22,2},new object[]{"s003_01",1,23,2},new object[]{"s003_01",1,24,2},new object[]{"s003_01",1,25,2},new object[]{"s003_01",1,26,2},new object[]{"s002_01",1,22,4},new object[]{"s002_01",1,23,4},new object[]{"s002_01",1,24,4},new object[]{"s002_01",1,25,4},new object[]{"s002_01",1,26,4},new object[]{"s001_01",2,17,20},new object[]{"s001_01",2,19,20},new object[]{"s001_01",2,29,20},new object[]{"s001_01",2,31,20},new object[]{"s001_01",2,18,19},new object[]{"s001_01",2,30,19},new object[]{"s001_01",2,17,18},new object[]{"s001_01",2,19,18},new object[]{"s001_01",2,29,18},new object[]{"s001_01",2,31,18}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 4 is the longest list at 36: thirty "s004_01" marked 1, covering third values 19 to
		// 28 on each of fourth values 2, 3 and 4, then six entries marked 2.
		root.Add(4,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s004_01",1,19,2},new object[]{"s004_01",1,20,2},new object[]{"s004_01",1,21,2},new object[]{"s004_01",1,22,2},new object[]{"s004_01",1,23,2},new object[]{"s004_01",1,24,2},new object[]{"s004_01",1,25,2},new object[]{"s004_01",1,26,2},new object[]{"s004_01",1,27,2},new object[]{"s004_01",1,28,2},new object[]{"s004_01",1,19,3},new object[]{"s004_01",1,20,3},new object[]{"s004_01",1,21,3},new object[]{"s004_01",1,22,3},new object[]{"s004_01",1,23,3},new object[]{"s004_01",1,24,3},new object[]{"s004_01",1,25,3},new object[]{"s004_01",1,26,3},new object[]{"s004_01",1,27,3},new object[]{"s004_01",1,28,3},new object[]{"s004_01",1,19,4},new object[]{"s004_01",1,20,4},new object[]{"s004_01",1,21,4},new object[]{"s004_01",1,22,4},new object[]{"s004_01",1,23,4},new object[]{"s004_01",1,24,4},new object[]{"s004_01",1,25,4},new object[]{"s004_01",1,26,4},new object[]{"s004_01",1,27,4},new object[]{"s004_01",1,28,4},new object[]{"s011_01",2,17,21},new object[]{"s001_01",2,29,21},new object[]{"s001_01",2,31,21},new object[]{"s001_01",2,30,20},new object[]{"s001_01",2,29,19},new object[]{"s001_01",2,31,19}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 5 lists 18: ten "s005_01" marked 1, then eight marked 2 that mix "s015_01", "s011_01"
		// and "s001_01".
		root.Add(5,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s005_01",1,21,2},new object[]{"s005_01",1,22,2},new object[]{"s005_01",1,23,2},new object[]{"s005_01",1,24,2},new object[]{"s005_01",1,25,2},new object[]{"s005_01",1,21,3},new object[]{"s005_01",1,22,3},new object[]{"s005_01",1,23,3},new object[]{"s005_01",1,24,3},new object[]{"s005_01",1,25,3},new object[]{"s015_01",2,17,30},new object[]{"s015_01",2,18,30},new object[]{"s011_01",2,18,21},new object[]{"s001_01",2,29,21},new object[]{"s001_01",2,31,21},new object[]{"s001_01",2,30,20},new object[]{"s001_01",2,29,19},new object[]{"s001_01",2,31,19}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 6 lists 28: eight marked 1, drawn from three codes, then twenty "s001_01" marked 2.
		root.Add(6,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s011_01",1,22,2},new object[]{"s011_01",1,23,2},new object[]{"s016_01",1,24,2},new object[]{"s016_01",1,25,2},new object[]{"s006_01",1,22,3},new object[]{"s006_01",1,23,3},new object[]{"s006_01",1,24,3},new object[]{"s006_01",1,25,3},new object[]{"s001_01",2,15,33},new object[]{"s001_01",2,17,33},new object[]{"s001_01",2,30,33},new object[]{"s001_01",2,32,33},new object[]{"s001_01",2,16,32},new object[]{"s001_01",2,31,32},new object[]{"s001_01",2,15,31},new object[]{"s001_01",2,17,31},new object[]{"s001_01",2,30,31},new object[]{"s001_01",2,32,31},new object[]{"s001_01",2,15,21},new object[]{"s001_01",2,17,21},new object[]{"s001_01",2,30,21},new object[]{"s001_01",2,32,21},new object[]{"s001_01",2,16,20},new object[]{"s001_01",2,31,20},new object[]{"s001_01",2,15,19},new object[]{"s001_01",2,17,19},new object[]{"s001_01",2,30,19},new object[]{"s001_01",2,32,19}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 7 lists 20, split evenly: ten "s010_01" marked 1 and ten "s001_01" marked 2.
		root.Add(7,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s010_01",1,20,3},new object[]{"s010_01",1,21,3},new object[]{"s010_01",1,22,3},new object[]{"s010_01",1,23,3},new object[]{"s010_01",1,24,3},new object[]{"s010_01",1,20,2},new object[]{"s010_01",1,21,2},new object[]{"s010_01",1,22,2},new object[]{"s010_01",1,23,2},new object[]{"s010_01",1,24,2},new object[]{"s001_01",2,16,21},new object[]{"s001_01",2,18,21},new object[]{"s001_01",2,29,21},new object[]{"s001_01",2,31,21},new object[]{"s001_01",2,17,20},new object[]{"s001_01",2,30,20},new object[]{"s001_01",2,16,19},new object[]{"s001_01",2,18,19},new object[]{"s001_01",2,29,19},new object[]{"s001_01",2,31,19}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 8 lists 18: three "s011_01" marked 1 against fifteen "s001_01" marked 2.
		root.Add(8,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s011_01",1,22,2},new object[]{"s011_01",1,23,2},new object[]{"s011_01",1,24,2},new object[]{"s001_01",2,15,32},new object[]{"s001_01",2,17,32},new object[]{"s001_01",2,16,31},new object[]{"s001_01",2,15,30},new object[]{"s001_01",2,17,30},new object[]{"s001_01",2,14,21},new object[]{"s001_01",2,16,21},new object[]{"s001_01",2,31,21},new object[]{"s001_01",2,33,21},new object[]{"s001_01",2,15,20},new object[]{"s001_01",2,32,20},new object[]{"s001_01",2,14,19},new object[]{"s001_01",2,16,19},new object[]{"s001_01",2,31,19},new object[]{"s001_01",2,33,19}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 9 lists 13: seven marked 1, then six marked 2, two each of "s016_01", "s018_01" and
		// "s015_01".
		root.Add(9,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s012_01",1,22,3},new object[]{"s012_01",1,23,3},new object[]{"s012_01",1,24,3},new object[]{"s012_01",1,25,3},new object[]{"s012_01",1,26,3},new object[]{"s011_01",1,27,3},new object[]{"s011_01",1,28,3},new object[]{"s016_01",2,13,25},new object[]{"s016_01",2,14,25},new object[]{"s018_01",2,33,25},new object[]{"s018_01",2,34,25},new object[]{"s015_01",2,22,19},new object[]{"s015_01",2,23,19}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 10 lists 27: seven marked 1, then twenty marked 2, split evenly between "s001_01" and
		// "s015_01".
		root.Add(10,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s007_01",1,23,3},new object[]{"s007_01",1,25,3},new object[]{"s005_01",1,22,2},new object[]{"s005_01",1,23,2},new object[]{"s005_01",1,24,2},new object[]{"s005_01",1,25,2},new object[]{"s005_01",1,26,2},new object[]{"s001_01",2,13,33},new object[]{"s001_01",2,15,33},new object[]{"s015_01",2,32,33},new object[]{"s015_01",2,34,33},new object[]{"s001_01",2,14,32},new object[]{"s015_01",2,33,32},new object[]{"s001_01",2,13,31},new object[]{"s001_01",2,15,31},new object[]{"s015_01",2,32,31},new object[]{"s015_01",2,34,31},new object[]{"s001_01",2,13,21},new object[]{"s001_01",2,15,21},new object[]{"s015_01",2,32,21},new object[]{"s015_01",2,34,21},new object[]{"s001_01",2,14,20},new object[]{"s015_01",2,33,20},new object[]{"s001_01",2,13,19},new object[]{"s001_01",2,15,19},new object[]{"s015_01",2,32,19},new object[]{"s015_01",2,34,19}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 11 lists 18, and "s015_01" appears both among the ten entries marked 1 and among the
		// eight marked 2, so a code alone does not tell an entry's mark.
		root.Add(11,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s015_01",1,21,2},new object[]{"s015_01",1,22,2},new object[]{"s015_01",1,23,2},new object[]{"s015_01",1,24,2},new object[]{"s015_01",1,25,2},new object[]{"s015_01",1,21,3},new object[]{"s015_01",1,22,3},new object[]{"s015_01",1,23,3},new object[]{"s015_01",1,24,3},new object[]{"s015_01",1,25,3},new object[]{"s015_01",2,17,20},new object[]{"s015_01",2,18,20},new object[]{"s011_01",2,23,20},new object[]{"s001_01",2,30,20},new object[]{"s001_01",2,32,20},new object[]{"s001_01",2,31,19},new object[]{"s001_01",2,30,18},new object[]{"s001_01",2,32,18}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 12 is the shortest list at 12: ten "s016_01" marked 1 and two "s011_01" marked 2.
		root.Add(12,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s016_01",1,21,2},new object[]{"s016_01",1,22,2},new object[]{"s016_01",1,23,2},new object[]{"s016_01",1,24,2},new object[]{"s016_01",1,25,2},new object[]{"s016_01",1,21,3},new object[]{"s016_01",1,22,3},new object[]{"s016_01",1,23,3},new object[]{"s016_01",1,24,3},new object[]{"s016_01",1,25,3},new object[]{"s011_01",2,23,14},new object[]{"s011_01",2,24,14}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 13 lists 22: five "s016_01" and ten "s018_01" marked 1, then two "s019_01" and five
		// "s015_01" marked 2.
		root.Add(13,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s016_01",1,21,2},new object[]{"s016_01",1,22,2},new object[]{"s016_01",1,23,2},new object[]{"s016_01",1,24,2},new object[]{"s016_01",1,25,2},new object[]{"s018_01",1,21,3},new object[]{"s018_01",1,22,3},new object[]{"s018_01",1,23,3},new object[]{"s018_01",1,24,3},new object[]{"s018_01",1,25,3},new object[]{"s018_01",1,21,4},new object[]{"s018_01",1,22,4},new object[]{"s018_01",1,23,4},new object[]{"s018_01",1,24,4},new object[]{"s018_01",1,25,4},new object[]{"s019_01",2,29,26},new object[]{"s019_01",2,30,26},new object[]{"s015_01",2,17,18},new object[]{"s015_01",2,19,18},new object[]{"s015_01",2,18,17},new object[]{"s015_01",2,17,16},new object[]{"s015_01",2,19,16}}},
				{"cash",0},
				{"mine",0}
		});
		// Id 14 lists 18: five marked 1, then thirteen marked 2, ten of them "s015_01" and three
		// "s011_01".
		root.Add(14,new Dictionary<object,object>(){
				{"soldierList",new object[]{new object[]{"s018_01",1,22,3},new object[]{"s018_01",1,24,3},new object[]{"s019_01",1,22,2},new object[]{"s019_01",1,23,2},new object[]{"s019_01",1,24,2},new object[]{"s015_01",2,17,21},new object[]{"s015_01",2,19,21},new object[]{"s015_01",2,29,21},new object[]{"s015_01",2,31,21},new object[]{"s015_01",2,18,20},new object[]{"s011_01",2,22,20},new object[]{"s011_01",2,23,20},new object[]{"s011_01",2,24,20},new object[]{"s015_01",2,30,20},new object[]{"s015_01",2,17,19},new object[]{"s015_01",2,19,19},new object[]{"s015_01",2,29,19},new object[]{"s015_01",2,31,19}}},
				{"cash",0},
				{"mine",0}
		});
		data = root;
	}

	/// <summary>
	/// Returns the field's reference, not a copy, so a caller that edits the table changes what
	/// every later lookup sees.
	/// </summary>
	public static Dictionary<object,object> GetData() {
		return data;
	}

	/// <summary>
	/// For example, GetValueByKey(4, "soldierList") returns an object[] of 36 elements; each
	/// element must be cast to object[], its first item to string and the other three unboxed with
	/// (int), since the outer array cannot be cast to a typed array directly.
	/// </summary>
	public static object GetValueByKey(object id, object key){
		try{
			// The cast holds for all fourteen entries built above; ids are boxed ints, so only an
			// int argument from 1 to 14 finds an entry.
			Dictionary<object,object> item = (Dictionary<object,object>)data[id];
			return item[key];
		}catch(System.Exception){
			// A missing id or key, a null id or a failed cast all return null here, so callers
			// cannot tell these cases apart and must check for null before using the value.
			return null;
		}
	}
	
}
