/*
 * Holds a fixed, in-memory table of per-level entries for a set of soldier types and serves it
 * through two static accessors. Every entry is keyed by a string such as "s007_04" and maps to an
 * inner dictionary with the fields CostTime, Des, LevelLimit, SoldierType, TargetLevel and Cost.
 * Callers either take the whole outer dictionary with GetData and walk it themselves, or fetch one
 * field of one entry with GetValueByKey, which turns any failed lookup into null. The table is
 * built once by the static initializer before either accessor first runs, and nothing here changes
 * it afterward.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Only static members are declared, so callers use the class name directly and never need an asset
/// instance of this ScriptableObject. The table and both accessors are reachable without loading or
/// creating anything in Unity first.
/// </summary>
public class ArmyResearchData : ScriptableObject {

	/// <summary>
	/// Outer keys are strings of the form soldier type, underscore, two-digit level, and each key's
	/// prefix equals its SoldierType while its suffix equals TargetLevel as an int, e.g. "s016_03"
	/// has SoldierType "s016" and TargetLevel 3. The table has fourteen soldier types, each with
	/// levels 01 through 10, making 140 entries. Entries are listed in no sorted order, and
	/// Dictionary enumeration order is unspecified anyway, so code that needs levels in sequence
	/// must sort by TargetLevel itself. A repeated key here would make Add throw during type
	/// initialization and leave the class unusable.
	/// </summary>
	private static System.Collections.Generic.Dictionary<object, object> data = new System.Collections.Generic.Dictionary<object, object>(){
		{"s010_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 345600},
			{"Des", "秃鹰战车"},
			{"LevelLimit", 17},
			{"SoldierType", "s010"},
			{"TargetLevel", 10},
			{"Cost", new object[]{1223700, 189400, 0, 965600}}
		}}, 
		{"s018_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 551320},
			{"Des", "护卫舰"},
			{"LevelLimit", 20},
			{"SoldierType", "s018"},
			{"TargetLevel", 10},
			{"Cost", new object[]{1524750, 236000, 0, 834400}}
		}}, 
		{"s007_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 691200},
			{"Des", "雷神"},
			{"LevelLimit", 16},
			{"SoldierType", "s007"},
			{"TargetLevel", 10},
			{"Cost", new object[]{2472600, 382700, 0, 1975000}}
		}}, 
		{"s002_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 120},
			{"Des", "医务兵"},
			{"LevelLimit", 2},
			{"SoldierType", "s002"},
			{"TargetLevel", 1},
			{"Cost", new object[]{1700, 300, 0, 0}}
		}}, 
		{"s002_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 1350},
			{"Des", "医务兵"},
			{"LevelLimit", 4},
			{"SoldierType", "s002"},
			{"TargetLevel", 3},
			{"Cost", new object[]{9100, 1500, 0, 0}}
		}}, 
		{"s002_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 300},
			{"Des", "医务兵"},
			{"LevelLimit", 3},
			{"SoldierType", "s002"},
			{"TargetLevel", 2},
			{"Cost", new object[]{2800, 500, 0, 0}}
		}}, 
		{"s002_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 25920},
			{"Des", "医务兵"},
			{"LevelLimit", 6},
			{"SoldierType", "s002"},
			{"TargetLevel", 5},
			{"Cost", new object[]{127700, 19800, 0, 0}}
		}}, 
		{"s002_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 9600},
			{"Des", "医务兵"},
			{"LevelLimit", 5},
			{"SoldierType", "s002"},
			{"TargetLevel", 4},
			{"Cost", new object[]{36300, 5700, 0, 0}}
		}}, 
		{"s002_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 129600},
			{"Des", "医务兵"},
			{"LevelLimit", 10},
			{"SoldierType", "s002"},
			{"TargetLevel", 7},
			{"Cost", new object[]{553500, 85700, 0, 241400}}
		}}, 
		{"s002_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 69120},
			{"Des", "医务兵"},
			{"LevelLimit", 8},
			{"SoldierType", "s002"},
			{"TargetLevel", 6},
			{"Cost", new object[]{375100, 58100, 0, 161000}}
		}}, 
		{"s002_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 345600},
			{"Des", "医务兵"},
			{"LevelLimit", 14},
			{"SoldierType", "s002"},
			{"TargetLevel", 9},
			{"Cost", new object[]{910400, 140900, 0, 402300}}
		}}, 
		{"s002_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 283400},
			{"Des", "医务兵"},
			{"LevelLimit", 12},
			{"SoldierType", "s002"},
			{"TargetLevel", 8},
			{"Cost", new object[]{731900, 113300, 0, 321900}}
		}}, 
		{"s010_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 241920},
			{"Des", "秃鹰战车"},
			{"LevelLimit", 13},
			{"SoldierType", "s010"},
			{"TargetLevel", 8},
			{"Cost", new object[]{889200, 137700, 0, 482800}}
		}}, 
		{"s010_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 302400},
			{"Des", "秃鹰战车"},
			{"LevelLimit", 15},
			{"SoldierType", "s010"},
			{"TargetLevel", 9},
			{"Cost", new object[]{1056500, 163500, 0, 724200}}
		}}, 
		{"s010_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 3000},
			{"Des", "秃鹰战车"},
			{"LevelLimit", 3},
			{"SoldierType", "s010"},
			{"TargetLevel", 2},
			{"Cost", new object[]{24500, 3800, 0, 0}}
		}}, 
		{"s010_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 12960},
			{"Des", "秃鹰战车"},
			{"LevelLimit", 4},
			{"SoldierType", "s010"},
			{"TargetLevel", 3},
			{"Cost", new object[]{73500, 11400, 0, 0}}
		}}, 
		{"s010_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 350},
			{"Des", "秃鹰战车"},
			{"LevelLimit", 0},
			{"SoldierType", "s010"},
			{"TargetLevel", 1},
			{"Cost", new object[]{9800, 1600, 0, 0}}
		}}, 
		{"s010_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 129600},
			{"Des", "秃鹰战车"},
			{"LevelLimit", 9},
			{"SoldierType", "s010"},
			{"TargetLevel", 6},
			{"Cost", new object[]{554800, 85900, 0, 0}}
		}}, 
		{"s010_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 172800},
			{"Des", "秃鹰战车"},
			{"LevelLimit", 11},
			{"SoldierType", "s010"},
			{"TargetLevel", 7},
			{"Cost", new object[]{722000, 111800, 0, 241400}}
		}}, 
		{"s010_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 26640},
			{"Des", "秃鹰战车"},
			{"LevelLimit", 5},
			{"SoldierType", "s010"},
			{"TargetLevel", 4},
			{"Cost", new object[]{220300, 34100, 0, 0}}
		}}, 
		{"s010_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 61440},
			{"Des", "秃鹰战车"},
			{"LevelLimit", 7},
			{"SoldierType", "s010"},
			{"TargetLevel", 5},
			{"Cost", new object[]{387500, 60000, 0, 0}}
		}}, 
		{"s016_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 460000},
			{"Des", "飓风战机"},
			{"LevelLimit", 20},
			{"SoldierType", "s016"},
			{"TargetLevel", 10},
			{"Cost", new object[]{2585200, 400200, 0, 1043000}}
		}}, 
		{"s019_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 103680},
			{"Des", "战列舰"},
			{"LevelLimit", 14},
			{"SoldierType", "s019"},
			{"TargetLevel", 4},
			{"Cost", new object[]{1029200, 159300, 0, 894000}}
		}}, 
		{"s002_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 432000},
			{"Des", "医务兵"},
			{"LevelLimit", 16},
			{"SoldierType", "s002"},
			{"TargetLevel", 10},
			{"Cost", new object[]{1088800, 168600, 0, 482800}}
		}}, 
		{"s015_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 216000},
			{"Des", "幽灵战机"},
			{"LevelLimit", 12},
			{"SoldierType", "s015"},
			{"TargetLevel", 8},
			{"Cost", new object[]{1502900, 232600, 0, 482800}}
		}}, 
		{"s019_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 820800},
			{"Des", "战列舰"},
			{"LevelLimit", 19},
			{"SoldierType", "s019"},
			{"TargetLevel", 9},
			{"Cost", new object[]{3348100, 518200, 0, 2011500}}
		}}, 
		{"s019_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 630720},
			{"Des", "战列舰"},
			{"LevelLimit", 18},
			{"SoldierType", "s019"},
			{"TargetLevel", 8},
			{"Cost", new object[]{2884300, 446400, 0, 1788000}}
		}}, 
		{"s019_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 198720},
			{"Des", "战列舰"},
			{"LevelLimit", 15},
			{"SoldierType", "s019"},
			{"TargetLevel", 5},
			{"Cost", new object[]{1493000, 231100, 0, 1117500}}
		}}, 
		{"s004_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 518400},
			{"Des", "自爆机器人"},
			{"LevelLimit", 18},
			{"SoldierType", "s004"},
			{"TargetLevel", 10},
			{"Cost", new object[]{1169300, 181000, 0, 724200}}
		}}, 
		{"s019_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 457920},
			{"Des", "战列舰"},
			{"LevelLimit", 17},
			{"SoldierType", "s019"},
			{"TargetLevel", 7},
			{"Cost", new object[]{2420500, 374700, 0, 1564500}}
		}}, 
		{"s019_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 285120},
			{"Des", "战列舰"},
			{"LevelLimit", 16},
			{"SoldierType", "s019"},
			{"TargetLevel", 6},
			{"Cost", new object[]{1956800, 302900, 0, 1341000}}
		}}, 
		{"s019_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 5000},
			{"Des", "战列舰"},
			{"LevelLimit", 10},
			{"SoldierType", "s019"},
			{"TargetLevel", 1},
			{"Cost", new object[]{45800, 7100, 0, 0}}
		}}, 
		{"s019_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 64890},
			{"Des", "战列舰"},
			{"LevelLimit", 12},
			{"SoldierType", "s019"},
			{"TargetLevel", 3},
			{"Cost", new object[]{343100, 53100, 0, 670500}}
		}}, 
		{"s019_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 28600},
			{"Des", "战列舰"},
			{"LevelLimit", 11},
			{"SoldierType", "s019"},
			{"TargetLevel", 2},
			{"Cost", new object[]{114400, 17700, 0, 447000}}
		}}, 
		{"s019_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 864000},
			{"Des", "战列舰"},
			{"LevelLimit", 20},
			{"SoldierType", "s019"},
			{"TargetLevel", 10},
			{"Cost", new object[]{3811900, 590000, 0, 2235000}}
		}}, 
		{"s012_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 39160},
			{"Des", "防空机器人"},
			{"LevelLimit", 9},
			{"SoldierType", "s012"},
			{"TargetLevel", 4},
			{"Cost", new object[]{275400, 42700, 0, 0}}
		}}, 
		{"s012_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 104720},
			{"Des", "防空机器人"},
			{"LevelLimit", 10},
			{"SoldierType", "s012"},
			{"TargetLevel", 5},
			{"Cost", new object[]{484400, 75000, 0, 298000}}
		}}, 
		{"s012_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 190080},
			{"Des", "防空机器人"},
			{"LevelLimit", 12},
			{"SoldierType", "s012"},
			{"TargetLevel", 6},
			{"Cost", new object[]{693400, 107400, 0, 447000}}
		}}, 
		{"s003_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 25920},
			{"Des", "喷火兵"},
			{"LevelLimit", 7},
			{"SoldierType", "s003"},
			{"TargetLevel", 5},
			{"Cost", new object[]{135600, 21000, 0, 0}}
		}}, 
		{"s012_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 800},
			{"Des", "防空机器人"},
			{"LevelLimit", 6},
			{"SoldierType", "s012"},
			{"TargetLevel", 1},
			{"Cost", new object[]{12300, 1900, 0, 0}}
		}}, 
		{"s015_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 276830},
			{"Des", "幽灵战机"},
			{"LevelLimit", 14},
			{"SoldierType", "s015"},
			{"TargetLevel", 9},
			{"Cost", new object[]{1785500, 276400, 0, 724200}}
		}}, 
		{"s004_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 82950},
			{"Des", "自爆机器人"},
			{"LevelLimit", 10},
			{"SoldierType", "s004"},
			{"TargetLevel", 6},
			{"Cost", new object[]{428800, 66400, 0, 241400}}
		}}, 
		{"s003_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 250},
			{"Des", "喷火兵"},
			{"LevelLimit", 1},
			{"SoldierType", "s003"},
			{"TargetLevel", 1},
			{"Cost", new object[]{500, 500, 0, 0}}
		}}, 
		{"s004_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 31110},
			{"Des", "自爆机器人"},
			{"LevelLimit", 8},
			{"SoldierType", "s004"},
			{"TargetLevel", 5},
			{"Cost", new object[]{243600, 37800, 0, 0}}
		}}, 
		{"s004_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 11510},
			{"Des", "自爆机器人"},
			{"LevelLimit", 7},
			{"SoldierType", "s004"},
			{"TargetLevel", 4},
			{"Cost", new object[]{58500, 9100, 0, 0}}
		}}, 
		{"s004_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 1620},
			{"Des", "自爆机器人"},
			{"LevelLimit", 6},
			{"SoldierType", "s004"},
			{"TargetLevel", 3},
			{"Cost", new object[]{11700, 1900, 0, 0}}
		}}, 
		{"s004_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 600},
			{"Des", "自爆机器人"},
			{"LevelLimit", 5},
			{"SoldierType", "s004"},
			{"TargetLevel", 2},
			{"Cost", new object[]{4700, 800, 0, 0}}
		}}, 
		{"s004_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 320},
			{"Des", "自爆机器人"},
			{"LevelLimit", 4},
			{"SoldierType", "s004"},
			{"TargetLevel", 1},
			{"Cost", new object[]{3000, 500, 0, 0}}
		}}, 
		{"s015_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 0},
			{"Des", "幽灵战机"},
			{"LevelLimit", 0},
			{"SoldierType", "s015"},
			{"TargetLevel", 1},
			{"Cost", new object[]{16600, 2600, 0, 0}}
		}}, 
		{"s006_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 475200},
			{"Des", "医疗艇"},
			{"LevelLimit", 18},
			{"SoldierType", "s006"},
			{"TargetLevel", 10},
			{"Cost", new object[]{1250800, 400200, 0, 603450}}
		}}, 
		{"s001_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 432000},
			{"Des", "机枪兵"},
			{"LevelLimit", 13},
			{"SoldierType", "s001"},
			{"TargetLevel", 10},
			{"Cost", new object[]{1052200, 162900, 0, 321900}}
		}}, 
		{"s006_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 432000},
			{"Des", "医疗艇"},
			{"LevelLimit", 16},
			{"SoldierType", "s006"},
			{"TargetLevel", 9},
			{"Cost", new object[]{1059700, 345500, 0, 502900}}
		}}, 
		{"s015_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 380160},
			{"Des", "幽灵战机"},
			{"LevelLimit", 16},
			{"SoldierType", "s015"},
			{"TargetLevel", 10},
			{"Cost", new object[]{2068200, 320100, 0, 965600}}
		}}, 
		{"s006_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 69120},
			{"Des", "医疗艇"},
			{"LevelLimit", 9},
			{"SoldierType", "s006"},
			{"TargetLevel", 5},
			{"Cost", new object[]{295400, 126700, 0, 0}}
		}}, 
		{"s006_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 43200},
			{"Des", "医疗艇"},
			{"LevelLimit", 8},
			{"SoldierType", "s006"},
			{"TargetLevel", 4},
			{"Cost", new object[]{104300, 72100, 0, 0}}
		}}, 
		{"s006_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 216000},
			{"Des", "医疗艇"},
			{"LevelLimit", 12},
			{"SoldierType", "s006"},
			{"TargetLevel", 7},
			{"Cost", new object[]{677500, 236100, 0, 301750}}
		}}, 
		{"s006_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 129600},
			{"Des", "医疗艇"},
			{"LevelLimit", 10},
			{"SoldierType", "s006"},
			{"TargetLevel", 6},
			{"Cost", new object[]{486400, 181400, 0, 201150}}
		}}, 
		{"s006_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 500},
			{"Des", "医疗艇"},
			{"LevelLimit", 5},
			{"SoldierType", "s006"},
			{"TargetLevel", 1},
			{"Cost", new object[]{3800, 3300, 0, 0}}
		}}, 
		{"s006_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 11240},
			{"Des", "医疗艇"},
			{"LevelLimit", 7},
			{"SoldierType", "s006"},
			{"TargetLevel", 3},
			{"Cost", new object[]{39700, 24100, 0, 0}}
		}}, 
		{"s006_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 3000},
			{"Des", "医疗艇"},
			{"LevelLimit", 6},
			{"SoldierType", "s006"},
			{"TargetLevel", 2},
			{"Cost", new object[]{10500, 8100, 0, 0}}
		}}, 
		{"s015_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 160000},
			{"Des", "幽灵战机"},
			{"LevelLimit", 10},
			{"SoldierType", "s015"},
			{"TargetLevel", 7},
			{"Cost", new object[]{1220200, 188900, 0, 241400}}
		}}, 
		{"s015_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 98650},
			{"Des", "幽灵战机"},
			{"LevelLimit", 8},
			{"SoldierType", "s015"},
			{"TargetLevel", 6},
			{"Cost", new object[]{937600, 145200, 0, 0}}
		}}, 
		{"s005_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 598760},
			{"Des", "狙击手"},
			{"LevelLimit", 20},
			{"SoldierType", "s005"},
			{"TargetLevel", 10},
			{"Cost", new object[]{1431800, 221600, 0, 1206900}}
		}}, 
		{"s004_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 172800},
			{"Des", "自爆机器人"},
			{"LevelLimit", 12},
			{"SoldierType", "s004"},
			{"TargetLevel", 7},
			{"Cost", new object[]{613900, 95100, 0, 362100}}
		}}, 
		{"s001_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 0},
			{"Des", "机枪兵"},
			{"LevelLimit", 0},
			{"SoldierType", "s001"},
			{"TargetLevel", 1},
			{"Cost", new object[]{0, 0, 0, 0}}
		}}, 
		{"s001_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 70},
			{"Des", "机枪兵"},
			{"LevelLimit", 1},
			{"SoldierType", "s001"},
			{"TargetLevel", 2},
			{"Cost", new object[]{1300, 200, 0, 0}}
		}}, 
		{"s001_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 120},
			{"Des", "机枪兵"},
			{"LevelLimit", 2},
			{"SoldierType", "s001"},
			{"TargetLevel", 3},
			{"Cost", new object[]{7100, 1100, 0, 0}}
		}}, 
		{"s001_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 3290},
			{"Des", "机枪兵"},
			{"LevelLimit", 3},
			{"SoldierType", "s001"},
			{"TargetLevel", 4},
			{"Cost", new object[]{26400, 4100, 0, 0}}
		}}, 
		{"s001_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 10800},
			{"Des", "机枪兵"},
			{"LevelLimit", 4},
			{"SoldierType", "s001"},
			{"TargetLevel", 5},
			{"Cost", new object[]{88300, 13700, 0, 0}}
		}}, 
		{"s001_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 71630},
			{"Des", "机枪兵"},
			{"LevelLimit", 5},
			{"SoldierType", "s001"},
			{"TargetLevel", 6},
			{"Cost", new object[]{298200, 46200, 0, 0}}
		}}, 
		{"s001_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 129600},
			{"Des", "机枪兵"},
			{"LevelLimit", 7},
			{"SoldierType", "s001"},
			{"TargetLevel", 7},
			{"Cost", new object[]{534900, 82800, 0, 80500}}
		}}, 
		{"s001_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 302400},
			{"Des", "机枪兵"},
			{"LevelLimit", 9},
			{"SoldierType", "s001"},
			{"TargetLevel", 8},
			{"Cost", new object[]{707300, 109500, 0, 161000}}
		}}, 
		{"s001_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 345600},
			{"Des", "机枪兵"},
			{"LevelLimit", 11},
			{"SoldierType", "s001"},
			{"TargetLevel", 9},
			{"Cost", new object[]{879800, 136200, 0, 241400}}
		}}, 
		{"s015_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 24640},
			{"Des", "幽灵战机"},
			{"LevelLimit", 5},
			{"SoldierType", "s015"},
			{"TargetLevel", 3},
			{"Cost", new object[]{124100, 19300, 0, 0}}
		}}, 
		{"s015_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 9990},
			{"Des", "幽灵战机"},
			{"LevelLimit", 4},
			{"SoldierType", "s015"},
			{"TargetLevel", 2},
			{"Cost", new object[]{41400, 6500, 0, 0}}
		}}, 
		{"s015_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 74560},
			{"Des", "幽灵战机"},
			{"LevelLimit", 7},
			{"SoldierType", "s015"},
			{"TargetLevel", 5},
			{"Cost", new object[]{655000, 101400, 0, 0}}
		}}, 
		{"s015_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 55970},
			{"Des", "幽灵战机"},
			{"LevelLimit", 6},
			{"SoldierType", "s015"},
			{"TargetLevel", 4},
			{"Cost", new object[]{372300, 57700, 0, 0}}
		}}, 
		{"s004_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 432000},
			{"Des", "自爆机器人"},
			{"LevelLimit", 16},
			{"SoldierType", "s004"},
			{"TargetLevel", 9},
			{"Cost", new object[]{984200, 152400, 0, 603500}}
		}}, 
		{"s004_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 311040},
			{"Des", "自爆机器人"},
			{"LevelLimit", 14},
			{"SoldierType", "s004"},
			{"TargetLevel", 8},
			{"Cost", new object[]{799000, 123700, 0, 482800}}
		}}, 
		{"s018_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 12590},
			{"Des", "护卫舰"},
			{"LevelLimit", 8},
			{"SoldierType", "s018"},
			{"TargetLevel", 2},
			{"Cost", new object[]{45750, 7100, 0, 0}}
		}}, 
		{"s018_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 32940},
			{"Des", "护卫舰"},
			{"LevelLimit", 9},
			{"SoldierType", "s018"},
			{"TargetLevel", 3},
			{"Cost", new object[]{137250, 21250, 0, 0}}
		}}, 
		{"s018_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 4000},
			{"Des", "护卫舰"},
			{"LevelLimit", 7},
			{"SoldierType", "s018"},
			{"TargetLevel", 1},
			{"Cost", new object[]{18300, 2850, 0, 0}}
		}}, 
		{"s018_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 216000},
			{"Des", "护卫舰"},
			{"LevelLimit", 12},
			{"SoldierType", "s018"},
			{"TargetLevel", 6},
			{"Cost", new object[]{782700, 121150, 0, 357600}}
		}}, 
		{"s018_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 302400},
			{"Des", "护卫舰"},
			{"LevelLimit", 14},
			{"SoldierType", "s018"},
			{"TargetLevel", 7},
			{"Cost", new object[]{968200, 149850, 0, 476800}}
		}}, 
		{"s018_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 73700},
			{"Des", "护卫舰"},
			{"LevelLimit", 10},
			{"SoldierType", "s018"},
			{"TargetLevel", 4},
			{"Cost", new object[]{411700, 63750, 0, 0}}
		}}, 
		{"s012_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 432000},
			{"Des", "防空机器人"},
			{"LevelLimit", 20},
			{"SoldierType", "s012"},
			{"TargetLevel", 10},
			{"Cost", new object[]{1529600, 236800, 0, 1043000}}
		}}, 
		{"s018_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 388800},
			{"Des", "护卫舰"},
			{"LevelLimit", 16},
			{"SoldierType", "s018"},
			{"TargetLevel", 8},
			{"Cost", new object[]{1153750, 178600, 0, 596000}}
		}}, 
		{"s018_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 475200},
			{"Des", "护卫舰"},
			{"LevelLimit", 18},
			{"SoldierType", "s018"},
			{"TargetLevel", 9},
			{"Cost", new object[]{1339250, 207300, 0, 715200}}
		}}, 
		{"s006_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 345600},
			{"Des", "医疗艇"},
			{"LevelLimit", 14},
			{"SoldierType", "s006"},
			{"TargetLevel", 8},
			{"Cost", new object[]{868600, 290800, 0, 402300}}
		}}, 
		{"s011_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 108000},
			{"Des", "围攻坦克"},
			{"LevelLimit", 7},
			{"SoldierType", "s011"},
			{"TargetLevel", 5},
			{"Cost", new object[]{581200, 90000, 0, 476800}}
		}}, 
		{"s011_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 73700},
			{"Des", "围攻坦克"},
			{"LevelLimit", 5},
			{"SoldierType", "s011"},
			{"TargetLevel", 4},
			{"Cost", new object[]{330400, 51200, 0, 0}}
		}}, 
		{"s011_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 302400},
			{"Des", "围攻坦克"},
			{"LevelLimit", 11},
			{"SoldierType", "s011"},
			{"TargetLevel", 7},
			{"Cost", new object[]{1082900, 167600, 0, 953600}}
		}}, 
		{"s011_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 216000},
			{"Des", "围攻坦克"},
			{"LevelLimit", 9},
			{"SoldierType", "s011"},
			{"TargetLevel", 6},
			{"Cost", new object[]{832100, 128800, 0, 715200}}
		}}, 
		{"s011_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 2000},
			{"Des", "围攻坦克"},
			{"LevelLimit", 2},
			{"SoldierType", "s011"},
			{"TargetLevel", 1},
			{"Cost", new object[]{1000, 1000, 0, 0}}
		}}, 
		{"s011_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 33290},
			{"Des", "围攻坦克"},
			{"LevelLimit", 4},
			{"SoldierType", "s011"},
			{"TargetLevel", 3},
			{"Cost", new object[]{110200, 17100, 0, 0}}
		}}, 
		{"s011_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 10000},
			{"Des", "围攻坦克"},
			{"LevelLimit", 3},
			{"SoldierType", "s011"},
			{"TargetLevel", 2},
			{"Cost", new object[]{36800, 5700, 0, 0}}
		}}, 
		{"s003_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 432000},
			{"Des", "喷火兵"},
			{"LevelLimit", 17},
			{"SoldierType", "s003"},
			{"TargetLevel", 10},
			{"Cost", new object[]{1156400, 179000, 0, 482800}}
		}}, 
		{"s011_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 475200},
			{"Des", "围攻坦克"},
			{"LevelLimit", 15},
			{"SoldierType", "s011"},
			{"TargetLevel", 9},
			{"Cost", new object[]{1584500, 245300, 0, 1430400}}
		}}, 
		{"s011_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 388800},
			{"Des", "围攻坦克"},
			{"LevelLimit", 13},
			{"SoldierType", "s011"},
			{"TargetLevel", 8},
			{"Cost", new object[]{1333700, 206500, 0, 1192000}}
		}}, 
		{"s005_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 349280},
			{"Des", "狙击手"},
			{"LevelLimit", 16},
			{"SoldierType", "s005"},
			{"TargetLevel", 8},
			{"Cost", new object[]{1043900, 161600, 0, 804600}}
		}}, 
		{"s005_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 498960},
			{"Des", "狙击手"},
			{"LevelLimit", 18},
			{"SoldierType", "s005"},
			{"TargetLevel", 9},
			{"Cost", new object[]{1237900, 191600, 0, 1005800}}
		}}, 
		{"s005_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 49900},
			{"Des", "狙击手"},
			{"LevelLimit", 9},
			{"SoldierType", "s005"},
			{"TargetLevel", 4},
			{"Cost", new object[]{201200, 31200, 0, 0}}
		}}, 
		{"s005_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 79840},
			{"Des", "狙击手"},
			{"LevelLimit", 10},
			{"SoldierType", "s005"},
			{"TargetLevel", 5},
			{"Cost", new object[]{462000, 71500, 0, 0}}
		}}, 
		{"s005_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 149690},
			{"Des", "狙击手"},
			{"LevelLimit", 12},
			{"SoldierType", "s005"},
			{"TargetLevel", 6},
			{"Cost", new object[]{655900, 101600, 0, 402300}}
		}}, 
		{"s005_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 249480},
			{"Des", "狙击手"},
			{"LevelLimit", 14},
			{"SoldierType", "s005"},
			{"TargetLevel", 7},
			{"Cost", new object[]{849900, 131600, 0, 603500}}
		}}, 
		{"s005_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 580},
			{"Des", "狙击手"},
			{"LevelLimit", 6},
			{"SoldierType", "s005"},
			{"TargetLevel", 1},
			{"Cost", new object[]{5800, 900, 0, 0}}
		}}, 
		{"s005_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 3470},
			{"Des", "狙击手"},
			{"LevelLimit", 7},
			{"SoldierType", "s005"},
			{"TargetLevel", 2},
			{"Cost", new object[]{25000, 3900, 0, 0}}
		}}, 
		{"s005_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 12980},
			{"Des", "狙击手"},
			{"LevelLimit", 8},
			{"SoldierType", "s005"},
			{"TargetLevel", 3},
			{"Cost", new object[]{81900, 12700, 0, 0}}
		}}, 
		{"s007_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 25000},
			{"Des", "雷神"},
			{"LevelLimit", 9},
			{"SoldierType", "s007"},
			{"TargetLevel", 2},
			{"Cost", new object[]{82500, 12800, 0, 0}}
		}}, 
		{"s007_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 56300},
			{"Des", "雷神"},
			{"LevelLimit", 10},
			{"SoldierType", "s007"},
			{"TargetLevel", 3},
			{"Cost", new object[]{247300, 38300, 0, 438900}}
		}}, 
		{"s007_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 9600},
			{"Des", "雷神"},
			{"LevelLimit", 8},
			{"SoldierType", "s007"},
			{"TargetLevel", 1},
			{"Cost", new object[]{33000, 5200, 0, 0}}
		}}, 
		{"s007_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 277610},
			{"Des", "雷神"},
			{"LevelLimit", 13},
			{"SoldierType", "s007"},
			{"TargetLevel", 6},
			{"Cost", new object[]{1318800, 204100, 0, 1097200}}
		}}, 
		{"s007_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 476410},
			{"Des", "雷神"},
			{"LevelLimit", 14},
			{"SoldierType", "s007"},
			{"TargetLevel", 7},
			{"Cost", new object[]{1607200, 248800, 0, 1316700}}
		}}, 
		{"s007_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 96080},
			{"Des", "雷神"},
			{"LevelLimit", 11},
			{"SoldierType", "s007"},
			{"TargetLevel", 4},
			{"Cost", new object[]{741800, 114900, 0, 658400}}
		}}, 
		{"s007_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 182480},
			{"Des", "雷神"},
			{"LevelLimit", 12},
			{"SoldierType", "s007"},
			{"TargetLevel", 5},
			{"Cost", new object[]{1030300, 159500, 0, 877800}}
		}}, 
		{"s007_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 562040},
			{"Des", "雷神"},
			{"LevelLimit", 15},
			{"SoldierType", "s007"},
			{"TargetLevel", 8},
			{"Cost", new object[]{1895700, 293400, 0, 1536100}}
		}}, 
		{"s007_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 648000},
			{"Des", "雷神"},
			{"LevelLimit", 16},
			{"SoldierType", "s007"},
			{"TargetLevel", 9},
			{"Cost", new object[]{2184200, 338100, 0, 1755500}}
		}}, 
		{"s003_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 69120},
			{"Des", "喷火兵"},
			{"LevelLimit", 9},
			{"SoldierType", "s003"},
			{"TargetLevel", 6},
			{"Cost", new object[]{398300, 61700, 0, 161000}}
		}}, 
		{"s003_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 129600},
			{"Des", "喷火兵"},
			{"LevelLimit", 11},
			{"SoldierType", "s003"},
			{"TargetLevel", 7},
			{"Cost", new object[]{587900, 91000, 0, 241400}}
		}}, 
		{"s003_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 9600},
			{"Des", "喷火兵"},
			{"LevelLimit", 5},
			{"SoldierType", "s003"},
			{"TargetLevel", 4},
			{"Cost", new object[]{38600, 6000, 0, 0}}
		}}, 
		{"s012_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 259200},
			{"Des", "防空机器人"},
			{"LevelLimit", 14},
			{"SoldierType", "s012"},
			{"TargetLevel", 7},
			{"Cost", new object[]{902500, 139700, 0, 596000}}
		}}, 
		{"s003_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 500},
			{"Des", "喷火兵"},
			{"LevelLimit", 2},
			{"SoldierType", "s003"},
			{"TargetLevel", 2},
			{"Cost", new object[]{3900, 600, 0, 0}}
		}}, 
		{"s003_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 1350},
			{"Des", "喷火兵"},
			{"LevelLimit", 3},
			{"SoldierType", "s003"},
			{"TargetLevel", 3},
			{"Cost", new object[]{9700, 1500, 0, 0}}
		}}, 
		{"s012_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 4000},
			{"Des", "防空机器人"},
			{"LevelLimit", 7},
			{"SoldierType", "s012"},
			{"TargetLevel", 2},
			{"Cost", new object[]{30600, 4800, 0, 0}}
		}}, 
		{"s012_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 9600},
			{"Des", "防空机器人"},
			{"LevelLimit", 8},
			{"SoldierType", "s012"},
			{"TargetLevel", 3},
			{"Cost", new object[]{91800, 14300, 0, 0}}
		}}, 
		{"s012_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 302400},
			{"Des", "防空机器人"},
			{"LevelLimit", 16},
			{"SoldierType", "s012"},
			{"TargetLevel", 8},
			{"Cost", new object[]{1111500, 172100, 0, 745000}}
		}}, 
		{"s012_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 388800},
			{"Des", "防空机器人"},
			{"LevelLimit", 18},
			{"SoldierType", "s012"},
			{"TargetLevel", 9},
			{"Cost", new object[]{1320600, 204400, 0, 894000}}
		}}, 
		{"s003_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 302400},
			{"Des", "喷火兵"},
			{"LevelLimit", 13},
			{"SoldierType", "s003"},
			{"TargetLevel", 8},
			{"Cost", new object[]{777400, 120400, 0, 321900}}
		}}, 
		{"s003_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 345600},
			{"Des", "喷火兵"},
			{"LevelLimit", 15},
			{"SoldierType", "s003"},
			{"TargetLevel", 9},
			{"Cost", new object[]{966900, 149700, 0, 402300}}
		}}, 
		{"s011_10", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 551320},
			{"Des", "围攻坦克"},
			{"LevelLimit", 17},
			{"SoldierType", "s011"},
			{"TargetLevel", 10},
			{"Cost", new object[]{1835400, 284100, 0, 1668800}}
		}}, 
		{"s016_08", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 302400},
			{"Des", "飓风战机"},
			{"LevelLimit", 16},
			{"SoldierType", "s016"},
			{"TargetLevel", 8},
			{"Cost", new object[]{1878600, 290800, 0, 745000}}
		}}, 
		{"s016_09", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 388800},
			{"Des", "飓风战机"},
			{"LevelLimit", 18},
			{"SoldierType", "s016"},
			{"TargetLevel", 9},
			{"Cost", new object[]{2231900, 345500, 0, 894000}}
		}}, 
		{"s018_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 108000},
			{"Des", "护卫舰"},
			{"LevelLimit", 11},
			{"SoldierType", "s018"},
			{"TargetLevel", 5},
			{"Cost", new object[]{597200, 92450, 0, 238400}}
		}}, 
		{"s016_01", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 3000},
			{"Des", "飓风战机"},
			{"LevelLimit", 5},
			{"SoldierType", "s016"},
			{"TargetLevel", 1},
			{"Cost", new object[]{20700, 3300, 0, 0}}
		}}, 
		{"s016_02", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 10680},
			{"Des", "飓风战机"},
			{"LevelLimit", 6},
			{"SoldierType", "s016"},
			{"TargetLevel", 2},
			{"Cost", new object[]{51800, 8100, 0, 0}}
		}}, 
		{"s016_03", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 26960},
			{"Des", "飓风战机"},
			{"LevelLimit", 7},
			{"SoldierType", "s016"},
			{"TargetLevel", 3},
			{"Cost", new object[]{155200, 24100, 0, 0}}
		}}, 
		{"s016_04", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 52880},
			{"Des", "飓风战机"},
			{"LevelLimit", 8},
			{"SoldierType", "s016"},
			{"TargetLevel", 4},
			{"Cost", new object[]{465400, 72100, 0, 0}}
		}}, 
		{"s016_05", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 96950},
			{"Des", "飓风战机"},
			{"LevelLimit", 10},
			{"SoldierType", "s016"},
			{"TargetLevel", 5},
			{"Cost", new object[]{818700, 126700, 0, 298000}}
		}}, 
		{"s016_06", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 172800},
			{"Des", "飓风战机"},
			{"LevelLimit", 12},
			{"SoldierType", "s016"},
			{"TargetLevel", 6},
			{"Cost", new object[]{1172000, 181400, 0, 447000}}
		}}, 
		{"s016_07", new System.Collections.Generic.Dictionary<object, object>(){
			{"CostTime", 216000},
			{"Des", "飓风战机"},
			{"LevelLimit", 14},
			{"SoldierType", "s016"},
			{"TargetLevel", 7},
			{"Cost", new object[]{1525300, 236100, 0, 596000}}
		}}
    };
	/// <summary>
	/// Returns the same static dictionary the class uses internally, not a copy, so any Add, Remove
	/// or value change made through the returned reference is seen by every later call here,
	/// including GetValueByKey. Callers that only read can iterate it directly, casting each value
	/// to Dictionary&lt;object, object&gt; to reach the fields. Callers that need to adjust entries
	/// should copy them first. Iterating it while another caller modifies it throws
	/// InvalidOperationException from the enumerator.
	/// </summary>
	public static System.Collections.Generic.Dictionary<object, object> GetData(){
		// There is no lazy loading or null check because the field is filled by its initializer
		// before this line can run.
		return data;
	}

	/// <summary>
	/// Looks up one field of one entry in two steps and returns the stored object unchanged, so the
	/// caller still has to unbox or cast it. For example, ("s010_05", "LevelLimit") returns a boxed
	/// 7, and ("s010_05", "Cost") returns the object[] {387500, 60000, 0, 0}. Both arguments are
	/// matched by Equals against object keys, so only string ids and string field names that match
	/// exactly, including case, succeed. No value stored in the table is null, so a null result
	/// always means the lookup failed.
	/// </summary>
	public static object GetValueByKey(object id, object key){
		// Every failure on the way, whether a missing id, a missing field, a null argument or a
		// bad cast, is caught below and reported as null. The caller therefore cannot tell which
		// step failed, and a misspelled field name looks the same as a missing entry.
		try {
			// The indexer throws KeyNotFoundException for an unknown id such as "s010_11" (levels
			// stop at 10) and ArgumentNullException for a null id. The cast only succeeds because
			// every outer value in this table is a Dictionary<object, object>. Any other value
			// type stored under an id through GetData would fail here and also come back as null.
			var t1 = (System.Collections.Generic.Dictionary<object, object>)data[id];
			// The second lookup fails in the same way for a field name that is not one of the six
			// used in the table or for a null key. The result is the boxed value itself, so
			// ("s002_07", "CostTime") yields an object holding 129600, not an int.
			return t1[key];
		}
		catch (System.Exception e) {
			// Null is the single signal for any failed lookup. The exception is dropped without
			// logging, so callers must check for null before unboxing. Unboxing a null result with
			// (int) throws NullReferenceException at the call site, not here.
			return null;
		}
	}
}
