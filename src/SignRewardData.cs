/*
 * Holds a fixed sign reward table of four rows keyed by the ints 1 to 4, each row with an amount
 * and a yuanbao value. GetValueByKey looks up one cell by row and column.
 */
using UnityEngine;
using System.Collections.Generic;

public class SignRewardData : ScriptableObject
{

    #region Item Data

    private static Dictionary<object, object> data =
        new Dictionary<object, object> { 
        {
        1,
        new Dictionary<object, object> () {
        {"amount", 5},
        {"yuanbao", 1},
}}, 
        {
        2,
        new Dictionary<object, object> () {
        {"amount", 15},
        {"yuanbao", 5},
}}, 
        {
        3,
        new Dictionary<object, object> () {
        {"amount", 30},
        {"yuanbao", 15},
}}, 
        {
        4,
        new Dictionary<object, object> () {
        {"amount", 50},
        {"yuanbao", 35},
}}, 
    };
    #endregion

    public SignRewardData()
    {

    }

    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    /// <summary>
    /// Any failed lookup returns null instead of throwing. That covers an unknown id, a missing
    /// key, or an id boxed as long rather than int.
    /// </summary>
    public static object GetValueByKey(object id, object key)
    {
        try
        {
            Dictionary<object, object> obj = (Dictionary<object, object>)data[id];
            return obj[key];
        }
        catch (System.Exception)
        {
            return null;
        }
    }
}
