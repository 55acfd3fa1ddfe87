/*
 * Returns the "ArmyEffect" value for a type from HitData as a string, or null when either the id
 * or the key is absent.
 */
using UnityEngine;

public class HitDataInfo : MonoBehaviour {
	
	
	public static string GetHitEffectId(string type)
	{
		object value = HitData.GetValueByKey(type, "ArmyEffect");		
		if (value == null)
		{
			return null;
		}

        return System.Convert.ToString(value);	
	}
}
