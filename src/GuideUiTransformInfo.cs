/*
 * Reads a stored position, scale or rotation for a UI path from GuideUiTransformData and turns it
 * into a Vector3. Each getter fetches one key for the path, casts the value to object[] and parses
 * elements 0 to 2 through their string form.
 */
using UnityEngine;

public class GuideUiTransformInfo  {

    public static Vector3 GetPos(string path)
    {
        object pos = GuideUiTransformData.GetValueByKey(path, "pos");
        object[] pos_array = (object[])pos;
        // Going through ToString then float.Parse accepts boxed ints, doubles or numeric strings
        // alike; an array shorter than three throws IndexOutOfRangeException.
        Vector3 posVec = new Vector3(float.Parse(pos_array[0].ToString()),float.Parse(pos_array[1].ToString()),float.Parse(pos_array[2].ToString()));
        return posVec;
	}
		
	public static Vector3 GetScale(string path)
	{ 
		object scale = GuideUiTransformData.GetValueByKey(path, "scale");
		object[] scale_array = (object[])scale;
		Vector3 scaleVec = new Vector3(float.Parse(scale_array[0].ToString()),float.Parse(scale_array[1].ToString()),float.Parse(scale_array[2].ToString()));
		return scaleVec;
	}
		
	public static Vector3 GetRot(string path)
	{
		object rot = GuideUiTransformData.GetValueByKey(path, "rot");
		object[] rot_array = (object[])rot;
		Vector3 rotVec = new Vector3(float.Parse(rot_array[0].ToString()),float.Parse(rot_array[1].ToString()),float.Parse(rot_array[2].ToString()));
        return rotVec;
	}

    /// <summary>
    /// Checks only that the path key exists, so the getters, which cast and index without checks,
    /// can be guarded by calling this first.
    /// </summary>
    public static bool IsValid(string path)
    {
        return GuideUiTransformData.GetData().ContainsKey(path);
    }
		
}
