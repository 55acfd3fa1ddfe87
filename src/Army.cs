/*
 * Reads per-unit settings from a shared two-level table, where an outer dictionary maps an id to
 * an inner dictionary of field names and raw values. ArmyNatureData.GetValueByKey does each lookup
 * and turns any lookup failure into null. Each ArmyNatureInfo getter converts that raw object into
 * an int, float, string or Vector3, and substitutes a default when the lookup returns null. The
 * defaults differ by getter: strings come back as null or string.Empty depending on the method,
 * numbers as zero, and vectors as CommonMacro.INVALID_VECTOR3.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class ArmyNatureData : ScriptableObject
{
    /// <summary>
    /// Shared by all callers; the static constructor in ArmyNatureData.cs fills it.
    /// </summary>
    static Dictionary<object, object> data;
    /// <summary>
    /// Returns the shared table itself, not a copy, so any change a caller makes is seen by every
    /// later lookup.
    /// </summary>
    public static Dictionary<object, object> GetData()
    {
        return data;
    }

    /// <summary>
    /// The lookup has two steps: id selects the inner dictionary and key selects the field. A
    /// missing id or key, a null table, or an inner entry that is not a Dictionary&lt;object,
    /// object&gt; throws inside the try and comes back as null. Callers therefore cannot tell an
    /// absent field from one stored as null.
    /// </summary>
    public static object GetValueByKey(object id, object key)
    {
        try
        {
            Dictionary<object, object> subData = (Dictionary<object, object>)ArmyNatureData.data[id];
            return subData[key];
        }
        catch(System.Exception)
        {
            return null;
        }
    }
}

/// <summary>
/// Holds only static typed accessors over ArmyNatureData; the empty constructor keeps no state.
/// </summary>
public class ArmyNatureInfo
{
    public ArmyNatureInfo()
    { }

    public static string GetString(string strId, string key)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, key);
        // A missing field yields null here, not string.Empty, and numeric values are converted
        // rather than cast.
        return oValue == null ? null : System.Convert.ToString(oValue);
    }

    public static float  GetFloat(string strId, string key)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, key);
        // The value passes through double and is then narrowed to float, so a field stored as any
        // numeric type works.
        return oValue == null ? 0.0f : (float)System.Convert.ToDouble(oValue);
    }


    public static int GetMaxLevel(string strId)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, "maxlevel");

        return oValue == null ? 0 : System.Convert.ToInt32(oValue);
    }
    public static string GetShotEffectId(string strId)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, "ShotEffect");

        return oValue == null ? null : System.Convert.ToString(oValue);
    }
    public static Vector3 GetHpBarPos(string strId)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, "hpPos");

        if (oValue == null)
        { return CommonMacro.INVALID_VECTOR3; }

        // The stored value must be an object[] with at least three numeric entries. Any other
        // shape throws here or at the indexing below, outside GetValueByKey's try, so the
        // exception reaches the caller.
        object[] oArr = (object[])oValue;

        float x = (float)System.Convert.ToDouble(oArr[0]);
        float y = (float)System.Convert.ToDouble(oArr[1]);
        float z = (float)System.Convert.ToDouble(oArr[2]);
        return new Vector3(x, y, z);
    }

    public static Vector3 GetVector3(string strId, string key)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, key);

        if (oValue == null)
        { return CommonMacro.INVALID_VECTOR3; }

        // Uses the same layout and failure rules as GetHpBarPos, but for any key.
        object[] oArr = (object[])oValue;

        float x = (float)System.Convert.ToDouble(oArr[0]);
        float y = (float)System.Convert.ToDouble(oArr[1]);
        float z = (float)System.Convert.ToDouble(oArr[2]);
        return new Vector3(x, y, z);
    }

    public static string GetHitAudioId(string strId)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, "HitAudio");

        return oValue == null ? null : System.Convert.ToString(oValue);
    }

    public static string GetShotAudioId(string strId)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, "ShotAudio");

        return oValue == null ? null : System.Convert.ToString(oValue);
    }

    public static float GetSoldierSize(string strId)
    {
        return GetFloat(strId, "SoldierSize");
    }

    public static int GetSoldierHp(string strId)
    {
        // Reads the same "hp" field as GetHp, so the two always return the same value.
        object oValue = ArmyNatureData.GetValueByKey(strId, "hp");

        // Convert.ToInt32 rounds a fractional value to the nearest even integer instead of
        // truncating it: 2.5 gives 2 and 3.5 gives 4.
        return oValue == null ? 0 : System.Convert.ToInt32(oValue);
    }

    public static int GetGroundAttack(string strId)
    {
        object oHp = ArmyNatureData.GetValueByKey(strId, "ground_damage");

        return oHp == null ? 0 : System.Convert.ToInt32(oHp);
    }

    public static int GetAirAttack(string strId)
    {
        object oHp = ArmyNatureData.GetValueByKey(strId, "air_damage");

        return oHp == null ? 0 : System.Convert.ToInt32(oHp);
    }

    public static float GetAttackRadius(string strId)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, "range");

        return oValue == null ? 0.0f : (float)System.Convert.ToDouble(oValue);
    }

    public static int GetAttackType(string strId)
    {
        object oHp = ArmyNatureData.GetValueByKey(strId, "attack_type");

        return oHp == null ? 0 : System.Convert.ToInt32(oHp);
    }

    public static int GetDefense(string strId)
    {
        object oHp = ArmyNatureData.GetValueByKey(strId, "defense");

        return oHp == null ? 0 : System.Convert.ToInt32(oHp);
    }

    public static int GetMoveWay(string strId)
    {
        object oHp = ArmyNatureData.GetValueByKey(strId, "move_type");

        return oHp == null ? 0 : System.Convert.ToInt32(oHp);
    }
    
    public static string GetBuildType(string strId)
    {
        object oHp = ArmyNatureData.GetValueByKey(strId, "bldType");

        // Uses a direct cast rather than Convert, so a non-string value throws
        // InvalidCastException to the caller. A missing field gives string.Empty rather than null.
        return oHp == null ? string.Empty : (string)oHp;
    }

    public static int GetTrainCost(string strId)
    {
        object oHp = ArmyNatureData.GetValueByKey(strId, "cost");

        return oHp == null ? 0 : System.Convert.ToInt32(oHp);
    }

    public static int GetTrainTime(string strId)
    {
        object oHp = ArmyNatureData.GetValueByKey(strId, "trainTime");

        return oHp == null ? 0 : System.Convert.ToInt32(oHp);
    }

    public static string GetName(string strId)
    {
        object oName = ArmyNatureData.GetValueByKey(strId, "name");

        // Follows the same cast and empty-string rules as GetBuildType.
        return oName == null ? string.Empty : (string)oName;
    }

    public static string GetIcon(string strId)
    {
        object oIcon = ArmyNatureData.GetValueByKey(strId, "icon");

        return oIcon == null ? string.Empty : (string)oIcon;
    }

    public static int GetHp(string strId)
    {
        object oHp = ArmyNatureData.GetValueByKey(strId, "hp");

        return oHp == null ? 0 : System.Convert.ToInt32(oHp);
    }

    public static int GetInt(string strId, string key)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, key);

        // An empty string maps to 0 because Convert.ToInt32 would throw FormatException on it.
        // This is the only int getter that checks for it.
        if (oValue == null ||
            (oValue is string && string.IsNullOrEmpty((string)oValue))
           )
        {
            return 0;
        }
        return  System.Convert.ToInt32(oValue);
    }

    public static float GetSpeed(string strId)
    {
        object oSpeed = ArmyNatureData.GetValueByKey(strId, "speed");

        // A missing speed reads as 0.0f, so a unit without the field does not move at that rate.
        return oSpeed == null ? 0.0f : (float)System.Convert.ToDouble(oSpeed);  
    }

    public static float GetAttackInterval(string strId)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, "attackInterval");

        return oValue == null ? 0.0f : (float)System.Convert.ToDouble(oValue);
    }

    public static string GetDes(string strId)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, "Des");

        // Follows the same cast rule as GetBuildType; a numeric description would throw.
        return oValue == null ? string.Empty : (string)oValue;
    }

    public static string GetGrams(string strId)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, "Grams");

        return oValue == null ? string.Empty : (string)oValue;
    }

	public static int GetPopulation(string strId)
    {
        object oValue = ArmyNatureData.GetValueByKey(strId, "population");

        return oValue == null ? 0 : System.Convert.ToInt32(oValue);
    }

	public static int GetDamageTargetType(string strId)
	{
		// The raw integer is returned as stored; this code gives its values no meaning.
		object oValue = ArmyNatureData.GetValueByKey(strId, "damage_target_type");
		
		return oValue == null ? 0 : System.Convert.ToInt32(oValue);
	}
	
	public static float GetAffectedRange(string strId)
	{
		object oValue = ArmyNatureData.GetValueByKey(strId, "affected_range");
		
		return oValue == null ? 0.0f : (float)System.Convert.ToDouble(oValue);
	}
	
	public static float GetAoePercent(string strId)
	{
		object oValue = ArmyNatureData.GetValueByKey(strId, "aoe_attenuation");
		
		// The value is returned exactly as stored, with no scaling.
		return oValue == null ? 0.0f : (float)System.Convert.ToDouble(oValue);
	}

	public static float GetNavRadius(string strId)
	{
		object oValue = ArmyNatureData.GetValueByKey(strId, "Nav_Radius");
		
		// A missing radius reads as 0.0f, like every other float getter in this class.
		return oValue == null ? 0.0f : (float)System.Convert.ToDouble(oValue);
	}
}
