/*
 * Holds a fixed table that maps fifteen soldier ids to a three-entry audio_list of audio ids. It
 * returns either the whole table or one cell. GetValueByKey indexes the outer dictionary by id and
 * then the row by column name, and turns any failure into null.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// SoldierAudio Prefab.
/// </summary>
public class SoldierAudioData : ScriptableObject
{
    #region SoldierAudio Data

    /// <summary>
    /// Keys are strings such as s001, and the rows are not in id order. s012 and s007 share the
    /// same three audio ids. SoldierBuildData has s021 and s022, which have no row here, so their
    /// audio lookups come back null.
    /// </summary>
    private static Dictionary<object, object> data =
        new Dictionary<object, object> {
        {"s018",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m135", 
			"m136", 
			"m137"}},
}}, 
        {"s019",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m138", 
			"m139", 
			"m140"}},
}}, 
        {"s012",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m123", 
			"m124", 
			"m125"}},
}}, 
        {"s010",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m117", 
			"m118", 
			"m119"}},
}}, 
        {"s011",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m120", 
			"m121", 
			"m122"}},
}}, 
        {"s016",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m129", 
			"m130", 
			"m131"}},
}}, 
        {"s017",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m132", 
			"m133", 
			"m134"}},
}}, 
        {"s015",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m126", 
			"m127", 
			"m128"}},
}}, 
        {"s005",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m108", 
			"m109", 
			"m110"}},
}}, 
        {"s004",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m105", 
			"m106", 
			"m107"}},
}}, 
        {"s007",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m123", 
			"m124", 
			"m125"}},
}}, 
        {"s006",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m111", 
			"m112", 
			"m113"}},
}}, 
        {"s001",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m096", 
			"m097", 
			"m098"}},
}}, 
        {"s003",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m102", 
			"m103", 
			"m104"}},
}}, 
        {"s002",
        new Dictionary<object, object> () {
        {"audio_list", new object[] {
			"m099", 
			"m100", 
			"m101"}},
}}, 
    };
    #endregion

    public SoldierAudioData()
    {

    }

    /// <summary>
    /// Returns the live static table, so any change a caller makes to it is seen by every later
    /// lookup.
    /// </summary>
    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    /// <summary>
    /// Both keys are compared by object equality, so a string id matches only the same string. An
    /// unknown id or column comes back as null, not as an exception.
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
