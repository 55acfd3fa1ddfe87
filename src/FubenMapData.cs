/*
 * Builds a fixed table of 61 level records, keyed by integer ids 0 to 60, and offers two static
 * ways to read it. Each record is its own dictionary from field name to a boxed value: chapter
 * number, display name, button x and y offsets, a sprite name and a level file name. Ids 1 to 60
 * form six chapters of ten levels. Every chapter uses the same ten button positions in the same
 * order, so any chapter can be laid out the same way. Callers either take the whole table or ask
 * for one field of one record, and get null when either is missing.
 */
using System.Collections.Generic;
/// <summary>
/// Every member is static, so the table can be read without creating or loading an asset of this
/// ScriptableObject type.
/// </summary>
public class FubenMapData : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Keys are boxed int ids, and each value is a level record of type
	/// Dictionary&lt;object,object&gt;. Because the key type is object, lookups compare keys with
	/// object.Equals, so only a boxed int matches: a long 1L or the string "1" finds nothing.
	/// </summary>
	private static Dictionary<object,object> data;
	/// <summary>
	/// The runtime runs this once, before the first use of GetData or GetValueByKey. Add throws on
	/// a repeated id, and an exception here makes the type initializer fail. Every later access to
	/// the class then throws TypeInitializationException, so each new id must be unique.
	/// </summary>
	static FubenMapData(){
		data = new Dictionary<object,object>(); 
		// Entry 0 belongs to chapter 0 and is the only entry without btn_pos_x or btn_pos_y keys,
		// so GetValueByKey(0, "btn_pos_x") returns null instead of a number.
		data.Add(0,new Dictionary<object,object>(){
			{"chapter",0},
			{"city_sprite",""},
			{"name","0"},
			{"fb_file","p_line_00"}
		});
		// Level ids run in chapter order: chapter c holds ids 10*(c-1)+1 through 10*c, so id 23 is
		// the third level of chapter 3. Positions are stored as float literals, so a caller must
		// unbox them as float; casting the boxed value straight to double or int throws
		// InvalidCastException. Likewise, chapter is a boxed int. fb_file is "p_line_" followed by
		// the id padded to two digits.
		data.Add(1,new Dictionary<object,object>(){
			{"chapter",1},
			{"name","初生的巢穴"},
			{"btn_pos_y",144f},
			{"btn_pos_x",-12f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_01"}
		});
		data.Add(2,new Dictionary<object,object>(){
			{"chapter",1},
			{"name","成群的野狗"},
			{"btn_pos_y",98f},
			{"btn_pos_x",137f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_02"}
		});
		data.Add(3,new Dictionary<object,object>(){
			{"chapter",1},
			{"name","小心地刺"},
			{"btn_pos_y",141f},
			{"btn_pos_x",301f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_03"}
		});
		data.Add(4,new Dictionary<object,object>(){
			{"chapter",1},
			{"name","尖刺堡垒"},
			{"btn_pos_y",92f},
			{"btn_pos_x",471f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_04"}
		});
		data.Add(5,new Dictionary<object,object>(){
			{"chapter",1},
			{"name","交叉掩护"},
			{"btn_pos_y",-69f},
			{"btn_pos_x",487f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_05"}
		});
		data.Add(6,new Dictionary<object,object>(){
			{"chapter",1},
			{"name","飞龙！飞龙！"},
			{"btn_pos_y",-90f},
			{"btn_pos_x",337f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_06"}
		});
		data.Add(7,new Dictionary<object,object>(){
			{"chapter",1},
			{"name","虫族前哨"},
			{"btn_pos_y",-18f},
			{"btn_pos_x",221f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_07"}
		});
		data.Add(8,new Dictionary<object,object>(){
			{"chapter",1},
			{"name","毒液漫天"},
			{"btn_pos_y",-133f},
			{"btn_pos_x",129f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_08"}
		});
		data.Add(9,new Dictionary<object,object>(){
			{"chapter",1},
			{"name","突破防线"},
			{"btn_pos_y",-189f},
			{"btn_pos_x",-48f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_09"}
		});
		// The tenth level of each chapter (ids 10, 20, 30, 40, 50 and 60) is the only one that
		// uses fightchoose_icon2; the other nine use fightchoose_icon1.
		data.Add(10,new Dictionary<object,object>(){
			{"chapter",1},
			{"name","致命一击"},
			{"btn_pos_y",-37f},
			{"btn_pos_x",-6f},
			{"city_sprite","fightchoose_icon2"},
			{"fb_file","p_line_10"}
		});
		// Chapter 2 repeats chapter 1's coordinates in the same order: its first level, id 11,
		// sits at (-12, 144) just like id 1, and id 12 matches id 2 at (137, 98). The tenth slot
		// of every chapter is at (-6, -37).
		data.Add(11,new Dictionary<object,object>(){
			{"chapter",2},
			{"name","毒液"},
			{"btn_pos_y",144f},
			{"btn_pos_x",-12f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_11"}
		});
		data.Add(12,new Dictionary<object,object>(){
			{"chapter",2},
			{"name","感染威胁"},
			{"btn_pos_y",98f},
			{"btn_pos_x",137f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_12"}
		});
		data.Add(13,new Dictionary<object,object>(){
			{"chapter",2},
			{"name","人与虫的交易"},
			{"btn_pos_y",141f},
			{"btn_pos_x",301f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_13"}
		});
		data.Add(14,new Dictionary<object,object>(){
			{"chapter",2},
			{"name","特伦斯行星"},
			{"btn_pos_y",92f},
			{"btn_pos_x",471f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_14"}
		});
		data.Add(15,new Dictionary<object,object>(){
			{"chapter",2},
			{"name","火焰之王"},
			{"btn_pos_y",-69f},
			{"btn_pos_x",487f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_15"}
		});
		data.Add(16,new Dictionary<object,object>(){
			{"chapter",2},
			{"name","海盗的求援"},
			{"btn_pos_y",-90f},
			{"btn_pos_x",337f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_16"}
		});
		data.Add(17,new Dictionary<object,object>(){
			{"chapter",2},
			{"name","通敌？"},
			{"btn_pos_y",-18f},
			{"btn_pos_x",221f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_17"}
		});
		data.Add(18,new Dictionary<object,object>(){
			{"chapter",2},
			{"name","放弃行星"},
			{"btn_pos_y",-133f},
			{"btn_pos_x",129f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_18"}
		});
		data.Add(19,new Dictionary<object,object>(){
			{"chapter",2},
			{"name","绝望的人们"},
			{"btn_pos_y",-189f},
			{"btn_pos_x",-48f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_19"}
		});
		data.Add(20,new Dictionary<object,object>(){
			{"chapter",2},
			{"name","吉姆·雷诺"},
			{"btn_pos_y",-37f},
			{"btn_pos_x",-6f},
			{"city_sprite","fightchoose_icon2"},
			{"fb_file","p_line_20"}
		});
		data.Add(21,new Dictionary<object,object>(){
			{"chapter",3},
			{"name","嚣张的反叛军"},
			{"btn_pos_y",144f},
			{"btn_pos_x",-12f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_21"}
		});
		data.Add(22,new Dictionary<object,object>(){
			{"chapter",3},
			{"name","联邦的宣战"},
			{"btn_pos_y",98f},
			{"btn_pos_x",137f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_22"}
		});
		data.Add(23,new Dictionary<object,object>(){
			{"chapter",3},
			{"name","泄密"},
			{"btn_pos_y",141f},
			{"btn_pos_x",301f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_23"}
		});
		data.Add(24,new Dictionary<object,object>(){
			{"chapter",3},
			{"name","迪伦殖民地"},
			{"btn_pos_y",92f},
			{"btn_pos_x",471f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_24"}
		});
		data.Add(25,new Dictionary<object,object>(){
			{"chapter",3},
			{"name","埃德蒙·杜克"},
			{"btn_pos_y",-69f},
			{"btn_pos_x",487f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_25"}
		});
		data.Add(26,new Dictionary<object,object>(){
			{"chapter",3},
			{"name","联邦敢死队员"},
			{"btn_pos_y",-90f},
			{"btn_pos_x",337f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_26"}
		});
		data.Add(27,new Dictionary<object,object>(){
			{"chapter",3},
			{"name","变异人"},
			{"btn_pos_y",-18f},
			{"btn_pos_x",221f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_27"}
		});
		data.Add(28,new Dictionary<object,object>(){
			{"chapter",3},
			{"name","阿尔法中队"},
			{"btn_pos_y",-133f},
			{"btn_pos_x",129f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_28"}
		});
		data.Add(29,new Dictionary<object,object>(){
			{"chapter",3},
			{"name","刀锋女王之仆"},
			{"btn_pos_y",-189f},
			{"btn_pos_x",-48f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_29"}
		});
		data.Add(30,new Dictionary<object,object>(){
			{"chapter",3},
			{"name","萨米尔·杜兰"},
			{"btn_pos_y",-37f},
			{"btn_pos_x",-6f},
			{"city_sprite","fightchoose_icon2"},
			{"fb_file","p_line_30"}
		});
		data.Add(31,new Dictionary<object,object>(){
			{"chapter",4},
			{"name","动摇"},
			{"btn_pos_y",144f},
			{"btn_pos_x",-12f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_31"}
		});
		data.Add(32,new Dictionary<object,object>(){
			{"chapter",4},
			{"name","克哈之子"},
			{"btn_pos_y",98f},
			{"btn_pos_x",137f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_32"}
		});
		data.Add(33,new Dictionary<object,object>(){
			{"chapter",4},
			{"name","和虫族结盟"},
			{"btn_pos_y",141f},
			{"btn_pos_x",301f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_33"}
		});
		data.Add(34,new Dictionary<object,object>(){
			{"chapter",4},
			{"name","剿灭虫族联络人"},
			{"btn_pos_y",92f},
			{"btn_pos_x",471f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_34"}
		});
		data.Add(35,new Dictionary<object,object>(){
			{"chapter",4},
			{"name","瓦里莱安·蒙斯克"},
			{"btn_pos_y",-69f},
			{"btn_pos_x",487f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_35"}
		});
		data.Add(36,new Dictionary<object,object>(){
			{"chapter",4},
			{"name","蒙斯克的救赎"},
			{"btn_pos_y",-90f},
			{"btn_pos_x",337f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_36"}
		});
		data.Add(37,new Dictionary<object,object>(){
			{"chapter",4},
			{"name","神族？"},
			{"btn_pos_y",-18f},
			{"btn_pos_x",221f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_37"}
		});
		data.Add(38,new Dictionary<object,object>(){
			{"chapter",4},
			{"name","神族星灵"},
			{"btn_pos_y",-133f},
			{"btn_pos_x",129f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_38"}
		});
		data.Add(39,new Dictionary<object,object>(){
			{"chapter",4},
			{"name","同盟成立"},
			{"btn_pos_y",-189f},
			{"btn_pos_x",-48f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_39"}
		});
		data.Add(40,new Dictionary<object,object>(){
			{"chapter",4},
			{"name","泰伦帝国"},
			{"btn_pos_y",-37f},
			{"btn_pos_x",-6f},
			{"city_sprite","fightchoose_icon2"},
			{"fb_file","p_line_40"}
		});
		data.Add(41,new Dictionary<object,object>(){
			{"chapter",5},
			{"name","远方来的舰队"},
			{"btn_pos_y",144f},
			{"btn_pos_x",-12f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_41"}
		});
		data.Add(42,new Dictionary<object,object>(){
			{"chapter",5},
			{"name","强大的人类"},
			{"btn_pos_y",98f},
			{"btn_pos_x",137f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_42"}
		});
		data.Add(43,new Dictionary<object,object>(){
			{"chapter",5},
			{"name","地球？"},
			{"btn_pos_y",141f},
			{"btn_pos_x",301f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_43"}
		});
		data.Add(44,new Dictionary<object,object>(){
			{"chapter",5},
			{"name","交易"},
			{"btn_pos_y",92f},
			{"btn_pos_x",471f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_44"}
		});
		data.Add(45,new Dictionary<object,object>(){
			{"chapter",5},
			{"name","斯杜科夫"},
			{"btn_pos_y",-69f},
			{"btn_pos_x",487f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_45"}
		});
		data.Add(46,new Dictionary<object,object>(){
			{"chapter",5},
			{"name","混战"},
			{"btn_pos_y",-90f},
			{"btn_pos_x",337f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_46"}
		});
		data.Add(47,new Dictionary<object,object>(){
			{"chapter",5},
			{"name","无情的泰伦帝国"},
			{"btn_pos_y",-18f},
			{"btn_pos_x",221f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_47"}
		});
		data.Add(48,new Dictionary<object,object>(){
			{"chapter",5},
			{"name","刀锋女王的反扑"},
			{"btn_pos_y",-133f},
			{"btn_pos_x",129f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_48"}
		});
		data.Add(49,new Dictionary<object,object>(){
			{"chapter",5},
			{"name","泰伦帝国的覆灭"},
			{"btn_pos_y",-189f},
			{"btn_pos_x",-48f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_49"}
		});
		data.Add(50,new Dictionary<object,object>(){
			{"chapter",5},
			{"name","杰拉德·杜格尔"},
			{"btn_pos_y",-37f},
			{"btn_pos_x",-6f},
			{"city_sprite","fightchoose_icon2"},
			{"fb_file","p_line_50"}
		});
		data.Add(51,new Dictionary<object,object>(){
			{"chapter",6},
			{"name","圣堂武士"},
			{"btn_pos_y",144f},
			{"btn_pos_x",-12f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_51"}
		});
		data.Add(52,new Dictionary<object,object>(){
			{"chapter",6},
			{"name","人类还是星灵？"},
			{"btn_pos_y",98f},
			{"btn_pos_x",137f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_52"}
		});
		data.Add(53,new Dictionary<object,object>(){
			{"chapter",6},
			{"name","艾尔行星"},
			{"btn_pos_y",141f},
			{"btn_pos_x",301f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_53"}
		});
		data.Add(54,new Dictionary<object,object>(){
			{"chapter",6},
			{"name","菲尼克斯之死"},
			{"btn_pos_y",92f},
			{"btn_pos_x",471f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_54"}
		});
		data.Add(55,new Dictionary<object,object>(){
			{"chapter",6},
			{"name","复活的菲尼克斯"},
			{"btn_pos_y",-69f},
			{"btn_pos_x",487f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_55"}
		});
		data.Add(56,new Dictionary<object,object>(){
			{"chapter",6},
			{"name","哈克行星"},
			{"btn_pos_y",-90f},
			{"btn_pos_x",337f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_56"}
		});
		data.Add(57,new Dictionary<object,object>(){
			{"chapter",6},
			{"name","泽拉图"},
			{"btn_pos_y",-18f},
			{"btn_pos_x",221f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_57"}
		});
		data.Add(58,new Dictionary<object,object>(){
			{"chapter",6},
			{"name","走投无路的泽拉图"},
			{"btn_pos_y",-133f},
			{"btn_pos_x",129f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_58"}
		});
		data.Add(59,new Dictionary<object,object>(){
			{"chapter",6},
			{"name","星灵的进攻"},
			{"btn_pos_y",-189f},
			{"btn_pos_x",-48f},
			{"city_sprite","fightchoose_icon1"},
			{"fb_file","p_line_59"}
		});
		// Id 60 is the highest key. Any id above it, or below 0, is absent, and GetValueByKey
		// returns null for it.
		data.Add(60,new Dictionary<object,object>(){
			{"chapter",6},
			{"name","星灵女王"},
			{"btn_pos_y",-37f},
			{"btn_pos_x",-6f},
			{"city_sprite","fightchoose_icon2"},
			{"fb_file","p_line_60"}
		});
	}
	/** @return Dictionary<object,object> **/
	public static Dictionary<object,object> GetData(){
		// Returns the live static dictionary, not a copy. Adding, removing or editing records
		// through it changes what every later GetData or GetValueByKey call sees.
		return data;
	}
	/** @return object|null **/
	public static object GetValueByKey(object id,object key){
		// Any failure becomes null: an id that is not a key, a field name that the record lacks,
		// or a null id or key each throws inside and is caught here. No stored value is null, so a
		// null result always means the lookup found nothing. For example, GetValueByKey(5,
		// "btn_pos_x") returns the boxed float 487, while GetValueByKey(5, "speed") returns null.
		try {
			// With the shown data the cast cannot fail, since every value in data is a record
			// dictionary. The first indexer throws KeyNotFoundException for an unknown id, and the
			// second throws it for a field the record does not have.
			return ((Dictionary<object,object>)data[id])[key];
		} catch (System.Exception) {
			return null;
		}
	}

}
