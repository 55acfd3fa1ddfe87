/*
 * Holds a fixed table of seventeen soldier types keyed by strings such as s001. Each row gives a
 * display name, life, speed, assist, attack and defense floats, a menu order, an audio id, a
 * maxlevel, a bldType, and three-number arrays for model position, rotation and scale.
 * SoldierBuildInfo reads it in two ways: it scans GetData to group soldier ids by bldType, and it
 * calls GetValueByKey for single cells. A failed cell lookup returns null rather than throwing, so
 * every caller must cope with null or with the zero Convert makes from it. The table is static and
 * shared, so edits made through GetData reach every later lookup.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// SoldierBuild Prefab.
/// </summary>
public class SoldierBuildData : ScriptableObject
{
    #region SoldierBuild Data

    /// <summary>
    /// The five stat floats run from 0 (s006 attack) to 1, and every row has maxlevel 10. Four
    /// bldType groups appear: b1007 holds s001 to s005; b1012 holds s006, s015, s016, s018 and
    /// s019; b1013 holds s007 and s010 to s012; b8888 holds s017, s021 and s022. Within each group
    /// the order values are distinct and run from 1 to the group's size, so GetSoldierIds gives one
    /// fixed sequence per group. For example, b1012 becomes s015, s006, s016, s018, s019.
    /// </summary>
    private static Dictionary<object, object> data =
        new Dictionary<object, object> {
        {"s018",
        new Dictionary<object, object> () {
        {"life", 0.4f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "护卫舰"},
        {"speed", 0.5f},
        {"assist", 0.3f},
        {"order", 4},
        {"attack", 0.55f},
        {"defense", 0.55f},
        {"model_scale", new object[] {
			40, 
			40, 
			40}},
        {"audio", "m076"},
        {"maxlevel", 10},
        {"bldType", "b1012"},
        {"model_pos", new object[] {
			0, 
			-69, 
			-200}},
}}, 
        {"s019",
        new Dictionary<object, object> () {
        {"life", 0.8f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "战列舰"},
        {"speed", 0.41666666f},
        {"assist", 0.3f},
        {"order", 5},
        {"attack", 1f},
        {"defense", 1f},
        {"model_scale", new object[] {
			30, 
			30, 
			30}},
        {"audio", "m077"},
        {"maxlevel", 10},
        {"bldType", "b1012"},
        {"model_pos", new object[] {
			0, 
			-68, 
			-200}},
}}, 
        {"s022",
        new Dictionary<object, object> () {
        {"life", 1f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "大和战舰"},
        {"speed", 1f},
        {"assist", 1f},
        {"order", 3},
        {"attack", 1f},
        {"defense", 1f},
        {"model_scale", new object[] {
			30, 
			30, 
			30}},
        {"audio", "m077"},
        {"maxlevel", 10},
        {"bldType", "b8888"},
        {"model_pos", new object[] {
			0, 
			-68, 
			-200}},
}}, 
        {"s012",
        new Dictionary<object, object> () {
        {"life", 0.28f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "防空机器人"},
        {"speed", 0.41666666f},
        {"assist", 0.3f},
        {"order", 3},
        {"attack", 0.4f},
        {"defense", 0.4f},
        {"model_scale", new object[] {
			55, 
			55, 
			55}},
        {"audio", "m072"},
        {"maxlevel", 10},
        {"bldType", "b1013"},
        {"model_pos", new object[] {
			0, 
			-97, 
			-200}},
}}, 
        {"s010",
        new Dictionary<object, object> () {
        {"life", 0.16f},
        {"model_rot", new object[] {
			23, 
			134, 
			335}},
        {"name", "秃鹰战车"},
        {"speed", 0.6666667f},
        {"assist", 0.3f},
        {"order", 1},
        {"attack", 0.16f},
        {"defense", 0.05f},
        {"model_scale", new object[] {
			50, 
			50, 
			50}},
        {"audio", "m070"},
        {"maxlevel", 10},
        {"bldType", "b1013"},
        {"model_pos", new object[] {
			8, 
			-121, 
			-140}},
}}, 
        {"s011",
        new Dictionary<object, object> () {
        {"life", 0.6f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "围攻坦克"},
        {"speed", 0.5f},
        {"assist", 0.3f},
        {"order", 2},
        {"attack", 0.75f},
        {"defense", 0.05f},
        {"model_scale", new object[] {
			40, 
			40, 
			40}},
        {"audio", "m071"},
        {"maxlevel", 10},
        {"bldType", "b1013"},
        {"model_pos", new object[] {
			-3, 
			-93, 
			-109}},
}}, 
        {"s016",
        new Dictionary<object, object> () {
        {"life", 0.32f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "飓风战机"},
        {"speed", 0.5f},
        {"assist", 0.3f},
        {"order", 3},
        {"attack", 0.16f},
        {"defense", 0.05f},
        {"model_scale", new object[] {
			40, 
			40, 
			40}},
        {"audio", "m074"},
        {"maxlevel", 10},
        {"bldType", "b1012"},
        {"model_pos", new object[] {
			0, 
			-68, 
			-200}},
}}, 
        {"s017",
        new Dictionary<object, object> () {
        {"life", 1f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "星际守望者"},
        {"speed", 1f},
        {"assist", 1f},
        {"order", 1},
        {"attack", 1f},
        {"defense", 1f},
        {"model_scale", new object[] {
			60, 
			60, 
			60}},
        {"audio", "m077"},
        {"maxlevel", 10},
        {"bldType", "b8888"},
        {"model_pos", new object[] {
			0, 
			-108, 
			-200}},
}}, 
        {"s021",
        new Dictionary<object, object> () {
        {"life", 1f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "金刚雷神"},
        {"speed", 1f},
        {"assist", 1f},
        {"order", 2},
        {"attack", 1f},
        {"defense", 1f},
        {"model_scale", new object[] {
			30, 
			30, 
			30}},
        {"audio", "m072"},
        {"maxlevel", 10},
        {"bldType", "b8888"},
        {"model_pos", new object[] {
			0, 
			-111, 
			-200}},
}}, 
        {"s015",
        new Dictionary<object, object> () {
        {"life", 0.12f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "幽灵战机"},
        {"speed", 0.8333333f},
        {"assist", 0.3f},
        {"order", 1},
        {"attack", 0.16f},
        {"defense", 0.16f},
        {"model_scale", new object[] {
			40, 
			40, 
			40}},
        {"audio", "m073"},
        {"maxlevel", 10},
        {"bldType", "b1012"},
        {"model_pos", new object[] {
			0, 
			-68.4f, 
			-200}},
}}, 
        {"s005",
        new Dictionary<object, object> () {
        {"life", 0.12f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "狙击手"},
        {"speed", 0.41666666f},
        {"assist", 0.3f},
        {"order", 5},
        {"attack", 0.6f},
        {"defense", 0.6f},
        {"model_scale", new object[] {
			70, 
			70, 
			70}},
        {"audio", "m067"},
        {"maxlevel", 10},
        {"bldType", "b1007"},
        {"model_pos", new object[] {
			0, 
			-105, 
			-200}},
}}, 
        {"s004",
        new Dictionary<object, object> () {
        {"life", 0.12f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "自爆机器人"},
        {"speed", 0.25f},
        {"assist", 0.3f},
        {"order", 3},
        {"attack", 0.5f},
        {"defense", 0.05f},
        {"model_scale", new object[] {
			60, 
			60, 
			60}},
        {"audio", "m066"},
        {"maxlevel", 10},
        {"bldType", "b1007"},
        {"model_pos", new object[] {
			4, 
			-96, 
			-168}},
}}, 
        {"s007",
        new Dictionary<object, object> () {
        {"life", 1f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "雷神"},
        {"speed", 0.1388889f},
        {"assist", 0.3f},
        {"order", 4},
        {"attack", 1f},
        {"defense", 1f},
        {"model_scale", new object[] {
			30, 
			30, 
			30}},
        {"audio", "m072"},
        {"maxlevel", 10},
        {"bldType", "b1013"},
        {"model_pos", new object[] {
			0, 
			-111, 
			-200}},
}}, 
        {"s006",
        new Dictionary<object, object> () {
        {"life", 0.06f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "医疗艇"},
        {"speed", 0.5f},
        {"assist", 1f},
        {"order", 2},
        {"attack", 0f},
        {"defense", 0.2f},
        {"model_scale", new object[] {
			40, 
			40, 
			40}},
        {"audio", "m068"},
        {"maxlevel", 10},
        {"bldType", "b1012"},
        {"model_pos", new object[] {
			0, 
			-68, 
			-200}},
}}, 
        {"s001",
        new Dictionary<object, object> () {
        {"life", 0.08f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "机枪兵"},
        {"speed", 0.41666666f},
        {"assist", 0.3f},
        {"order", 1},
        {"attack", 0.1f},
        {"defense", 0.06f},
        {"model_scale", new object[] {
			70, 
			70, 
			70}},
        {"audio", "m063"},
        {"maxlevel", 10},
        {"bldType", "b1007"},
        {"model_pos", new object[] {
			0, 
			-98, 
			-200}},
}}, 
        {"s003",
        new Dictionary<object, object> () {
        {"life", 0.06f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "喷火兵"},
        {"speed", 0.33333334f},
        {"assist", 0.3f},
        {"order", 2},
        {"attack", 0.16f},
        {"defense", 0.16f},
        {"model_scale", new object[] {
			60, 
			60, 
			60}},
        {"audio", "m065"},
        {"maxlevel", 10},
        {"bldType", "b1007"},
        {"model_pos", new object[] {
			0, 
			-108, 
			-200}},
}}, 
        {"s002",
        new Dictionary<object, object> () {
        {"life", 0.02f},
        {"model_rot", new object[] {
			28, 
			133, 
			338}},
        {"name", "医务兵"},
        {"speed", 0.5f},
        {"assist", 1f},
        {"order", 4},
        {"attack", 0.05f},
        {"defense", 0.05f},
        {"model_scale", new object[] {
			70, 
			70, 
			70}},
        {"audio", "m064"},
        {"maxlevel", 10},
        {"bldType", "b1007"},
        {"model_pos", new object[] {
			0, 
			-98, 
			-200}},
}}, 
    };
    #endregion

    /// <summary>
    /// The constructor sets nothing. All data lives in the static field, so instances carry no
    /// state of their own.
    /// </summary>
    public SoldierBuildData()
    {

    }

    /// <summary>
    /// Returns the live table. GetSoldierIds enumerates it, casting each key to string and each
    /// value to a row dictionary, which holds for every row here. Any change made through this
    /// reference is seen by later cell lookups too.
    /// </summary>
    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    /// <summary>
    /// Indexes the outer table by id, then the row by column name. Keys compare by object equality,
    /// so only the exact string id and column name match.
    /// </summary>
    public static object GetValueByKey(object id, object key)
    {
        // One try block covers both lookups, so a single catch handles a bad id and a bad column
        // alike.
        try
        {
            // An unknown id throws KeyNotFoundException here, and a null id throws
            // ArgumentNullException; both are caught below.
            Dictionary<object, object> obj = (Dictionary<object, object>)data[id];
            // A column absent from the row, such as a misspelt name, also throws and is caught.
            return obj[key];
        }
        catch (System.Exception)
        {
            // Null is the only failure signal. GetUIOrder, GetMaxLevel and the range getters turn
            // it into 0 through Convert, while the model getters cast it to a null array and then
            // fail on indexing.
            return null;
        }
    }
}
