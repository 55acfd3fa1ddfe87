/*
 * Fixed table of sundry items, filled once by the static constructor: string ids "1" to "5" map to
 * rows with name and model columns.
 */
using UnityEngine;
using System.Collections.Generic;

public class SundriesData:ScriptableObject {
    static Dictionary<object, object> data;
    static SundriesData() {
        data = new Dictionary<object, object> {
            {"1", new Dictionary<object, object>() {{"name", "破损的卫星站"},{"model", "bn001"},}},
            {"5", new Dictionary<object, object>() {{"name", "核废料"},{"model", "bn005"},}},
            {"4", new Dictionary<object, object>() {{"name", "重金属废弃物"},{"model", "bn004"},}},
            {"3", new Dictionary<object, object>() {{"name", "弹壳"},{"model", "bn003"},}},
            {"2", new Dictionary<object, object>() {{"name", "废弃的太空舱"},{"model", "bn002"},}}
        };
    }

    public SundriesData() {
    }

    /// <summary>
    /// Hands out the shared table itself, not a copy.
    /// </summary>
    public static Dictionary<object, object> GetData() {
        return data;
    }
    
    public static object GetValueByKey(object id, object key) {
        // A missing id or key, or a null id, throws and is caught, so the caller gets null.
        try {
            Dictionary<object, object> dic = (Dictionary<object, object>)data[id];
            return dic[key];
        }
        catch (System.Exception) {
            return null;
        }
    }
}
