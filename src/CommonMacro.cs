using UnityEngine;

/// <summary>
/// Values shared across the game. Files that name ResourceType bare import it with
/// "using static CommonMacro;".
/// </summary>
public static class CommonMacro
{
    /// <summary>
    /// The position data hands out when it has none: a point no real position takes, unlike
    /// Vector3.zero.
    /// </summary>
    public static readonly Vector3 INVALID_VECTOR3 = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);

    /// <summary>
    /// The resources a collector building yields; the values follow CapacityType's.
    /// </summary>
    public enum ResourceType
    {
        Mineral = 1,
        Gas = 2,
    }
}
