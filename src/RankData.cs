/*
 * Holds a fixed table of 97 ranks, keyed by the integers 1 to 97. Each rank maps to a small
 * dictionary with the keys pvpExtraReward, name, iconName and jungong. The table is one static
 * dictionary, built by its field initializer before any static member of the type is first used.
 * Two static methods read it: GetData hands out the whole outer dictionary, while GetValueByKey
 * reaches one field of one rank and turns any lookup failure into null. No setup call or call
 * order is needed, since nothing is loaded beyond that initializer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Derives from Unity's ScriptableObject, yet every member shown is static, so callers use the type
/// itself and no asset or instance has to exist; any instances would all share the one table. The
/// data lives in code rather than in serialized fields, so changing a rank means editing the
/// initializer below and recompiling. iconName is shared by runs of ranks: MilitaryRank01 covers 1
/// to 17, 02 covers 18 to 28, 03 covers 29 to 37, 04 covers 38 to 53, 05 covers 54 to 85 and 06
/// covers 86 to 97.
/// </summary>
public class RankData : ScriptableObject
{
    /// <summary>
    /// Each outer key is a boxed int from 1 to 97, and each value is its own inner dictionary with
    /// the same four string keys. Inner values keep their literal types: pvpExtraReward is a boxed
    /// float, jungong a boxed int, and name and iconName are strings. Across ranks, jungong rises
    /// strictly, from 0 at rank 1 to 3707328 at rank 97. pvpExtraReward never falls: it grows by
    /// 0.005f per rank up to 0.1f at rank 21, by 0.01f up to 0.42f at rank 53, by 0.015f up to 0.9f
    /// at rank 85, and by 0.025f up to 1.2f at rank 97.
    /// </summary>
    private static Dictionary<object, object> data = new Dictionary<object, object>
{
	{ 
		1,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0f},
			{ "name", "见习士兵"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 0}
		}
	},
	{ 
		2,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.005f},
			{ "name", "新兵"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 48}
		}
	},
	{ 
		3,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.01f},
			{ "name", "列兵1级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 156}
		}
	},
	{ 
		4,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.015f},
			{ "name", "列兵2级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 348}
		}
	},
	{ 
		5,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.02f},
			{ "name", "列兵3级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 648}
		}
	},
	{ 
		6,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.025f},
			{ "name", "三等兵1级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 1080}
		}
	},
	{ 
		7,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.03f},
			{ "name", "三等兵2级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 1668}
		}
	},
	{ 
		8,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.035f},
			{ "name", "三等兵3级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 2436}
		}
	},
	{ 
		9,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.04f},
			{ "name", "二等兵1级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 3408}
		}
	},
	{ 
		10,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.045f},
			{ "name", "二等兵2级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 4608}
		}
	},
	{ 
		11,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.05f},
			{ "name", "二等兵3级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 6060}
		}
	},
	{ 
		12,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.055f},
			{ "name", "一等兵1级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 7788}
		}
	},
	{ 
		13,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.06f},
			{ "name", "一等兵2级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 9816}
		}
	},
	{ 
		14,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.065f},
			{ "name", "一等兵3级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 12168}
		}
	},
	{ 
		15,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.07f},
			{ "name", "上等兵1级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 14868}
		}
	},
	{ 
		16,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.075f},
			{ "name", "上等兵2级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 17940}
		}
	},
	{ 
		17,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.08f},
			{ "name", "上等兵3级"},
			{ "iconName", "MilitaryRank01"},
			{ "jungong", 21408}
		}
	},
	{ 
		18,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.085f},
			{ "name", "下士1级"},
			{ "iconName", "MilitaryRank02"},
			{ "jungong", 25296}
		}
	},
	{ 
		19,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.09f},
			{ "name", "下士2级"},
			{ "iconName", "MilitaryRank02"},
			{ "jungong", 29628}
		}
	},
	{ 
		20,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.095f},
			{ "name", "下士3级"},
			{ "iconName", "MilitaryRank02"},
			{ "jungong", 34428}
		}
	},
	{ 
		21,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.1f},
			{ "name", "中士1级"},
			{ "iconName", "MilitaryRank02"},
			{ "jungong", 39720}
		}
	},
	{ 
		22,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.11f},
			{ "name", "中士2级"},
			{ "iconName", "MilitaryRank02"},
			{ "jungong", 45528}
		}
	},
	{ 
		23,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.12f},
			{ "name", "中士3级"},
			{ "iconName", "MilitaryRank02"},
			{ "jungong", 51876}
		}
	},
	{ 
		24,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.13f},
			{ "name", "上士1级"},
			{ "iconName", "MilitaryRank02"},
			{ "jungong", 58788}
		}
	},
	{ 
		25,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.14f},
			{ "name", "上士2级"},
			{ "iconName", "MilitaryRank02"},
			{ "jungong", 66288}
		}
	},
	{ 
		26,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.15f},
			{ "name", "上士3级"},
			{ "iconName", "MilitaryRank02"},
			{ "jungong", 74400}
		}
	},
	{ 
		27,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.16f},
			{ "name", "军士长"},
			{ "iconName", "MilitaryRank02"},
			{ "jungong", 83148}
		}
	},
	{ 
		28,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.17f},
			{ "name", "士官长"},
			{ "iconName", "MilitaryRank02"},
			{ "jungong", 92556}
		}
	},
	{ 
		29,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.18f},
			{ "name", "少尉1级"},
			{ "iconName", "MilitaryRank03"},
			{ "jungong", 102648}
		}
	},
	{ 
		30,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.19f},
			{ "name", "少尉2级"},
			{ "iconName", "MilitaryRank03"},
			{ "jungong", 113448}
		}
	},
	{ 
		31,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.2f},
			{ "name", "少尉3级"},
			{ "iconName", "MilitaryRank03"},
			{ "jungong", 124980}
		}
	},
	{ 
		32,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.21f},
			{ "name", "中尉1级"},
			{ "iconName", "MilitaryRank03"},
			{ "jungong", 137268}
		}
	},
	{ 
		33,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.22f},
			{ "name", "中尉2级"},
			{ "iconName", "MilitaryRank03"},
			{ "jungong", 150336}
		}
	},
	{ 
		34,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.23f},
			{ "name", "中尉3级"},
			{ "iconName", "MilitaryRank03"},
			{ "jungong", 164208}
		}
	},
	{ 
		35,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.24f},
			{ "name", "上尉1级"},
			{ "iconName", "MilitaryRank03"},
			{ "jungong", 178908}
		}
	},
	{ 
		36,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.25f},
			{ "name", "上尉2级"},
			{ "iconName", "MilitaryRank03"},
			{ "jungong", 194460}
		}
	},
	{ 
		37,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.26f},
			{ "name", "上尉3级"},
			{ "iconName", "MilitaryRank03"},
			{ "jungong", 210888}
		}
	},
	{ 
		38,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.27f},
			{ "name", "少校1级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 228216}
		}
	},
	{ 
		39,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.28f},
			{ "name", "少校2级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 246468}
		}
	},
	{ 
		40,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.29f},
			{ "name", "少校3级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 265668}
		}
	},
	{ 
		41,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.3f},
			{ "name", "少校4级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 285840}
		}
	},
	{ 
		42,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.31f},
			{ "name", "中校1级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 307008}
		}
	},
	{ 
		43,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.32f},
			{ "name", "中校2级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 329196}
		}
	},
	{ 
		44,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.33f},
			{ "name", "中校3级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 352428}
		}
	},
	{ 
		45,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.34f},
			{ "name", "中校4级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 376728}
		}
	},
	{ 
		46,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.35f},
			{ "name", "上校1级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 402120}
		}
	},
	{ 
		47,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.36f},
			{ "name", "上校2级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 428628}
		}
	},
	{ 
		48,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.37f},
			{ "name", "上校3级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 456276}
		}
	},
	{ 
		49,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.38f},
			{ "name", "上校4级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 485088}
		}
	},
	{ 
		50,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.39f},
			{ "name", "大校1级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 515088}
		}
	},
	{ 
		51,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.4f},
			{ "name", "大校2级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 546300}
		}
	},
	{ 
		52,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.41f},
			{ "name", "大校3级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 578748}
		}
	},
	{ 
		53,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.42f},
			{ "name", "大校4级"},
			{ "iconName", "MilitaryRank04"},
			{ "jungong", 612456}
		}
	},
	{ 
		54,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.435f},
			{ "name", "准将1级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 647448}
		}
	},
	{ 
		55,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.45f},
			{ "name", "准将2级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 683748}
		}
	},
	{ 
		56,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.465f},
			{ "name", "准将3级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 721380}
		}
	},
	{ 
		57,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.48f},
			{ "name", "准将4级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 760368}
		}
	},
	{ 
		58,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.495f},
			{ "name", "少将1级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 800736}
		}
	},
	{ 
		59,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.51f},
			{ "name", "少将2级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 842508}
		}
	},
	{ 
		60,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.525f},
			{ "name", "少将3级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 885708}
		}
	},
	{ 
		61,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.54f},
			{ "name", "少将4级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 930360}
		}
	},
	{ 
		62,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.555f},
			{ "name", "中将1级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 976488}
		}
	},
	{ 
		63,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.57f},
			{ "name", "中将2级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1024116}
		}
	},
	{ 
		64,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.585f},
			{ "name", "中将3级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1073268}
		}
	},
	{ 
		65,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.6f},
			{ "name", "中将4级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1123968}
		}
	},
	{ 
		66,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.615f},
			{ "name", "一星上将1级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1176240}
		}
	},
	{ 
		67,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.63f},
			{ "name", "一星上将2级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1230108}
		}
	},
	{ 
		68,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.645f},
			{ "name", "一星上将3级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1285596}
		}
	},
	{ 
		69,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.66f},
			{ "name", "一星上将4级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1342728}
		}
	},
	{ 
		70,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.675f},
			{ "name", "二星上将1级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1401528}
		}
	},
	{ 
		71,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.69f},
			{ "name", "二星上将2级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1462020}
		}
	},
	{ 
		72,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.705f},
			{ "name", "二星上将3级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1524228}
		}
	},
	{ 
		73,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.72f},
			{ "name", "二星上将4级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1588176}
		}
	},
	{ 
		74,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.735f},
			{ "name", "三星上将1级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1653888}
		}
	},
	{ 
		75,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.75f},
			{ "name", "三星上将2级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1721388}
		}
	},
	{ 
		76,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.765f},
			{ "name", "三星上将3级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1790700}
		}
	},
	{ 
		77,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.78f},
			{ "name", "三星上将4级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1861848}
		}
	},
	{ 
		78,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.795f},
			{ "name", "四星上将1级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 1934856}
		}
	},
	{ 
		79,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.81f},
			{ "name", "四星上将2级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 2009748}
		}
	},
	{ 
		80,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.825f},
			{ "name", "四星上将3级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 2086548}
		}
	},
	{ 
		81,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.84f},
			{ "name", "四星上将4级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 2165280}
		}
	},
	{ 
		82,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.855f},
			{ "name", "五星上将1级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 2245968}
		}
	},
	{ 
		83,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.87f},
			{ "name", "五星上将2级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 2328636}
		}
	},
	{ 
		84,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.885f},
			{ "name", "五星上将3级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 2413308}
		}
	},
	{ 
		85,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.9f},
			{ "name", "五星上将4级"},
			{ "iconName", "MilitaryRank05"},
			{ "jungong", 2500008}
		}
	},
	{ 
		86,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.925f},
			{ "name", "元帅1级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 2588760}
		}
	},
	{ 
		87,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.95f},
			{ "name", "元帅2级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 2679588}
		}
	},
	{ 
		88,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 0.975f},
			{ "name", "元帅3级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 2772516}
		}
	},
	{ 
		89,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 1f},
			{ "name", "元帅4级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 2867568}
		}
	},
	{ 
		90,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 1.025f},
			{ "name", "大元帅1级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 2964768}
		}
	},
	{ 
		91,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 1.05f},
			{ "name", "大元帅2级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 3064140}
		}
	},
	{ 
		92,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 1.075f},
			{ "name", "大元帅3级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 3165708}
		}
	},
	{ 
		93,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 1.1f},
			{ "name", "大元帅4级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 3269496}
		}
	},
	{ 
		94,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 1.125f},
			{ "name", "联邦大元帅1级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 3375528}
		}
	},
	{ 
		95,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 1.15f},
			{ "name", "联邦大元帅2级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 3483828}
		}
	},
	{ 
		96,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 1.175f},
			{ "name", "联邦大元帅3级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 3594420}
		}
	},
	{ 
		97,
		new Dictionary<object, object>
		{
			{ "pvpExtraReward", 1.2f},
			{ "name", "联邦大元帅4级"},
			{ "iconName", "MilitaryRank06"},
			{ "jungong", 3707328}
		}
	}

};
    /// <summary>
    /// Returns the live table itself, not a copy. The outer dictionary and every inner dictionary
    /// are the same objects GetValueByKey reads. Adding, removing or replacing an entry through
    /// this reference therefore changes what every later lookup sees for the rest of the process.
    /// </summary>
    public static Dictionary<object, object> GetData()
    {
        // A caller enumerating the result gets rank entries keyed by boxed ints, and must cast
        // each value to Dictionary<object, object> before reading a field. Dictionary promises no
        // enumeration order, so code that needs ranks in sequence should sort by key rather than
        // rely on the order entries come out in.
        return data;
    }
    /// <summary>
    /// Fetches one field of one rank. For example, GetValueByKey(3, "jungong") returns a boxed 156,
    /// and GetValueByKey(3, "name") returns that rank's name string. Both parameters are typed
    /// object, so any argument compiles, but only an int id from 1 to 97 paired with one of the
    /// four field names can match; anything else yields null rather than an exception. No stored
    /// value is null, so a null result always means the lookup missed.
    /// </summary>
    public static object GetValueByKey(object id, object key)
    {
        // The try block folds every failure of the two indexer reads into the same null result. A
        // missing rank id or field name raises KeyNotFoundException, and a null id or key raises
        // ArgumentNullException; both are caught below. Callers therefore cannot tell which lookup
        // missed, only that one did.
        try
        {
            // The outer lookup compares keys with Equals on the boxed values, so the id must be an
            // int. With id = 12 it finds the rank whose jungong is 7788, whereas 12L, 12.0 or "12"
            // are other types and miss, and 0 or 98 lie outside the table. The cast to
            // Dictionary<object, object> holds for every stored entry, since each rank is built as
            // one.
            Dictionary<object, object> dic = (Dictionary<object, object>)data[id];
            // The value comes back boxed in its stored type, so the caller must unbox it exactly.
            // (float)GetValueByKey(21, "pvpExtraReward") gives 0.1f, but (double) or (int) on that
            // same object throws InvalidCastException, and jungong must be unboxed as int. Field
            // names compare as case-sensitive strings, so "Name" or "JunGong" miss and the method
            // returns null.
            return dic[key];
        }
        catch (Exception e)
        {
            // Null is the only failure signal this method gives. A caller that unboxes the result
            // directly, such as (int) on a miss, gets a NullReferenceException at its own call
            // site. Results should therefore be null-checked first, or read through the as
            // operator or a nullable type such as int?.
            return null;
        }
    }
}
