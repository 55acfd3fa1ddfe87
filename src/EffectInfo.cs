/*
 * Reads effect prefab paths and play times from EffectData; unknown ids yield null and 0.
 */
using UnityEngine;
using System;

public class EffectInfo  {
    public static string GetPath(string effectId)
    {
        return (string)EffectData.GetValueByKey(effectId, "path");
    }
    public static float GetPlayTime(string effectId)
    {
        object n = EffectData.GetValueByKey(effectId, "PlayTime");
        float f= (float)Convert.ToDouble(n);
        return f;
    }
}
