using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Radar station (b1011) level to the side of the square area its radar watches in a fight, in
/// cells ("size"). Level 0 is a base without radar station: the fight still watches the 50 x 50
/// base area, the size FightLogic starts from. Built like the other static tables: all state is
/// static and GetValueByKey returns null for anything not listed.
/// </summary>
public class RadarSizeData : ScriptableObject
{
    private static Dictionary<object, object> data = new Dictionary<object, object>
    {
        { 0, new Dictionary<object, object> { { "size", 50 } } },
        { 1, new Dictionary<object, object> { { "size", 50 } } },
        { 2, new Dictionary<object, object> { { "size", 54 } } },
        { 3, new Dictionary<object, object> { { "size", 58 } } },
        { 4, new Dictionary<object, object> { { "size", 62 } } },
        { 5, new Dictionary<object, object> { { "size", 66 } } },
        { 6, new Dictionary<object, object> { { "size", 70 } } },
        { 7, new Dictionary<object, object> { { "size", 74 } } },
        { 8, new Dictionary<object, object> { { "size", 78 } } },
        { 9, new Dictionary<object, object> { { "size", 82 } } },
        { 10, new Dictionary<object, object> { { "size", 86 } } },
    };

    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    public static object GetValueByKey(object id, object key)
    {
        try
        {
            return ((Dictionary<object, object>)data[id])[key];
        }
        catch (System.Exception)
        {
            return null;
        }
    }
}
