/*
 * Static table of a 13-step mission chain keyed by the string ids "1001" to "1013", with each
 * entry a Dictionary<object,object> of named fields. Entries are linked through their "pre" and
 * "pos" arrays. 1001 has an empty "pre", each later mission lists the one before it in "pre", each
 * mission up to 1012 lists the next one in "pos", and 1013 has no "pos". GetData exposes the
 * shared dictionary itself. GetValueByKey returns one field, or null on any lookup failure, and
 * MissionInfo reads every field through it.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoBuf;

/// <summary>
/// Field names must match exactly, including "reward_soldierTpye", which
/// MissionInfo.GetRewardsSoldierType reads with the same spelling. "type" holds the raw number that
/// MissionInfo casts to BaseMissionGuide.MissionType, and the values used here are 1, 2, 3, 4, 6,
/// 10 and 17. "uiList" holds slash-separated object paths. The text fields use bracketed color and
/// underline markup, and some "brdcastMsg" values contain a "#name#" token.
/// </summary>
public class MissionData : ScriptableObject
{
	/// <summary>
	/// Entries do not all have the same fields. "food" appears in 1002, 1004, 1006, 1007 and 1009,
	/// while "cash" appears in the other eight. "fbId" is only in 1002 and "buildAmount" only in
	/// 1003, "buildLevel" is in 1007 and 1008, and "soldierLevel" is in 1004 and 1009.
	/// "soldierAmount" is in 1001, 1005 and 1010, and "uiList" is in 1006, 1011, 1012 and 1013. Any
	/// field an entry lacks comes back as null from GetValueByKey, and the order of entries in the
	/// source is not the chain order.
	/// </summary>
	static Dictionary<object, object> data = new Dictionary<object, object>()
	{

		{
			"1006", new Dictionary<object, object>()
			{

				{"exp", 100},
				{"uiList", new object[]{
								"/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn24/Main"
							}},
				{"pre", new object[]{
								"1005"
							}},
				{"buildType", "b1011"},
				{"food", 2000},
				{"soldierType",""},
				{"reward_soldierAmount",1},
				{"reward_soldierLevel",1},
				{"eventNeedPre",1},
				{"type",3},
				{"forecastid",""},
				{"reward_soldierTpye","s012"},
				{"desc","战胜更多敌人，你才有机会获得发展！"},
				{"tips","[00F6FF][u]掠夺[/u][-]敌对势力资源"},
				{"pos",new object[]
							{
								"1007"
							}},
				{"name","【争霸之路】掠夺更多资源"},
				{"brdcastMsg","[ff0000]#name#[-]向你们宣战！"}
				
			}   
		}
		,

		{
			"1009", new Dictionary<object, object>()
			{

				{"exp", 200},
				
				{"pre", new object[]{
								"1008"
							}},
				{"buildType", "b1014"},
				{"reward_soldierAmount",1},
				{"food", 2000},
				{"soldierType","s011"},
				{"soldierLevel",1},
				{"reward_soldierLevel",1},
				{"eventNeedPre",1},
				{"type",17},
				{"forecastid",""},
				{"reward_soldierTpye","s011"},
				{"desc","解锁围攻坦克。解锁之后，你将可以生产该兵种。"},
				{"tips","解锁[00F6FF][u]围攻坦克[/u][-]"},
				{"pos",new object[]
							{
								"1010"
							}},
				{"name","【科技研究】解锁围攻坦克"},
				{"brdcastMsg",""}
				
			}   
		}
		,

		{
			"1001", new Dictionary<object, object>()
			{

				{"exp", 100},
				{"pre", new object[]{}},
				{"buildType", ""},
				{"soldierType","s001"},
				{"reward_soldierAmount",2},
				{"tips","训练[00F6FF][u]机枪兵[/u][-]"},
				{"reward_soldierLevel",1},
				{"eventNeedPre",1},
				{"type",6},
				{"forecastid",""},
				{"reward_soldierTpye","s001"},
				{"desc","机枪兵是廉价兵种，在初期使用比较经济。"},
				{"cash",1000},
				{"soldierAmount",5},
				{"pos",new object[]
							{
								"1002"
							}},
				{"name","【军队招募】训练机枪兵5单位"},
				{"brdcastMsg",""}
				
			}   
		}
		,

		{
			"1003", new Dictionary<object, object>()
			{

				{"exp", 100},
				{"pre", new object[]{
								"1002"
							}},
				{"buildType", "b1014"},
				{"buildAmount",1},
				{"soldierType",""},
				{"eventNeedPre",0},
				{"type",1},
				{"forecastid",""},
				{"reward_soldierTpye",""},
				{"desc","建造、升级该建筑可以解锁、升级兵种。"},
				{"cash",1000},
				{"tips","建造[00F6FF][u]聚变研究所[/u][-]"},
				{"pos",new object[]
							{
								"1004"
							}},
				{"name","【基地建设】建造聚变研究所"},
				{"brdcastMsg",""}
				
			}   
		}
		,

		{
			"1002", new Dictionary<object, object>()
			{

				{"exp", 100},
				{"forecastid",""},
				{"pre", new object[]{
								"1001"
							}},
				{"buildType", ""},
				{"food", 2000},
				{"soldierType",""},
				{"reward_soldierAmount",2},
				{"reward_soldierLevel",1},
				{"eventNeedPre",1},
				{"type",4},
				{"fbId",1},
				{"reward_soldierTpye","s001"},
				{"desc","关卡完成度50%以上为通关。"},
				{"tips","通关[00F6FF][u]初生的巢穴[/u][-]"},
				{"pos",new object[]
							{
								"1003"
							}},
				{"name","【剧情关卡】通关关卡-初生的巢穴"},
				{"brdcastMsg",""}
				
			}   
		}
		,

		{
			"1012", new Dictionary<object, object>()
			{

				{"exp", 100},
				
				{"uiList", new object[]{
								"/UIRoot/Camera/Stretch/StretchPanel/InfoPanel/HuodongBtn"
							}},
				{"pre", new object[]{
								"1011"
							}},
				{"buildType", ""},
				{"soldierType",""},
				{"eventNeedPre",1},
				{"type",3},
				{"forecastid",""},
				{"reward_soldierTpye",""},
				{"desc","每天签到，每天得奖！"},
				{"cash",1000},
				{"tips","[00F6FF][u]签到[/u][-]送军费"},
				{"pos",new object[]
							{
								"1013"
							}},
				{"name","【星际福利】签到有奖"},
				{"brdcastMsg","[ff0000]#name#[-]向你们宣战！"}
				
			}   
		}
		,

		{
			"1005", new Dictionary<object, object>()
			{

				{"exp", 100},
				
				{"pre", new object[]{
								"1004"
							}},
				{"buildType", ""},
				{"soldierType","s003"},
				{"reward_soldierAmount",2},
				{"tips","训练[00F6FF][u]喷火兵[/u][-]"},
				{"reward_soldierLevel",1},
				{"eventNeedPre",1},
				{"type",6},
				{"forecastid",""},
				{"reward_soldierTpye","s003"},
				{"desc","火焰！火焰！烧吧，烧吧！"},
				{"cash",1000},
				{"soldierAmount",2},
				{"pos",new object[]
							{
								"1006"
							}},
				{"name","【军队招募】训练喷火兵2单位"},
				{"brdcastMsg",""}
				
			}   
		}
		,


		{
			"1004", new Dictionary<object, object>()
			{

				{"exp", 100},
				{"pre", new object[]{
								"1003"
							}},
				{"buildType", "b1014"},
				{"food", 2000},
				{"soldierType","s003"},
				{"soldierLevel",1},
				{"eventNeedPre",1},
				{"type",17},
				{"forecastid",""},
				{"reward_soldierTpye",""},
				{"desc","解锁喷火兵。解锁之后，你将可以训练该兵种。"},
				{"tips","解锁[00F6FF][u]喷火兵[/u][-]"},
				{"pos",new object[]
							{
								"1005"
							}},
				{"name","【科技研究】解锁喷火兵"},
				{"brdcastMsg",""}
				
			}   
		}
		,

		{
			"1013", new Dictionary<object, object>()
			{

				{"exp", 500},
				{"pre", new object[]{
								"1012"
							}},
				{"uiList", new object[]{
								"/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn11/Main"
							}},
				
				{"reward_soldierTpye",""},
				{"soldierType",""},
				{"eventNeedPre",1},
				{"type",10}, 
				{"forecastid",""},
				{"buildType","b1020"},
				{"desc","加入联盟，兄弟多多！多交流才能创造更多乐趣！"},
				{"cash",1000},
				{"tips","[00F6FF][u]加入或创建[/u][-]联盟"},
				
				{"name","【星际团体】加入联盟"},
				{"brdcastMsg","[ff0000]指挥官#name#正在寻找盟友！"}
				
			}   
		}
		,

		{
			"1010", new Dictionary<object, object>()
			{

				{"exp", 100},
				{"pre", new object[]{
								"1009"
							}},
				{"buildType", ""},
				{"soldierType","s011"},
				{"tips","制造[00F6FF][u]围攻坦克[/u][-]"},
				
				{"eventNeedPre",1},
				{"type",6},
				{"forecastid",""},
				{"reward_soldierTpye",""},
				{"desc","炮轰虫子的老巢吧！咆哮的围攻坦克！"},
				{"cash",1000},
				{"soldierAmount",2},
				{"pos",new object[]
							{
								"1011"
							}},
				{"name","【军队招募】制造2辆围攻坦克"},
				{"brdcastMsg",""}
				
			}   
		}
		,

		{
			"1007", new Dictionary<object, object>()
			{

				{"exp", 200},
				
				{"pre", new object[]{
								"1006"
							}},
				{"buildType", "b1001"},
				{"food", 2000},
				{"soldierType",""},
				{"buildLevel",2},
				{"eventNeedPre",0},
				{"type",2},
				{"forecastid",""},
				{"reward_soldierTpye",""},
				{"desc","升级→主基地→等级2。"},
				{"tips","升级[00F6FF][u]主基地[/u][-]"},
				{"pos",new object[]
							{
								"1008"
							}},
				{"name","【基地建设】升级主基地"},
				{"brdcastMsg","[ff0000]指挥官#name#，通过努力，将【主基地】升级至【等级2】。"}
				
			}   
		}
		,

		{
			"1008", new Dictionary<object, object>()
			{

				{"exp", 100},
				
				{"pre", new object[]{
								"1007"
							}},
				{"buildType", "b1014"},
				{"soldierType",""},
				{"buildLevel",2},
				{"eventNeedPre",0},
				{"type",2},
				{"forecastid",""},
				{"reward_soldierTpye",""},
				{"desc","建造、升级该建筑可以解锁、升级兵种。"},
				{"cash",1000},
				{"tips","升级[00F6FF][u]聚变研究所[/u][-]"},
				{"pos",new object[]
							{
								"1009"
							}},
				{"name","【基地建设】升级聚变研究所"},
				{"brdcastMsg",""}
				
			}   
		}
		,

		{
			"1011", new Dictionary<object, object>()
			{

				{"exp", 100},
				{"uiList", new object[]{
								"/UIRoot/Camera/Stretch/StretchPanel/BuildingMenu/Container/btn24/Main"
							}},
				
				{"pre", new object[]{
								"1010"
							}},
				{"buildType", "b1011"},
				{"soldierType",""},
				{"reward_soldierAmount",1},
				{"reward_soldierLevel",1},
				{"eventNeedPre",1},
				{"type",3},
				{"forecastid",""},
				{"reward_soldierTpye","s012"},
				{"desc","战胜更多敌人，你才有机会获得发展！"},
				{"cash",1000},
				{"tips","[00F6FF][u]掠夺[/u][-]敌对势力资源"},
				{"pos",new object[]
							{
								"1012"
							}},
				{"name","【争霸之路】掠夺更多资源"},
				{"brdcastMsg",""}
				
			}   
		}

	}
	;


	public static Dictionary<object, object> GetData()
	{
		// Returns the live static dictionary rather than a copy, so edits made by callers change
		// it for every reader.
		return data;
	}
	
	public static object GetValueByKey( object id, object key )
	{
		try
		{
			// Ids must be strings such as "1004"; the int 1004 is a different key and yields null.
			var dic = ( Dictionary<object, object> )data[ id ];
			return dic[ key ];
		}
		catch ( Exception ex )
		{
			// KeyNotFoundException for an unknown id or field and InvalidCastException for a
			// non-dictionary entry both end here as null.
			return null;
		}
	}
}
