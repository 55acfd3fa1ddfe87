/*
 * Reads per-id map fields from the shared table that FubenMapData.GetData() supplies, which is
 * fetched once when the class is first used. Each getter repeats the same lookup and casts one
 * field.
 */
using System.Collections.Generic;
using UnityEngine;

public class FubenMapInfo
{
    public static Dictionary<object, object> data = FubenMapData.GetData();


    public static string GetFubenName(int id)
    {
        // The id is boxed as an int, so it only matches int keys. An absent id throws
        // KeyNotFoundException rather than returning a default.
        Dictionary<object, object> values = (Dictionary<object, object>)data[id];
        return (string)values["name"];
    }

    public static int GetFubenChapters(int id)
    {
        Dictionary<object, object> values = (Dictionary<object, object>)data[id];
        return (int)values["chapter"];
    }

    public static float GetFubenBtnPosX(int id)
    {
        Dictionary<object, object> values = (Dictionary<object, object>)data[id];
        return (float)values["btn_pos_x"];
    }

    public static float GetFubenBtnPosY(int id)
    {
        Dictionary<object, object> values = (Dictionary<object, object>)data[id];
        return (float)values["btn_pos_y"];
    }

    public static string GetCitySprite(int id)
    {
        Dictionary<object, object> values = (Dictionary<object, object>)data[id];
        return (string)values["city_sprite"];
    }

}
