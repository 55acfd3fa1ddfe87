/*
 * Builds, once, a fixed table mapping the int ids 1 to 14 to a dictionary holding a "stepList"
 * array of step numbers and a "dialog" array of text lines. GetData returns the whole table, and
 * GetValueByKey returns one field, or null if the lookup fails.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeachFightGuideData : ScriptableObject
{
	/// <summary>
	/// Keys are boxed ints, so only an int argument of equal value matches; a long or the string
	/// "1" finds nothing.
	/// </summary>
	private static Dictionary<object,object> data;
	
	public TeachFightGuideData()
	{
	}
	
	static TeachFightGuideData()
	{
		Dictionary<object,object> root = new Dictionary<object,object>();
		// Step numbers run on across ids without gaps: id 1 takes 1 to 7, id 2 takes 8 to 10, and
		// each later id takes the next three, ending at 44 to 46.
		root.Add(1,new Dictionary<object,object>(){
				{"stepList",new object[]{1,2,3,4,5,6,7}},
				{"dialog",new object[]{"机枪兵是最廉价的兵种","相对的他们的单体能力有限","机枪兵的部队想要获得胜利","通常需要以数量去压制敌人"}}
		});
		root.Add(2,new Dictionary<object,object>(){
				{"stepList",new object[]{8,9,10}},
				{"dialog",new object[]{"喷火兵可以对面前一定范围内的目标造成AOE伤害","用于压制小规模的地面部队","比如为数不多的机枪兵"}}
		});
		root.Add(3,new Dictionary<object,object>(){
				{"stepList",new object[]{11,12,13}},
				{"dialog",new object[]{"医务兵是一个辅助兵种","他们可以在战场上对受伤的友军进行治疗","但是请记得","他们必须与队友一起行动才能发挥他们的作用"}}
		});
		root.Add(4,new Dictionary<object,object>(){
				{"stepList",new object[]{14,15,16}},
				{"dialog",new object[]{"自爆机器人的攻击方式非常暴力","他们用身体撞向目标","让目标亲身体验什么是快速死亡"}}
		});
		root.Add(5,new Dictionary<object,object>(){
				{"stepList",new object[]{17,18,19}},
				{"dialog",new object[]{"狙击手以他们的超远射程闻名","让数个狙击手一起集火一个目标","在对方毫无察觉的情况下突然死亡"}}
		});
		root.Add(6,new Dictionary<object,object>(){
				{"stepList",new object[]{20,21,22}},
				{"dialog",new object[]{"医疗艇拥有强大的补给能力","将他们安排在部队的后方","让攻击部队保护他们的安全"}}
		});
		root.Add(7,new Dictionary<object,object>(){
				{"stepList",new object[]{23,24,25}},
				{"dialog",new object[]{"秃鹰战车是地面移动最快的部队","他们能快速接近敌人和逃离"}}
		});
		root.Add(8,new Dictionary<object,object>(){
				{"stepList",new object[]{26,27,28}},
				{"dialog",new object[]{"围攻坦克拥有强大的AOE伤害","他们的范围伤害是无视目标类型的存在","而这种打击几乎是毁灭性的"}}
		});
		root.Add(9,new Dictionary<object,object>(){
				{"stepList",new object[]{29,30,31}},
				{"dialog",new object[]{"防空机器人可以对攻击范围内的空中目标造成大量伤害","同时他们也有极佳的对空射程","几乎是所有空中单位的克星"}}
		});
		root.Add(10,new Dictionary<object,object>(){
				{"stepList",new object[]{32,33,34}},
				{"dialog",new object[]{"雷神是地面部队的制霸","不错的装甲和强大的攻击力使他们可以同时担任部队的肉盾和输出"}}
		});
		root.Add(11,new Dictionary<object,object>(){
				{"stepList",new object[]{35,36,37}},
				{"dialog",new object[]{"幽灵战机可以同时对地对空攻击","由于他们本身比较脆弱","进攻时建议先将敌军可以对其造成伤害的空军干掉","这样幽灵战机即可完全克制敌军的地面部队"}}
		});
		root.Add(12,new Dictionary<object,object>(){
				{"stepList",new object[]{38,39,40}},
				{"dialog",new object[]{"飓风拥有强大的空对地攻击","操作一队飓风对同一目标进行射击","即可快速消灭目标单位或摧毁目标建筑"}}
		});
		root.Add(13,new Dictionary<object,object>(){
				{"stepList",new object[]{41,42,43}},
				{"dialog",new object[]{"护卫舰拥有对空AOE伤害","能克制小型的飞行单位"}}
		});
		root.Add(14,new Dictionary<object,object>(){
				{"stepList",new object[]{44,45,46}},
				{"dialog",new object[]{"战列舰是空中制霸","他们拥有强大的对空对地AOE能力","是人族部队的终极武器"}}
		});
		data = root;
	}

	/// <summary>
	/// Returns the shared table itself, so a caller's edits change every later lookup.
	/// </summary>
	public static Dictionary<object,object> GetData() {
		return data;
	}

	/// <summary>
	/// For example, GetValueByKey(2, "stepList") returns an object[] of boxed 8, 9 and 10, which
	/// must be unboxed item by item, since casting it to int[] throws.
	/// </summary>
	public static object GetValueByKey(object id, object key){
		try{
			Dictionary<object,object> item = (Dictionary<object,object>)data[id];
			return item[key];
		}catch(System.Exception){
			// A missing id or key, a null argument or a failed cast all land here, so null does
			// not say which happened.
			return null;
		}
	}
	
}
