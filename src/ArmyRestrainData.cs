using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Counter factor of an attacking soldier type against a defending one: the damage multiplier in
/// FightUtil.DamageFormula. Rows are the attacker's type, columns the target's; a pair not listed
/// is even, factor 1. Rows are added with GetData() like the other static tables.
/// </summary>
public class ArmyRestrainData : ScriptableObject
{
    private static Dictionary<object, object> data = new Dictionary<object, object>();

    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    public static object GetValueByKey(object id, object key)
    {
        object row;
        object value;
        if (id != null && key != null && data.TryGetValue(id, out row)
            && row is Dictionary<object, object> && ((Dictionary<object, object>)row).TryGetValue(key, out value))
        {
            return value;
        }
        return 1f;
    }
}
