/*
 * Typed getters over the fight building table. Each reads one cell through
 * FightBuildingData.GetValueByKey, using a row id that is given directly or built from a type and
 * level by UtilString.GetIdFromTypeLevel. The cell is then converted to a string, a number, a
 * Vector3 or a list of Vector3. A null cell, which is also what a failed lookup yields, becomes
 * null, 0 or CommonMacro.INVALID_VECTOR3. Vector cells hold JSON array text parsed with MiniJSON's
 * Json.Deserialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class FightBuildingDataInfo {
    /// <summary>
    /// Shared by GetHpBarPos, GetHp and GetDefense to turn a type and level into a row id before
    /// the lookup.
    /// </summary>
    static object GetObjectByTypeLevelKey(string type, int level, string key) {
        string strId = UtilString.GetIdFromTypeLevel(type, level);
        return FightBuildingData.GetValueByKey(strId, key);
    }

    public static string GetString(string strId,string key)
    {
        var id = FightBuildingData.GetValueByKey(strId,key);
        if (id == null)
        {
            return null;
        }
        return Convert.ToString(id);
    }

    public static float GetFloat(string strId, string key) {
        var value = FightBuildingData.GetValueByKey(strId, key);
        if (value == null) {
            return 0;
        }
        return (float)Convert.ToDouble(value);
    }

    public static int GetInt(string strId, string key) {
        var value = FightBuildingData.GetValueByKey(strId, key);
        if (value == null) {
            return 0;
        }
        // This is an unboxing cast, so the cell must hold exactly a boxed int; a boxed long,
        // double or string throws InvalidCastException. GetDamageTargetType uses Convert.ToInt32
        // instead.
        return (int)value;
    }

    public static string GetShotEffectId(string strId)
    {
        var id = FightBuildingData.GetValueByKey(strId,"ShotEffect");
        if (id == null)
        {
            return null;
        }
        return Convert.ToString(id);
    }

    public static string GetBullet(string strId) {
        var id = FightBuildingData.GetValueByKey(strId, "Bullet");
        if (id == null) {
            return null;
        }
        return Convert.ToString(id);
    }

    public static int GetAirAttack(string type, int level) {
        string strId = UtilString.GetIdFromTypeLevel(type, level);
        var id = FightBuildingData.GetValueByKey(strId, "air_damage");
        if (id == null) {
            return 0;
        }
        // The same exact-int unboxing as GetInt applies here and in the other attack, HP and
        // defense getters.
        return (int)id;
    }

    /// <summary>
    /// Overload for callers that already hold the row id, skipping GetIdFromTypeLevel.
    /// </summary>
    public static int GetAirAttack(string id) {
        var attack = FightBuildingData.GetValueByKey(id, "air_damage");
        if (attack == null) {
            return 0;
        }
        return (int)attack;
    }

    public static int GetGroundAttack(string type, int level) {
        string strId = UtilString.GetIdFromTypeLevel(type, level);
        var id = FightBuildingData.GetValueByKey(strId, "ground_damage");
        if (id == null) {
            return 0;
        }
        return (int)id;
    }

    public static int GetGroundAttack(string id) {
        var attack = FightBuildingData.GetValueByKey(id, "ground_damage");
        if (attack == null) {
            return 0;
        }
        return (int)attack;
    }

    public static float GetAttackInterval(string strId) {
        return GetFloat(strId, "AttackSpeed");
    }

    public static Vector3 GetShotPos(string type, int level) {
        string strId = UtilString.GetIdFromTypeLevel(type, level);
        var vec = FightBuildingData.GetValueByKey(strId, "shotPos");
        // MiniJSON returns List<object> for a JSON array. The as-cast turns any other result, such
        // as an object or a plain number, into null, so non-array text also ends at the sentinel.
        vec = vec == null ? null : Json.Deserialize(vec.ToString()) as List<object>;
        if (vec==null)
        {
            return CommonMacro.INVALID_VECTOR3;
        }
        var vec1 = (List<object>)vec;
        return new Vector3((float)Convert.ToDouble(vec1[0]), (float)Convert.ToDouble(vec1[1]), (float)Convert.ToDouble(vec1[2]));
    }

    /// <summary>
    /// Same parsing as GetShotPos for any column, with the row id given directly.
    /// </summary>
    public static Vector3 GetVector3(string strId, string key) {
        var vec = FightBuildingData.GetValueByKey(strId, key);
        vec = vec == null ? null : Json.Deserialize(vec.ToString()) as List<object>;
        if (vec == null) {
            return CommonMacro.INVALID_VECTOR3;
        }
        var vec1 = (List<object>)vec;
        return new Vector3((float)Convert.ToDouble(vec1[0]), (float)Convert.ToDouble(vec1[1]), (float)Convert.ToDouble(vec1[2]));
    }

    public static Vector3 GetHpBarPos(string type, int level) {
        var vec = GetObjectByTypeLevelKey(type, level, "hpPos");
        vec = vec == null ? null : Json.Deserialize(vec.ToString()) as List<object>;
        if (vec == null) {
            return CommonMacro.INVALID_VECTOR3;
        }
        var vec1 = (List<object>)vec;
        return new Vector3((float)Convert.ToDouble(vec1[0]), (float)Convert.ToDouble(vec1[1]), (float)Convert.ToDouble(vec1[2]));
    }

    public static int GetHp(string type, int level) {
        var id = FightBuildingDataInfo.GetObjectByTypeLevelKey(type, level, "HP");
        if (id == null) {
            return 0;
        }
        return (int)id;
    }

    public static int GetDefense(string type, int level) {
        var id = FightBuildingDataInfo.GetObjectByTypeLevelKey(type, level, "defense");
        if (id == null) {
            return 0;
        }
        return (int)id;
    }

    /// <summary>
    /// Returns null for a null or empty cell and for an empty JSON array such as "[]". Otherwise
    /// the text must parse to a JSON array of arrays, each with at least three numbers.
    /// </summary>
    public static List<Vector3> GetListVector3(string strId, string key) {
        var vec = FightBuildingData.GetValueByKey(strId, key);
        if (vec == null || vec.ToString() == "") {
            return null;
        }
        vec = Json.Deserialize(vec.ToString()) as List<object>;
        var vec1 = (List<object>)vec;
        if (vec1.Count == 0) {
            return null;
        }
        var listVec = new List<Vector3>();
        for (int i = 0; i < vec1.Count; i++) {
            var pair = vec1[i];
            // Null elements are skipped, so "[[0,1,2],null,[3,4,5,6]]" yields two vectors, (0,1,2)
            // and (3,4,5), with the fourth number dropped.
            if (pair == null) {
                continue;
            }
            var arr = (List<object>)pair;
            var single = new float[3];
            for (int j = 0; j < 3; j++) {
                single[j] = (float)(Convert.ToDouble(arr[j]));
            }
            var item = new Vector3(single[0], single[1], single[2]);
            listVec.Add(item);
        }
        return listVec;
    }

    public static List<Vector3> GetHitEffectPosList(string strId) {
        return GetListVector3(strId, "EffectTarget");
    }

    /// <summary>
    /// Reads the same "shotPos" column as GetShotPos, but as a list of points rather than one
    /// point.
    /// </summary>
    public static List<Vector3> GetShotPosList(string strId) {
        return GetListVector3(strId, "shotPos");
    }

    public static string GetRotatePartPath(string strId) {
        var id = FightBuildingData.GetValueByKey(strId, "RotatePartName");
        if (id == null) {
            return null;
        }
        return Convert.ToString(id);
    }

    public static int GetDamageTargetType(string strId) {
        var id = FightBuildingData.GetValueByKey(strId, "TargetType");
        if (id == null) {
            return 0;
        }
        // Convert.ToInt32 accepts any numeric type or numeric string. A fractional value is
        // rounded to the nearest integer with halves going to the even neighbour, so 2.5 gives 2.
        return Convert.ToInt32(id);
    }

    public static float GetAffectedRange(string strId) {
        var id = FightBuildingData.GetValueByKey(strId, "DamageTargetRange");
        if (id == null) {
            return 0;
        }
        return (float)Convert.ToDouble(id);
    }

    public static string GetHitEffect(string strId) {
        var id = FightBuildingData.GetValueByKey(strId, "HitEffect");
        if (id == null) {
            return null;
        }
        return Convert.ToString(id);
    }

    public static float GetAoePercent(string strId) {
        var id = FightBuildingData.GetValueByKey(strId, "aoe_attenuation");
        if (id == null) {
            return 0;
        }
        return (float)Convert.ToDouble(id);
    }

    public static string GetHitAudio(string strId) {
        var id = FightBuildingData.GetValueByKey(strId, "HitAudio");
        if (id == null) {
            return null;
        }
        return Convert.ToString(id);
    }

    public static string GetDestroyEffect(string strId) {
        var id = FightBuildingData.GetValueByKey(strId, "DestroyEffect");
        if (id == null) {
            return null;
        }
        return Convert.ToString(id);
    }
}
