/*
 * Holds the fixed map dimensions and coordinate checks. The building grid runs 0..49 on both axes,
 * while the wider area soldiers can move in runs -35..85.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Map
{
    public const int Size = 50;
    public const int SizeMax = Size + 35;
    public const int SizeMin = -35;
    public const float YAxis = 0.2f;
    public static Vector3 Center = new Vector3(0, 0, 0);
    public static Int2 CenterCoor = new Int2(25, 25);
    /// <summary>
    /// The eight surrounding offsets. GetNeighborCoors returns this very list, so a caller that
    /// changes it changes it for everyone.
    /// </summary>
    public static List<Int2> neighborCoors;

    static Map()
    {
        InitNeighborCoors();
    }

    private static void InitNeighborCoors()
    {
        neighborCoors = new List<Int2>();
        neighborCoors.Add(new Int2(-1, -1));
        neighborCoors.Add(new Int2(-1, 0));
        neighborCoors.Add(new Int2(-1, 1));
        neighborCoors.Add(new Int2(0, -1));
        neighborCoors.Add(new Int2(0, 1));
        neighborCoors.Add(new Int2(1, -1));
        neighborCoors.Add(new Int2(1, 0));
        neighborCoors.Add(new Int2(1, 1));
    }

    public static bool IsCoorValid(Int2 coor)
    {
        return coor.x >= 0 && coor.x < Map.Size && coor.y >= 0 && coor.y < Map.Size;
    }

    /// <summary>
    /// Floors the hit point's x and z: -35.2 becomes -36 and is rejected, while 85.9 becomes 85 and
    /// is accepted.
    /// </summary>
    public static bool CanSoldierMoveThere(Vector2 fingerpos)
    {
        Vector3 posInMap = MainCamera.Instance.GetEyesightPos(fingerpos);
        int x = Mathf.FloorToInt(posInMap.x);
        int y = Mathf.FloorToInt(posInMap.z);
        if (x <= Map.SizeMax && x >= Map.SizeMin
            && y <= Map.SizeMax && y >= Map.SizeMin)
        {
            return true;
        }
        return false;
    }

    public static bool IsCoorValidInWholeMap(Int2 coor)
    {
        return coor.x >= Map.SizeMin && coor.x <= Map.SizeMax && coor.y >= Map.SizeMin && coor.y <= Map.SizeMax;
    }
    public static List<Int2> GetNeighborCoors()
    {
        return neighborCoors;
    }
}
